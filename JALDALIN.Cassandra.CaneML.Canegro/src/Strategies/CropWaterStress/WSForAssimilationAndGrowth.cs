/*
 * Computes two daily crop water stress factors from the ratio of potential root water uptake to
 * maximum transpiration. Each factor is scaled by its own coefficient and capped to the range 0 to
 * 1. After a severe stress episode, the carbon assimilation factor is held down by a recovery
 * curve driven by accumulated thermal time. The constructor registers six parameters, four inputs
 * and five outputs in a ModellingOptionsManager, and each parameter property reads or writes its
 * value by name through that manager. Estimate keeps a severe-stress flag in the auxiliary object
 * and a thermal-time accumulator that it reads from states and writes to states1, while the two
 * test methods copy values into shared static VarInfo objects before range-checking them.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.CropWaterStress
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EC.DORDALIA.MARS.MetadataTypes;
    using EC.DORDALIA.MARS.ModelLayer.Strategy;
    using EC.DORDALIA.MARS.ModelLayer.Core;
    using JALDALIN.Cassandra.CaneML.Interfaces;
    using JALDALIN.Cassandra.CaneML.Canegro.Utilities;
	using CRA.AgroManagement;
    
    /// <summary>
    /// Strategy estimating the crop water stress factors affecting carbon assimilation and expansive growth.
    /// </summary>
	public class WSForAssimilationAndGrowth : IStrategyCane
	{
		#region StrategyCane Members
		// Method name: WSForAssimilationAndGrowth
		// Method purpose: Instantiate the IStrategyCane WSForAssimilationAndGrowth
		public WSForAssimilationAndGrowth()
		{
			// Collects the metadata the framework uses to describe this strategy: the parameter
			// list, the inputs it reads, the outputs it writes and its associated strategies. The
			// manager built from it at the end of the constructor is the store that the parameter
			// properties, SetParametersDefaultValue and the parameter pre-conditions all read
			// from.
			ModellingOptions mo = new ModellingOptions();
			List<VarInfo> ParameterList = new List<VarInfo>();
			
			// Each parameter's Name must match the string its property passes to
			// GetParameterByName, or that property throws. At a value of 1.0, SWDF1 equals the
			// uptake to transpiration ratio itself before capping, so it stays at 1 until the
			// ratio drops under 1.
			VarInfo parameter1 = new VarInfo();
            parameter1.DefaultValue = 1.0;
            parameter1.Description = "Potential ET Soil Water Supply Coefficient. It sets the rate at which root zone drought impacts on crop water stress affecting carbon assimilation. Lower values set faster declines in crop water stress factors. Lower values set removal of sugar cane straw from soil surface.";
            parameter1.Id = 0;
            parameter1.MaxValue = 10.0;
            parameter1.MinValue = 0.0;
            parameter1.Name = "SoilWaterSupplyPotentialETCoeff1";
            parameter1.Size = 1;
            parameter1.Units = "not applicable";
            parameter1.URL = "";
            parameter1.VarType = VarInfo.Type.PARAMETER;
            parameter1.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			ParameterList.Add(parameter1);
			
            // At the value 2.0, SWDF2 is half the supply ratio, so the expansive growth factor
            // drops below 1 once the ratio is under 2, while SWDF1 at 1.0 only drops once the
            // ratio is under 1. For example, a ratio of 1.5 gives SWDF1 = min(1.5, 1) = 1 and
            // SWDF2 = 1.5 / 2 = 0.75, so growth is stressed before assimilation.
            VarInfo parameter2 = new VarInfo();
            parameter2.DefaultValue = 2.0;
            parameter2.Description = "Potential ET Soil Water Supply Coefficient. It sets the rate at which root zone drought impacts on crop water stress affecting organ expansion. Lower values set faster declines in crop water stress factors. Lower values set removal of sugar cane straw from soil surface.";
            parameter2.Id = 0;
            parameter2.MaxValue = 10.0;
            parameter2.MinValue = 0.0;
            parameter2.Name = "SoilWaterSupplyPotentialETCoeff2";
            parameter2.Size = 1;
            parameter2.Units = "not applicable";
            parameter2.URL = "";
            parameter2.VarType = VarInfo.Type.PARAMETER;
            parameter2.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			ParameterList.Add(parameter2);

			
            // Estimate compares SWDF1 with this value. A factor at or below it marks the plant as
            // severely stressed and restarts the recovery curve. The range 0 to 1 matches the
            // range SWDF1 is capped to, so any in-range value can be reached by the factor.
            VarInfo parameter3 = new VarInfo();
            parameter3.DefaultValue = 0.2;
            parameter3.Description = "The impact of water stress on carbon assimilation as a proportion of the maximum. Lower values result in greater impact of prolonged water stress on carbon assimilation.";
            parameter3.Id = 0;
            parameter3.MaxValue = 1.0;
            parameter3.MinValue = 0.0;
            parameter3.Name = "WaterStressProlongedImpact";
            parameter3.Size = 1;
            parameter3.Units = "not applicable";
            parameter3.URL = "";
            parameter3.VarType = VarInfo.Type.PARAMETER;
            parameter3.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			ParameterList.Add(parameter3);
			
            // Length of the recovery ramp in accumulated thermal time. After a severe episode,
            // SWDF1 is limited by a line that rises from the recorded first-day factor at zero
            // thermal time to 1 when this much has accumulated. Estimate also divides by this
            // value to get the slope of the ramp.
            VarInfo parameter4 = new VarInfo();
            parameter4.DefaultValue = 150.0;
            parameter4.Description = "Thermal time need for photosynthesis recovery after rewetting (growing degrees day).";
            parameter4.Id = 0;
            parameter4.MaxValue = 1000.0;
            parameter4.MinValue = 0.0;
            parameter4.Name = "ThermalTimeForPhotosynthesisRecovery";
            parameter4.Size = 1;
            parameter4.Units = "degreeCelsiusDays";
            parameter4.URL = "";
            parameter4.VarType = VarInfo.Type.PARAMETER;
            parameter4.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			ParameterList.Add(parameter4);
			
            // This base temperature and the cutoff temperature that follows are passed with the
            // daily maximum and minimum air temperature to ThermalTimeLinearCalculator. That call
            // gives each day's increment of recovery thermal time while a severe episode is in
            // progress.
            VarInfo parameter5 = new VarInfo();
            parameter5.DefaultValue = 10.0;
            parameter5.Description = "Base temperature for thermal time calculation for photosynthesis recovery after rewetting.";
            parameter5.Id = 0;
            parameter5.MaxValue = 20.0;
            parameter5.MinValue = 0.0;
            parameter5.Name = "BaseTemperatureForPhotosynthesisRecovery";
            parameter5.Size = 1;
            parameter5.Units = "degreeCelsius";
            parameter5.URL = "";
            parameter5.VarType = VarInfo.Type.PARAMETER;
            parameter5.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			ParameterList.Add(parameter5);
			
            VarInfo parameter6 = new VarInfo();
            parameter6.DefaultValue = 30.0;
            parameter6.Description = "Cut off temperature for thermal time calculation for photosynthesis recovery after rewetting.";
            parameter6.Id = 0;
            parameter6.MaxValue = 40.0;
            // The range of 25 to 40 lies wholly above the base temperature range of 0 to 20, so
            // any pair of in-range values has the base below the cutoff.
            parameter6.MinValue = 25.0;
            parameter6.Name = "CutOffTemperatureForPhotosynthesisRecovery";
            parameter6.Size = 1;
            parameter6.Units = "degreeCelsius";
            parameter6.URL = "";
            parameter6.VarType = VarInfo.Type.PARAMETER;
            parameter6.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			ParameterList.Add(parameter6);
			
			// The list is assigned only after all six parameters are added, so the manager built
			// later sees the full set.
			mo.Parameters = ParameterList;
			
			List<PropertyDescription> InputList =  new List<PropertyDescription>();
			
			// The two air temperatures feed only the recovery thermal time. The root uptake and
			// maximum transpiration rates registered after them form the supply ratio behind both
			// factors.
			PropertyDescription input3 = new PropertyDescription();
            input3.DomainClassType = typeof(Exogenous);
            input3.PropertyName = "AirTemperatureMaximum";
            // PropertyType is taken from the VarInfo's own value type, so the declared type of
            // each input stays tied to its variable metadata.
            input3.PropertyType =  ExogenousVarInfo.AirTemperatureMaximum.ValueType.TypeForCurrentValue;
            input3.PropertyVarInfo = ExogenousVarInfo.AirTemperatureMaximum;
			InputList.Add(input3);

			PropertyDescription input4 = new PropertyDescription();
            input4.DomainClassType = typeof(Exogenous);
            input4.PropertyName = "AirTemperatureMinimum";
            input4.PropertyType =  ExogenousVarInfo.AirTemperatureMinimum.ValueType.TypeForCurrentValue;
            input4.PropertyVarInfo = ExogenousVarInfo.AirTemperatureMinimum;
			InputList.Add(input4);
			
			PropertyDescription input1 = new PropertyDescription();
            // Uptake is registered against RatesExternal and transpiration against Rates, the same
            // objects Estimate reads them from.
            input1.DomainClassType = typeof(RatesExternal);
            input1.PropertyName = "PotentialRootWaterUptakeFromTheSoil";
            input1.PropertyType =  RatesExternalVarInfo.PotentialRootWaterUptakeFromTheSoil.ValueType.TypeForCurrentValue;
            input1.PropertyVarInfo = RatesExternalVarInfo.PotentialRootWaterUptakeFromTheSoil;
			InputList.Add(input1);
			
			PropertyDescription input2 = new PropertyDescription();
            input2.DomainClassType = typeof(Rates);
            input2.PropertyName = "MaximumTranspirationRate";
            input2.PropertyType =  RatesVarInfo.MaximumTranspirationRate.ValueType.TypeForCurrentValue;
            input2.PropertyVarInfo = RatesVarInfo.MaximumTranspirationRate;
			InputList.Add(input2);
			
			mo.Inputs = InputList;
		
		
			// The outputs cover both stress factors, the first-day factor and flag of a severe
			// episode, and the recovery thermal time. The recovery thermal time is registered
			// against States because Estimate writes it to the states1 object.
			List<PropertyDescription> OutputList =  new List<PropertyDescription>();
			
			PropertyDescription output1 = new PropertyDescription();
            output1.DomainClassType = typeof(Auxiliary);
            output1.PropertyName = "WaterStressFactorInTheFirstDayOfSevereStress";
            output1.PropertyType =  AuxiliaryVarInfo.WaterStressFactorInTheFirstDayOfSevereStress.ValueType.TypeForCurrentValue;
            output1.PropertyVarInfo = AuxiliaryVarInfo.WaterStressFactorInTheFirstDayOfSevereStress;
			OutputList.Add(output1);
			
			PropertyDescription output2 = new PropertyDescription();
            output2.DomainClassType = typeof(Auxiliary);
            output2.PropertyName = "CropWaterStressCarbonAssimilation_SWDF1";
            output2.PropertyType =  AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1.ValueType.TypeForCurrentValue;
            output2.PropertyVarInfo = AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1;
			OutputList.Add(output2);

			PropertyDescription output3 = new PropertyDescription();
            output3.DomainClassType = typeof(Auxiliary);
            output3.PropertyName = "CropWaterStressExpansiveGrowth_SWDF2";
            output3.PropertyType =  AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.ValueType.TypeForCurrentValue;
            output3.PropertyVarInfo = AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2;
			OutputList.Add(output3);

			PropertyDescription output4 = new PropertyDescription();
            output4.DomainClassType = typeof(States);
            output4.PropertyName = "ThermalTimeForWaterStressRecovery";
            output4.PropertyType =  StatesVarInfo.ThermalTimeForWaterStressRecovery.ValueType.TypeForCurrentValue;
            output4.PropertyVarInfo = StatesVarInfo.ThermalTimeForWaterStressRecovery;
			OutputList.Add(output4);
			
			PropertyDescription output5 = new PropertyDescription();
            output5.DomainClassType = typeof(Auxiliary);
            output5.PropertyName = "IsThePlantSeverelyStressed";
            output5.PropertyType =  AuxiliaryVarInfo.IsThePlantSeverelyStressed.ValueType.TypeForCurrentValue;
            output5.PropertyVarInfo = AuxiliaryVarInfo.IsThePlantSeverelyStressed;
			OutputList.Add(output5);
			
			mo.Outputs = OutputList;

			// An empty list is still assigned so that AssociatedStrategies is set rather than left
			// unassigned.
			List<string>AssociatedStrategies = new List<string>();
			// There are no associated strategies with this method.

			mo.AssociatedStrategies = AssociatedStrategies;
	
			// The manager wraps the options built above. It holds the VarInfo instances created in
			// this constructor, not the class-level static ones set by InitPropertiesValues.
			_modellingOptionsManager = new ModellingOptionsManager(mo);

			// InitPropertiesValues is static and rewrites the class-level VarInfo objects each
			// time an instance is constructed, so all instances share one copy of that metadata.
			InitPropertiesValues();
			InitPublisherData();
		}	
		#endregion
		#region IStrategyCane Members

		/// <summary>
        /// Gets description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
		{
			get
			{
                return "Curve based on Singels et al (in prep.) that decreases the influence of SWDF1 under drought in increasing protein synthesis associated with new photosynthesis after drought";
			}
		}
		
        /// <summary>
        /// Gets associated website URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string URL
		{
			get
			{
				return "";
			}
		}
		
        public string Domain
		{
			get
			{
                return Constants.CANE;
			}
		}

        /// <summary>
        /// Gets type of model implementing stragegy.
        /// </summary>
        /// <value>
        /// Model type.
        /// </value>
        public string ModelType
        {
            get
            {
                return "";
            }
        }
		
        /// <summary>
        /// Gets if it's a context's strategy.
        /// </summary>
        /// <value>
        /// True, if it's a context's strategy.
        /// </value>
		public bool IsContext
		{
			get
			{
				return false;
			}
		}
		
        /// <summary>
        /// Gets time step for which the strategy is meant.
        /// </summary>
        /// <value>
        /// The time step.
        /// </value>
		public IList<int> TimeStep
		{
			get
			{
				// A new empty list is built on each call, so this strategy reports no time step
				// and changes to the returned list do not carry over to later calls.
				IList<int> TimeStep = new List<int>();
				
				return TimeStep;
			}
		}

		/// <summary>
		/// Sets the publisher data of the strategy
		/// </summary>
		private void InitPublisherData()
		{
            // Runs only from the constructor and replaces the field with a fresh object, so the
            // three keys are added once per instance.
            _publisherData = new PublisherData();
            _publisherData.Add("Name", "None");
            _publisherData.Add("Type", "None");
            _publisherData.Add("Copyright", "None");
		}
		
        /// <summary>
        /// Gets publisher data.
        /// </summary>
        /// <value>
        /// The publisher data.
        /// </value>
		private PublisherData _publisherData;
		/// <summary>
		/// Returns the same object built by InitPublisherData, so changes made through it are seen
		/// by later callers of this instance.
		/// </summary>
		public PublisherData PublisherData
		{
            get 
            { 
                return _publisherData; 
            }
		}
		
		/// <summary>
		/// Get ModellingOptionsManager for the Strategy
		/// </summary>
		private ModellingOptionsManager _modellingOptionsManager;
		/// <summary>
		/// Exposes the manager itself, so callers can change parameter values outside the typed
		/// properties below.
		/// </summary>
		public ModellingOptionsManager ModellingOptionsManager
		{
			get
			{
				return _modellingOptionsManager;
			}
		}
				
        /// <summary>
        /// Gets domain's classes.
        /// </summary>
        /// <returns>
        /// An enumerator that allows foreach to be used to process the strategy's domain classes in this collection.
        /// </returns>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			// A fresh list is built per call, so changes made by a caller are not seen by later
			// calls.
			List<Type> DomainClasses = new List<Type>();
		
			//add Domain Classes
			DomainClasses.Add(typeof(Rates));
			DomainClasses.Add(typeof(States));
			DomainClasses.Add(typeof(Auxiliary));
			DomainClasses.Add(typeof(States));
			DomainClasses.Add(typeof(Exogenous));
			DomainClasses.Add(typeof(RatesExternal));
			DomainClasses.Add(typeof(StatesExternal));
			DomainClasses.Add(typeof(ActEvents));
			
			return DomainClasses;
		}

        // Method name: SoilWaterSupplyPotentialETCoeff1
        // Method purpose: Gets/sets the parameter that determines the overall level of water stress under water deficit
        public double SoilWaterSupplyPotentialETCoeff1
        {
            get
            {
                // Each access looks the parameter up by name through the manager. A missing name
                // throws instead of returning a default. The cast to double fails if CurrentValue
                // holds a value of another type. Estimate uses this value as the divisor of the
                // supply ratio for SWDF1.
                VarInfo val = _modellingOptionsManager.GetParameterByName("SoilWaterSupplyPotentialETCoeff1");
                if (val != null)
                    // Return value.
                    return (double)val.CurrentValue;
                else
                    throw new Exception("Unable to get SoilWaterSupplyPotentialETCoeff1 parameter value");
            }
            set
            {
                // Writes straight into the VarInfo held by the manager, so the new value is what
                // TestPreConditions range-checks and what Estimate reads next.
                VarInfo val = _modellingOptionsManager.GetParameterByName("SoilWaterSupplyPotentialETCoeff1");
                if (val != null)
                    // Assign value.
                    val.CurrentValue = value;
                else throw new Exception("Unable to set SoilWaterSupplyPotentialETCoeff1 parameter value");

            }
        }

        // Method name: SoilWaterSupplyPotentialETCoeff2
        // Method purpose: Gets/sets the parameter that determines the overall level of water stress under water deficit
        public double SoilWaterSupplyPotentialETCoeff2
        {
            get
            {
                // Estimate reads this as the divisor of the supply ratio for SWDF2. Lookup and
                // failure work the same way as for the first coefficient.
                VarInfo val = _modellingOptionsManager.GetParameterByName("SoilWaterSupplyPotentialETCoeff2");
                if (val != null)
                    // Return value.
                    return (double)val.CurrentValue;
                else
                    throw new Exception("Unable to get SoilWaterSupplyPotentialETCoeff2 parameter value");
            }
            set
            {
                VarInfo val = _modellingOptionsManager.GetParameterByName("SoilWaterSupplyPotentialETCoeff2");
                if (val != null)
                    // Assign value.
                    val.CurrentValue = value;
                else throw new Exception("Unable to set SoilWaterSupplyPotentialETCoeff2 parameter value");

            }
        }

        // Method name: WaterStressProlongedImpact
        // Method purpose: Gets/sets the parameter of the impact of water stress on carbon assimilation as a proportion of the maximum
        public double WaterStressProlongedImpact
        {
            get
            {
                // Estimate reads this as the severe-stress threshold for SWDF1 on every call.
                VarInfo val = _modellingOptionsManager.GetParameterByName("WaterStressProlongedImpact");
                if (val != null)
                    // Return value.
                    return (double)val.CurrentValue;
                else
                    throw new Exception("Unable to get WaterStressProlongedImpact parameter value");
            }
            set
            {
                VarInfo val = _modellingOptionsManager.GetParameterByName("WaterStressProlongedImpact");
                if (val != null)
                    // Assign value.
                    val.CurrentValue = value;
                else throw new Exception("Unable to set WaterStressProlongedImpact parameter value");

            }
        }

        // Method name: ThermalTimeForPhotosynthesisRecovery
        // Method purpose: Gets/sets the parameter of the thermal time need for photosynthesis recovery after rewetting (growing degrees day)
        public double ThermalTimeForPhotosynthesisRecovery
        {
            get
            {
                // On a recovery day, Estimate reads this as the upper bound on the accumulated
                // thermal time and again as the divisor of the ramp slope.
                VarInfo val = _modellingOptionsManager.GetParameterByName("ThermalTimeForPhotosynthesisRecovery");
                if (val != null)
                    // Return value.
                    return (double)val.CurrentValue;
                else
                    throw new Exception("Unable to get ThermalTimeForPhotosynthesisRecovery parameter value");
            }
            set
            {
                VarInfo val = _modellingOptionsManager.GetParameterByName("ThermalTimeForPhotosynthesisRecovery");
                if (val != null)
                    // Assign value.
                    val.CurrentValue = value;
                else throw new Exception("Unable to set ThermalTimeForPhotosynthesisRecovery parameter value");

            }
        }

        // Method name: BaseTemperatureForPhotosynthesisRecovery
        // Method purpose: Gets/sets the parameter of the base temperature for thermal time calculation for photosynthesis recovery after rewetting
        public double BaseTemperatureForPhotosynthesisRecovery
        {
            get
            {
                // Estimate passes this as the base temperature to the thermal time calculation on
                // each day the severe flag is set on entry.
                VarInfo val = _modellingOptionsManager.GetParameterByName("BaseTemperatureForPhotosynthesisRecovery");
                if (val != null)
                    // Return value.
                    return (double)val.CurrentValue;
                else
                    throw new Exception("Unable to get BaseTemperatureForPhotosynthesisRecovery parameter value");
            }
            set
            {
                VarInfo val = _modellingOptionsManager.GetParameterByName("BaseTemperatureForPhotosynthesisRecovery");
                if (val != null)
                    // Assign value.
                    val.CurrentValue = value;
                else throw new Exception("Unable to set BaseTemperatureForPhotosynthesisRecovery parameter value");

            }
        }

        // Method name: CutOffTemperatureForPhotosynthesisRecovery
        // Method purpose: Gets/sets the parameter of the cut off temperature for thermal time calculation for photosynthesis recovery after rewetting
        public double CutOffTemperatureForPhotosynthesisRecovery
        {
            get
            {
                // Estimate passes this as the cutoff temperature in the same thermal time call as
                // the base temperature.
                VarInfo val = _modellingOptionsManager.GetParameterByName("CutOffTemperatureForPhotosynthesisRecovery");
                if (val != null)
                    // Return value.
                    return (double)val.CurrentValue;
                else
                    throw new Exception("Unable to get CutOffTemperatureForPhotosynthesisRecovery parameter value");
            }
            set
            {
                VarInfo val = _modellingOptionsManager.GetParameterByName("CutOffTemperatureForPhotosynthesisRecovery");
                if (val != null)
                    // Assign value.
                    val.CurrentValue = value;
                else throw new Exception("Unable to set CutOffTemperatureForPhotosynthesisRecovery parameter value");

            }
        }

        // Method name: SetParametersDefaultValue
        // Method purpose: Sets the default values for the parameters.
        public void SetParametersDefaultValue()
		{
			// Delegates to the manager holding the parameter list built in the constructor.
			_modellingOptionsManager.SetParametersDefaultValue();
		}
		#endregion
		
		/// <summary>
		/// Exposing the VariableInfo of the Strategy at class level
		/// </summary>
		private static VarInfo _SoilWaterSupplyPotentialETCoeff1VarInfo = new VarInfo();
		/// <summary>
		/// These class-level VarInfo objects repeat the metadata of the parameter list but are
		/// separate instances. Values set through the parameter properties go to the manager's
		/// copies, not to these.
		/// </summary>
		public static VarInfo SoilWaterSupplyPotentialETCoeff1VarInfo
		{
			get
			{
				return _SoilWaterSupplyPotentialETCoeff1VarInfo;
			}
		}
		/// <summary>
		/// Exposing the VariableInfo of the Strategy at class level
		/// </summary>
		private static VarInfo _SoilWaterSupplyPotentialETCoeff2VarInfo = new VarInfo();
		public static VarInfo SoilWaterSupplyPotentialETCoeff2VarInfo
		{
			get
			{
				return _SoilWaterSupplyPotentialETCoeff2VarInfo;
			}
		}
		/// <summary>
		/// Exposing the VariableInfo of the Strategy at class level
		/// </summary>
		private static VarInfo _WaterStressProlongedImpactVarInfo = new VarInfo();
		public static VarInfo WaterStressProlongedImpactVarInfo
		{
			get
			{
				return _WaterStressProlongedImpactVarInfo;
			}
		}
		/// <summary>
		/// Exposing the VariableInfo of the Strategy at class level
		/// </summary>
		private static VarInfo _ThermalTimeForPhotosynthesisRecoveryVarInfo = new VarInfo();
		public static VarInfo ThermalTimeForPhotosynthesisRecoveryVarInfo
		{
			get
			{
				return _ThermalTimeForPhotosynthesisRecoveryVarInfo;
			}
		}
		/// <summary>
		/// Exposing the VariableInfo of the Strategy at class level
		/// </summary>
		private static VarInfo _BaseTemperatureForPhotosynthesisRecoveryVarInfo = new VarInfo();
		public static VarInfo BaseTemperatureForPhotosynthesisRecoveryVarInfo
		{
			get
			{
				return _BaseTemperatureForPhotosynthesisRecoveryVarInfo;
			}
		}
		/// <summary>
		/// Exposing the VariableInfo of the Strategy at class level
		/// </summary>
		private static VarInfo _CutOffTemperatureForPhotosynthesisRecoveryVarInfo = new VarInfo();
		public static VarInfo CutOffTemperatureForPhotosynthesisRecoveryVarInfo
		{
			get
			{
				return _CutOffTemperatureForPhotosynthesisRecoveryVarInfo;
			}
		}
		
		/// <summary>
		/// Sets all VariableInfos' properties
		/// </summary>
		private static void InitPropertiesValues()
		{
            // The names, ranges, defaults and units here equal those given to the parameter list
            // in the constructor. The two sets are not linked, so editing one leaves the other
            // unchanged.
            SoilWaterSupplyPotentialETCoeff1VarInfo.Name = "SoilWaterSupplyPotentialETCoeff1";
            SoilWaterSupplyPotentialETCoeff1VarInfo.Description = "Potential ET Soil Water Supply Coefficient. It sets the rate at which root zone drought impacts on crop water stress affecting carbon assimilation. Lower values set faster declines in crop water stress factors. Lower values set removal of sugar cane straw from soil surface.";
            SoilWaterSupplyPotentialETCoeff1VarInfo.MaxValue = 10.0;
            SoilWaterSupplyPotentialETCoeff1VarInfo.MinValue = 0.0;
            SoilWaterSupplyPotentialETCoeff1VarInfo.DefaultValue = 1.0;
            SoilWaterSupplyPotentialETCoeff1VarInfo.Units = "not applicable";
            SoilWaterSupplyPotentialETCoeff1VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");

            SoilWaterSupplyPotentialETCoeff2VarInfo.Name = "SoilWaterSupplyPotentialETCoeff2";
            SoilWaterSupplyPotentialETCoeff2VarInfo.Description = "Potential ET Soil Water Supply Coefficient. It sets the rate at which root zone drought impacts on crop water stress affecting organ expansion. Lower values set faster declines in crop water stress factors. Lower values set removal of sugar cane straw from soil surface.";
            SoilWaterSupplyPotentialETCoeff2VarInfo.MaxValue = 10.0;
            SoilWaterSupplyPotentialETCoeff2VarInfo.MinValue = 0.0;
            SoilWaterSupplyPotentialETCoeff2VarInfo.DefaultValue = 2.0;
            SoilWaterSupplyPotentialETCoeff2VarInfo.Units = "not applicable";
            SoilWaterSupplyPotentialETCoeff2VarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			
			// Uses the same bounds of 0 to 1 and default of 0.2 as the constructor's third
			// parameter.
			WaterStressProlongedImpactVarInfo.Name = "WaterStressProlongedImpact";
            WaterStressProlongedImpactVarInfo.Description = "The impact of water stress on carbon assimilation as a proportion of the maximum. Lower values result in greater impact of prolonged water stress on carbon assimilation.";
            WaterStressProlongedImpactVarInfo.MaxValue = 1d;
            WaterStressProlongedImpactVarInfo.MinValue = 0d;
            WaterStressProlongedImpactVarInfo.DefaultValue = 0.2d;
            WaterStressProlongedImpactVarInfo.Units = "not applicable";
            WaterStressProlongedImpactVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			
            // Uses the same bounds of 0 to 1000 and default of 150 as the constructor's fourth
            // parameter.
            ThermalTimeForPhotosynthesisRecoveryVarInfo.Name = "ThermalTimeForPhotosynthesisRecovery";
            ThermalTimeForPhotosynthesisRecoveryVarInfo.Description = "Thermal time need for photosynthesis recovery after rewetting (growing degrees day).";
            ThermalTimeForPhotosynthesisRecoveryVarInfo.MaxValue = 1000.0;
            ThermalTimeForPhotosynthesisRecoveryVarInfo.MinValue = 0.0;
            ThermalTimeForPhotosynthesisRecoveryVarInfo.DefaultValue = 150.0;
            ThermalTimeForPhotosynthesisRecoveryVarInfo.Units = "degreeCelsiusDays";
            ThermalTimeForPhotosynthesisRecoveryVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
						
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.Name = "BaseTemperatureForPhotosynthesisRecovery";
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.Description = "Base temperature for thermal time calculation for photosynthesis recovery after rewetting.";
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.MaxValue = 20.0;
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.MinValue = 0.0;
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.DefaultValue = 10.0;
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.Units = "degreeCelsius";
            BaseTemperatureForPhotosynthesisRecoveryVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
			
			// Uses the same range of 25 to 40 and default of 30 as the constructor's sixth
			// parameter.
			CutOffTemperatureForPhotosynthesisRecoveryVarInfo.Name = "CutOffTemperatureForPhotosynthesisRecovery";
            CutOffTemperatureForPhotosynthesisRecoveryVarInfo.Description = "Cut off temperature for thermal time calculation for photosynthesis recovery after rewetting.";
            CutOffTemperatureForPhotosynthesisRecoveryVarInfo.MaxValue = 40.0d;
            CutOffTemperatureForPhotosynthesisRecoveryVarInfo.MinValue = 25.0d;
            CutOffTemperatureForPhotosynthesisRecoveryVarInfo.DefaultValue = 30.0d;
            CutOffTemperatureForPhotosynthesisRecoveryVarInfo.Units = "degreeCelsius";
            CutOffTemperatureForPhotosynthesisRecoveryVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");

		}
				
        /// <summary>
        /// Gets post-conditions test results.
        /// </summary>
        /// <param name="rates">Rates variables domain collection.</param>
        /// <param name="states">States variables domain collection.</param>
        /// <param name="auxiliary">Auxiliary variables domain collection.</param>
        /// <param name="states1">States variables domain collection.</param>
        /// <param name="exogenous">Exogenous variables domain collection.</param>
        /// <param name="ratesexternal">Externally determined rates variables domain collection.</param>
        /// <param name="statesexternal">Externally determined states variables domain collection.</param>
        /// <param name="callID">Fuction call ID.</param>
        /// <returns>
        /// Post-conditions test results.
        /// </returns>
        /// <exception cref="System.Exception">
        /// </exception>
		public string TestPostConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
		{
			try
			{
                                // Copies each checked output into the shared static VarInfo,
                                // because the range conditions below read CurrentValue from those
                                // objects. The recovery thermal time is taken from states1, the
                                // object Estimate writes.
                                AuxiliaryVarInfo.WaterStressFactorInTheFirstDayOfSevereStress.CurrentValue = auxiliary.WaterStressFactorInTheFirstDayOfSevereStress;
				AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1.CurrentValue = auxiliary.CropWaterStressCarbonAssimilation_SWDF1;
				AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.CurrentValue = auxiliary.CropWaterStressExpansiveGrowth_SWDF2;
				StatesVarInfo.ThermalTimeForWaterStressRecovery.CurrentValue = states1.ThermalTimeForWaterStressRecovery;
				
        		// postCond gathers the conditions that are passed together to
        		// VerifyPostconditions.
        		ConditionsCollection postCond = new ConditionsCollection();
                Preconditions pre = new Preconditions();

				// A condition is added only when RangeBasedCondition supports the variable's value
				// type. A variable of another type is left unchecked without any error.
				RangeBasedCondition Auxiliary_WaterStressFactorInTheFirstDayOfSevereStress_domainClassVariable_47 = new RangeBasedCondition(AuxiliaryVarInfo.WaterStressFactorInTheFirstDayOfSevereStress);
				if (Auxiliary_WaterStressFactorInTheFirstDayOfSevereStress_domainClassVariable_47.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.WaterStressFactorInTheFirstDayOfSevereStress.ValueType) == true)
					postCond.AddCondition(Auxiliary_WaterStressFactorInTheFirstDayOfSevereStress_domainClassVariable_47);
					
				RangeBasedCondition Auxiliary_CropWaterStressCarbonAssimilation_SWDF1_domainClassVariable_48 = new RangeBasedCondition(AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1);
				if (Auxiliary_CropWaterStressCarbonAssimilation_SWDF1_domainClassVariable_48.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1.ValueType) == true)
					postCond.AddCondition(Auxiliary_CropWaterStressCarbonAssimilation_SWDF1_domainClassVariable_48);
					
				RangeBasedCondition Auxiliary_CropWaterStressExpansiveGrowth_SWDF2_domainClassVariable_49 = new RangeBasedCondition(AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2);
				if (Auxiliary_CropWaterStressExpansiveGrowth_SWDF2_domainClassVariable_49.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.ValueType) == true)
					postCond.AddCondition(Auxiliary_CropWaterStressExpansiveGrowth_SWDF2_domainClassVariable_49);
					
				// The thermal time check uses the States metadata but the value copied from
				// states1, which is the updated state.
				RangeBasedCondition States_ThermalTimeForWaterStressRecovery_domainClassVariable_50 = new RangeBasedCondition(StatesVarInfo.ThermalTimeForWaterStressRecovery);
				if (States_ThermalTimeForWaterStressRecovery_domainClassVariable_50.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ThermalTimeForWaterStressRecovery.ValueType) == true)
					postCond.AddCondition(States_ThermalTimeForWaterStressRecovery_domainClassVariable_50);

				

				// The code treats a null or empty result as nothing to report. Any other text is
				// passed to TestsOut and then also returned.
				string postOut = pre.VerifyPostconditions(postCond, callID);

		        if (String.IsNullOrEmpty(postOut) == false)
		        {
                    pre.TestsOut(postOut, true, "Copyright (c) Example Research Institute. WaterStressFactor handling under water stress = [" + this.GetType().Name);
		        }

		        return postOut;
            }
            catch (Exception e)
            {
                // Any exception from copying or checking, including a null argument, is rethrown
                // with this message, and the original is kept as the inner exception.
                string errMsg = "Unexpected error in method TestPostConditions() of " + this.GetType().Name + " strategy. Function Call unsuccessful. Contact strategy's manager.";
                throw new Exception(errMsg, e);
            }
        }

        /// <summary>
        /// Gets pre-conditions test results.
        /// </summary>
        /// <param name="rates">Rates variables domain collection.</param>
        /// <param name="states">States variables domain collection.</param>
        /// <param name="auxiliary">Auxiliary variables domain collection.</param>
        /// <param name="states1">States variables domain collection.</param>
        /// <param name="exogenous">Exogenous variables domain collection.</param>
        /// <param name="ratesexternal">Externally determined rates variables domain collection.</param>
        /// <param name="statesexternal">Externally determined states variables domain collection.</param>
        /// <param name="callID">Fuction call ID.</param>
        /// <returns>
        /// Pre-conditions test results.
        /// </returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public string TestPreConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {
            try
            {
                // The inputs are copied into the shared static VarInfo objects first, because the
                // range conditions read CurrentValue from those objects.
                ExogenousVarInfo.AirTemperatureMaximum.CurrentValue = exogenous.AirTemperatureMaximum;
                ExogenousVarInfo.AirTemperatureMinimum.CurrentValue = exogenous.AirTemperatureMinimum;
                RatesExternalVarInfo.PotentialRootWaterUptakeFromTheSoil.CurrentValue = ratesexternal.PotentialRootWaterUptakeFromTheSoil;
                RatesVarInfo.MaximumTranspirationRate.CurrentValue = rates.MaximumTranspirationRate;		
						

        		// preCond holds both the input conditions and the six parameter conditions for a
        		// single verification call.
        		ConditionsCollection preCond = new ConditionsCollection();
                Preconditions pre = new Preconditions();
				

				// As in TestPostConditions, an input joins the checks only when its value type is
				// supported.
				RangeBasedCondition Exogenous_AirTemperatureMaximum_domainClassVariable_44 = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMaximum);
				if (Exogenous_AirTemperatureMaximum_domainClassVariable_44.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.AirTemperatureMaximum.ValueType) == true)
					preCond.AddCondition(Exogenous_AirTemperatureMaximum_domainClassVariable_44);
					
				RangeBasedCondition Exogenous_AirTemperatureMinimum_domainClassVariable_45 = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMinimum);
				if (Exogenous_AirTemperatureMinimum_domainClassVariable_45.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.AirTemperatureMinimum.ValueType) == true)
					preCond.AddCondition(Exogenous_AirTemperatureMinimum_domainClassVariable_45);
					
				RangeBasedCondition RatesExternal_PotentialRootWaterUptakeFromTheSoil_domainClassVariable_46 = new RangeBasedCondition(RatesExternalVarInfo.PotentialRootWaterUptakeFromTheSoil);
				if (RatesExternal_PotentialRootWaterUptakeFromTheSoil_domainClassVariable_46.ApplicableVarInfoValueTypes.Contains(RatesExternalVarInfo.PotentialRootWaterUptakeFromTheSoil.ValueType) == true)
					preCond.AddCondition(RatesExternal_PotentialRootWaterUptakeFromTheSoil_domainClassVariable_46);
					
				RangeBasedCondition Rates_MaximumTranspirationRate_domainClassVariable_47 = new RangeBasedCondition(RatesVarInfo.MaximumTranspirationRate);
				if (Rates_MaximumTranspirationRate_domainClassVariable_47.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.MaximumTranspirationRate.ValueType) == true)
					preCond.AddCondition(Rates_MaximumTranspirationRate_domainClassVariable_47);			
				// Parameter conditions are added without the value-type check used for the inputs.
				// They are built from the manager's copies, so the values set through the
				// properties are the ones tested.
				preCond.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("SoilWaterSupplyPotentialETCoeff1")));
				preCond.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("SoilWaterSupplyPotentialETCoeff2")));
				preCond.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("WaterStressProlongedImpact")));
				preCond.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("ThermalTimeForPhotosynthesisRecovery")));
				preCond.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("BaseTemperatureForPhotosynthesisRecovery")));
				preCond.AddCondition(new RangeBasedCondition(this._modellingOptionsManager.GetParameterByName("CutOffTemperatureForPhotosynthesisRecovery")));
				

				// Inputs and parameters are verified in one call, so a single report covers both
				// kinds of variable.
				string preOut = pre.VerifyPreconditions(preCond, callID);

		        if (String.IsNullOrEmpty(preOut) == false)
		        {
                    pre.TestsOut(preOut, true, "Copyright (c) Example Research Institute. WaterStressFactor handling under water stress = " + this.GetType().Name);
		        }

		        return preOut;
            }
            catch (Exception e)
            {
                // Uses the same wrapping as TestPostConditions: a fixed message with the original
                // kept as the inner exception.
                string errMsg = "Unexpected error in method TestPreConditions() of " + this.GetType().Name + " strategy. Function Call unsuccessful. Contact strategy's manager.";
                throw new Exception(errMsg, e);
            }
		}
				
        /// <summary>
        /// Strategy's estimation action.
        /// </summary>
        /// <param name="rates">Rates domain class.</param>
        /// <param name="states">States domain class.</param>
        /// <param name="auxiliary">Auxiliary domain class.</param>
        /// <param name="states1">States domain class.</param>
        /// <param name="exogenous">Exogenous domain class.</param>
        /// <param name="ratesexternal">RatesExternal domain class.</param>
        /// <param name="statesexternal">StatesExternal domain class.</param>
        /// <param name="actevents">ActEvents domain class.</param>
        /// <exception cref="System.Exception">
        /// </exception>
		public void Update(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
		{
			try
			{
				// Update adds only error wrapping around Estimate, with the same arguments passed
				// through unchanged.
				Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			}
			catch(Exception e)
			{
				// Unlike the test methods, the message includes the inner exception's type and
				// text, and the original is still kept as the inner exception.
				string errMsg = "Unexpected error in method Update() of " + this.GetType().Name + " strategy. Generic function call unsuccessful. System message was:" + e.GetType().FullName + "-" + e.Message;
				throw new Exception(errMsg, e);
            }
        }

        /// <summary>
        /// Strategy's estimation action.
        /// </summary>
        /// <param name="rates">Rates domain class.</param>
        /// <param name="states">States domain class.</param>
        /// <param name="auxiliary">Auxiliary domain class.</param>
        /// <param name="states1">States domain class.</param>
        /// <param name="exogenous">Exogenous domain class.</param>
        /// <param name="ratesexternal">RatesExternal domain class.</param>
        /// <param name="statesexternal">StatesExternal domain class.</param>
        /// <param name="actevents">ActEvents domain class.</param>
        /// <exception cref="System.Exception">
        /// </exception>
		public void Estimate(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
		{				
            // Supply ratio of potential root uptake to maximum transpiration. For example, uptake
            // 3 over maximum transpiration 5 gives 0.6. A zero transpiration rate with positive
            // uptake gives positive infinity, which the cap of 1 below turns into 1.
            double CropWaterStress = ratesexternal.PotentialRootWaterUptakeFromTheSoil / rates.MaximumTranspirationRate;
            // With zero uptake and a zero transpiration rate there is no demand, so the ratio is
            // treated like the zero-demand case above and the caps below turn it into 1.
            if (double.IsNaN(CropWaterStress))
            {
                CropWaterStress = double.PositiveInfinity;
            }
            // Each factor is the ratio divided by its coefficient, capped at 1. With coefficients
            // 1 and 2 and a ratio of 0.6, SWDF1 = 0.6 / 1 = 0.6 and SWDF2 = 0.6 / 2 = 0.3.
            auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = Math.Min(1 / SoilWaterSupplyPotentialETCoeff1 * CropWaterStress, 1);
            auxiliary.CropWaterStressExpansiveGrowth_SWDF2 = Math.Min(1 / SoilWaterSupplyPotentialETCoeff2 * CropWaterStress, 1);
            if (auxiliary.CropWaterStressCarbonAssimilation_SWDF1 > 1)
            {
                auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = 1;
            }
			// A negative ratio, as from negative uptake, is raised to 0 here, so SWDF1 ends in the
			// range 0 to 1 before the severe-stress logic uses it.
			if (auxiliary.CropWaterStressCarbonAssimilation_SWDF1 < 0)
            {
                auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = 0;
            }
			if (auxiliary.CropWaterStressExpansiveGrowth_SWDF2 > 1)
            {
                auxiliary.CropWaterStressExpansiveGrowth_SWDF2 = 1;
            }
			// The same lower bound applies to SWDF2, which nothing later in the method changes.
			if (auxiliary.CropWaterStressExpansiveGrowth_SWDF2 < 0)
            {
                auxiliary.CropWaterStressExpansiveGrowth_SWDF2 = 0;
            }
            // The flag is read before this call sets it, so this branch acts on the value the
            // auxiliary object held on entry, which marks a severe episode already in progress.
            if (auxiliary.IsThePlantSeverelyStressed == true)
			{
				var thermaltime = new ThermalTime();
				// Computes one day's increment from the air temperature maximum and minimum,
				// bounded by the base and cutoff parameters.
				var ptcorr = thermaltime.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum, exogenous.AirTemperatureMinimum, this.BaseTemperatureForPhotosynthesisRecovery, this.CutOffTemperatureForPhotosynthesisRecovery);
				// Adds the increment to the accumulator from states and stores the sum in states1.
				// When the flag is false on entry, the states1 value is left as it was unless the
				// severe case below resets it.
				states1.ThermalTimeForWaterStressRecovery = states.ThermalTimeForWaterStressRecovery + ptcorr;
			}
			// Three cases follow in priority order: a severe day, a day of recovery within the
			// ramp, and the end of an episode. With a threshold of 0.2, uptake 1 over maximum
			// transpiration 5 gives SWDF1 = 0.2, which is at the threshold and so counts as
			// severe.
			if (auxiliary.CropWaterStressCarbonAssimilation_SWDF1 <= this.WaterStressProlongedImpact)
			{
				auxiliary.IsThePlantSeverelyStressed = true;
				// Each severe day restarts the ramp. The accumulator is set to 0 after the
				// increment above, so thermal time counts only from the latest severe day.
				states1.ThermalTimeForWaterStressRecovery = 0;
				// This value is overwritten on every day SWDF1 stays at or below the threshold, so
				// recovery starts from the last severe day's factor rather than the first.
				auxiliary.WaterStressFactorInTheFirstDayOfSevereStress = auxiliary.CropWaterStressCarbonAssimilation_SWDF1;
			}
			else if (auxiliary.IsThePlantSeverelyStressed == true && states1.ThermalTimeForWaterStressRecovery <= this.ThermalTimeForPhotosynthesisRecovery)
			{
				// A linear ramp from the recorded factor at zero thermal time to 1 at the recovery
				// thermal time. For example, a factor of 0.2, 75 degree days accumulated and 150
				// needed give (75 − 150) × 0.8 / 150 + 1 = 0.6.
				var photosynthesisCurve = (states1.ThermalTimeForWaterStressRecovery - this.ThermalTimeForPhotosynthesisRecovery) * (1 - auxiliary.WaterStressFactorInTheFirstDayOfSevereStress) / this.ThermalTimeForPhotosynthesisRecovery + 1;
				
				// The ramp can only lower SWDF1. A day whose supply-based factor is already
				// smaller keeps it; for example, 0.4 against a ramp value of 0.6 stays 0.4.
				auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = Math.Min(photosynthesisCurve, auxiliary.CropWaterStressCarbonAssimilation_SWDF1);
			}
			else
			{
                // Reached when SWDF1 is above the threshold and either no episode is in progress
                // or the accumulator has passed the recovery thermal time. The episode ends here,
                // and the next severe day starts a new one with a fresh first-day factor.
                auxiliary.IsThePlantSeverelyStressed = false;
				// This prevents that plants that have recovered from maximum stress with value of their daily WaterCorrectionFactorCarbonAssimilation_SWDF1 when stress hits the second time	
				var photosynthesisCurve = 1;
				
				auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = Math.Min(photosynthesisCurve, auxiliary.CropWaterStressCarbonAssimilation_SWDF1);
			}			
        }
	}
}
