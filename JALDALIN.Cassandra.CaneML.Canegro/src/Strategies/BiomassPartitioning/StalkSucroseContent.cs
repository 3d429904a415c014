/*
 * Splits each step's stalk biomass growth between structural mass and stored sucrose, and updates
 * both running masses and the sucrose fraction of stalk dry mass. The constructor registers six
 * tunable parameters, four inputs and five outputs with a ModellingOptionsManager. The parameter
 * properties read and write values through that manager by name. Update wraps Estimate, which
 * combines a temperature response and a water-stress response into a ripening gradient, derives a
 * target sucrose mass from stalk dry mass, and assigns the rest of the growth. TestPreConditions
 * and TestPostConditions range-check inputs, parameters and outputs by loading the current values
 * into shared static VarInfo descriptors before verifying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning
{
    /// <summary>
    /// Per-step values arrive only through the domain-class arguments. The only instance state is
    /// the modelling-options manager and the publisher data, and Estimate reads nothing else from
    /// the instance except parameter values.
    /// </summary>
    public class StalkSucroseContent : IStrategyCane
    {
        #region Auto-generated class members part
        #region IAnnotatable Members

        /// <summary>
        /// Filled once by PublisherDataConstructor at the end of the constructor; the getter
        /// returns this same object.
        /// </summary>
        private PublisherData myPublisherData;
        public string Description { get { return "StalkSucroseContent description"; } }

        public string URL { get { return "http://www.dordalia.it"; } }

        public string Domain { get { return "BiomassPartitioning"; } }

        public string ModelType { get { return ""; } }

        public bool IsContext { get { return false; } }

        /// <summary>
        /// A new empty list is built on every read, so adding to the returned list has no effect on
        /// later reads.
        /// </summary>
        public IList<int> TimeStep { get { IList<int> list = new List<int>(); return list; } }

        public PublisherData PublisherData { get { return this.myPublisherData; } }

        /// <summary>
        /// Called once from the constructor; it stores descriptive entries under the keys Brief,
        /// Version and CreatedBy.
        /// </summary>
        private void PublisherDataConstructor()
        {
            this.myPublisherData = new PublisherData();
            this.myPublisherData.Add("Brief",
                   "The class does ..."
                );
            this.myPublisherData.Add("Version",
                   "2012/02/13"
                );
            this.myPublisherData.Add("CreatedBy",
                   "Alex Sample"
                );
        }

        #endregion
        #region IStrategy Members
        /// <summary>
        /// Created in the constructor from the ModellingOptions built there. Every parameter
        /// property, SetParametersDefaultValue and TestPreConditions look parameters up in it by
        /// name, so it must exist before any of them is used.
        /// </summary>
        private ModellingOptionsManager myModellingOptionsManager;
        public ModellingOptionsManager ModellingOptionsManager { get { return this.myModellingOptionsManager; } }

        /// <summary>
        /// Lists the domain classes in the same order as the parameters of Update and Estimate.
        /// States therefore appears twice: once for the states read as starting values and once for
        /// the states Estimate writes.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> list = new List<Type>();
            list.Add(typeof(Rates));
            list.Add(typeof(States));
            list.Add(typeof(Auxiliary));
            list.Add(typeof(States));
            list.Add(typeof(Exogenous));
            list.Add(typeof(RatesExternal));
            list.Add(typeof(StatesExternal));
            list.Add(typeof(ActEvents));
            return list;
        }

        /// <summary>
        /// On every get and set, each parameter property looks up its VarInfo by the literal name
        /// registered in the constructor and casts CurrentValue to double. A name that does not
        /// match throws when the property is used, not at construction. This one is the exponent
        /// applied to (1 - SWDF2) in Estimate.
        /// </summary>
        public double SoilWaterDeficitCoefficient
        {
            get
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("SoilWaterDeficitCoefficient");
                if (vf != null)
                    return (double)vf.CurrentValue;
                else
                    throw new Exception("SoilWaterDeficitCoefficient" + " not found in parameters");
            }
            set
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("SoilWaterDeficitCoefficient");
                if (vf != null)
                    vf.CurrentValue = value;
                else
                    throw new Exception("SoilWaterDeficitCoefficient" + " not found in parameters");
            }
        }
        /// <summary>
        /// Scales the ripening gradient drmf in Estimate. drmf can never exceed this value, apart
        /// from the 0.01 floor applied when the combined factor is small.
        /// </summary>
        public double MaxRipeningGradient
        {
            get
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("MaxRipeningGradient");
                if (vf != null)
                    return (double)vf.CurrentValue;
                else
                    throw new Exception("MaxRipeningGradient" + " not found in parameters");
            }
            set
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("MaxRipeningGradient");
                if (vf != null)
                    vf.CurrentValue = value;
                else
                    throw new Exception("MaxRipeningGradient" + " not found in parameters");
            }
        }
        /// <summary>
        /// Caps the sucrose share of each extra unit of stalk dry mass in Estimate. It also sets
        /// the threshold MaxSucroseContent / drmf, at which the sucrose curve turns from quadratic
        /// to linear.
        /// </summary>
        public double MaxSucroseContent
        {
            get
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("MaxSucroseContent");
                if (vf != null)
                    return (double)vf.CurrentValue;
                else
                    throw new Exception("MaxSucroseContent" + " not found in parameters");
            }
            set
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("MaxSucroseContent");
                if (vf != null)
                    vf.CurrentValue = value;
                else
                    throw new Exception("MaxSucroseContent" + " not found in parameters");
            }
        }
        /// <summary>
        /// Steepness of the logistic temperature factor thrr in Estimate. Larger values make thrr
        /// fall faster as temperature rises above TempParameterForRipeningGradient.
        /// </summary>
        public double TempResponseCoefficient
        {
            get
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("TempResponseCoefficient");
                if (vf != null)
                    return (double)vf.CurrentValue;
                else
                    throw new Exception("TempResponseCoefficient" + " not found in parameters");
            }
            set
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("TempResponseCoefficient");
                if (vf != null)
                    vf.CurrentValue = value;
                else
                    throw new Exception("TempResponseCoefficient" + " not found in parameters");
            }
        }

        /// <summary>
        /// Temperature at which the logistic factor thrr in Estimate equals exactly 0.5, whatever
        /// the response coefficient.
        /// </summary>
        public double TempParameterForRipeningGradient
        {
            get
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("TempParameterForRipeningGradient");
                if (vf != null)
                    return (double)vf.CurrentValue;
                else
                    throw new Exception("TempParameterForRipeningGradient" + " not found in parameters");
            }
            set
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("TempParameterForRipeningGradient");
                if (vf != null)
                    vf.CurrentValue = value;
                else
                    throw new Exception("TempParameterForRipeningGradient" + " not found in parameters");
            }
        }
        /// <summary>
        /// Fraction of the structural shortfall rt that Estimate assigns to structural growth in
        /// one step, before the result is capped at StalkBiomassRate.
        /// </summary>
        public double RatioOfSourceStrengthStructuralSinkCapacity
        {
            get
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("RatioOfSourceStrengthStructuralSinkCapacity");
                if (vf != null)
                    return (double)vf.CurrentValue;
                else
                    throw new Exception("RatioOfSourceStrengthStructuralSinkCapacity" + " not found in parameters");
            }
            set
            {
                VarInfo vf = myModellingOptionsManager.GetParameterByName("RatioOfSourceStrengthStructuralSinkCapacity");
                if (vf != null)
                    vf.CurrentValue = value;
                else
                    throw new Exception("RatioOfSourceStrengthStructuralSinkCapacity" + " not found in parameters");
            }
        }

        /// <summary>
        /// Delegates to the manager built in the constructor, which holds the six parameter VarInfo
        /// objects the properties read.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            myModellingOptionsManager.SetParametersDefaultValue();
        }

        #endregion
        #endregion

        // WARNING DO NOT MODIFY OR DELETE THIS FIELDS
        private static VarInfo mySoilWaterDeficitCoefficientVarInfo = new VarInfo();
        private static VarInfo myMaxRipeningGradientVarInfo = new VarInfo();
        private static VarInfo myMaxSucroseContentVarInfo = new VarInfo();
        private static VarInfo myTempResponseCoefficientVarInfo = new VarInfo();
        private static VarInfo myTempParameterForRipeningGradientVarInfo = new VarInfo();
        private static VarInfo myRatioOfSourceStrengthStructuralSinkCapacityVarInfo = new VarInfo();

        /// <summary>
        /// Builds the full model description first: parameters, then inputs, then outputs, then
        /// associated strategies. Only then does it create the manager. InitializeControlVarsParams
        /// and PublisherDataConstructor run last and do not use the manager.
        /// </summary>
        public StalkSucroseContent()
        {
            // Create ModellingOptions using the Canegro definitions
            ModellingOptions MyModellingOptions = new ModellingOptions();

            // Derived modules can use this constructor to include extra 
            // information about Parameters, States, tec, if it is needed.
            // 1st, the list of potential Parameters
            List<VarInfo> myParameters = new List<VarInfo>();
            // One variable is reused across blocks. Each block assigns a fresh VarInfo before
            // filling it, so every list entry is a distinct object.
            VarInfo myVarInfo;
            //----------------
            myVarInfo = new VarInfo();
            // Example with the default exponent 0.5: a value of 1 - SWDF2 = 0.36 becomes 0.6 in
            // Estimate.
            myVarInfo.DefaultValue = 0.5;
            myVarInfo.Description = "Soil water deficit coefficient";
            // Every parameter is registered with Id 0. The properties and TestPreConditions find
            // parameters by Name, not by Id.
            myVarInfo.Id = 0;
            myVarInfo.MaxValue = 3.0;
            myVarInfo.MinValue = 0.1;
            myVarInfo.Name = "SoilWaterDeficitCoefficient";
            myVarInfo.Size = 1;
            myVarInfo.Units = "";
            myVarInfo.URL = "";
            myVarInfo.VarType = VarInfo.Type.Parameter;
            // The value type is looked up by .NET type name. The (double) casts in the parameter
            // properties assume that CurrentValue holds a double.
            myVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");
            myParameters.Add(myVarInfo);
            //----------------
            myVarInfo = new VarInfo();
            myVarInfo.DefaultValue = 0.07;
            myVarInfo.Description = "Maximum ripening gradient";
            myVarInfo.Id = 0;
            myVarInfo.MaxValue = 0.08;
            myVarInfo.MinValue = 0.06;
            myVarInfo.Name = "MaxRipeningGradient";
            myVarInfo.Size = 1;
            myVarInfo.Units = "kg.kg-1.d-1";
            myVarInfo.URL = "";
            myVarInfo.VarType = VarInfo.Type.Parameter;
            myVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");
            myParameters.Add(myVarInfo);
            //----------------
            myVarInfo = new VarInfo();
            // With default 0.58 and the 0.01 floor on drmf, the switch to the linear branch in
            // Estimate happens at a stalk dry mass no larger than 0.58 / 0.01 = 58.
            myVarInfo.DefaultValue = 0.58;
            myVarInfo.Description = "Maximum sucrose content";
            myVarInfo.Id = 0;
            myVarInfo.MaxValue = 0.65;
            myVarInfo.MinValue = 0.48;
            myVarInfo.Name = "MaxSucroseContent";
            myVarInfo.Size = 1;
            myVarInfo.Units = "kg.kg-1";
            myVarInfo.URL = "";
            myVarInfo.VarType = VarInfo.Type.Parameter;
            myVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");
            myParameters.Add(myVarInfo);
            //----------------
            myVarInfo = new VarInfo();
            // Example with this default and the default 25 °C midpoint: at 30 °C, thrr = 1 / (1 +
            // e^(0.32 * 5)) = 1 / (1 + 4.95) ≈ 0.168.
            myVarInfo.DefaultValue = 0.32;
            myVarInfo.Description = "Temperature response coefficient";
            myVarInfo.Id = 0;
            myVarInfo.MaxValue = 1.0;
            myVarInfo.MinValue = 0.0;
            myVarInfo.Name = "TempResponseCoefficient";
            myVarInfo.Size = 1;
            myVarInfo.Units = "°C-1";
            myVarInfo.URL = "";
            myVarInfo.VarType = VarInfo.Type.Parameter;
            myVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");
            myParameters.Add(myVarInfo);
            //----------------
            myVarInfo = new VarInfo();
            myVarInfo.DefaultValue = 25.0;
            myVarInfo.Description = "Temperature parameter for ripening gradient";
            myVarInfo.Id = 0;
            myVarInfo.MaxValue = 28.0;
            myVarInfo.MinValue = 22.0;
            myVarInfo.Name = "TempParameterForRipeningGradient";
            myVarInfo.Size = 1;
            myVarInfo.Units = "°C";
            myVarInfo.URL = "";
            myVarInfo.VarType = VarInfo.Type.Parameter;
            myVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");
            myParameters.Add(myVarInfo);
            //----------------
            myVarInfo = new VarInfo();
            // With default 0.99, nearly all of the structural shortfall is assigned in one step,
            // subject to the StalkBiomassRate cap.
            myVarInfo.DefaultValue = 0.99;
            myVarInfo.Description = "Ratio of source strength and stalk fiber structural sink capacity, at which sucrose storage and growth of structural mass start";
            myVarInfo.Id = 0;
            myVarInfo.MaxValue = 1.0;
            myVarInfo.MinValue = 0.0;
            myVarInfo.Name = "RatioOfSourceStrengthStructuralSinkCapacity";
            myVarInfo.Size = 1;
            myVarInfo.Units = "";
            myVarInfo.URL = "";
            myVarInfo.VarType = VarInfo.Type.Parameter;
            myVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");
            myParameters.Add(myVarInfo);
            //----------------
            MyModellingOptions.Parameters = myParameters;

            // Declares four inputs, each tied to the domain class that supplies it.
            // TestPreConditions range-checks these same four values.
            List<PropertyDescription> myInputs = new List<PropertyDescription>();
            PropertyDescription myDesc;
            //---------------
            // 2nd List the dependencies
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(Exogenous);
            myDesc.PropertyName = "MeanDailyTemperature";
            // The declared property type comes from the shared descriptor's value type, so it
            // follows that descriptor rather than being written out here.
            myDesc.PropertyType = ExogenousVarInfo.MeanDailyTemperature.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = ExogenousVarInfo.MeanDailyTemperature;
            myInputs.Add(myDesc);
            //----
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(Auxiliary);
            myDesc.PropertyName = "CropWaterStressExpansiveGrowth_SWDF2";
            myDesc.PropertyType = AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2;
            myInputs.Add(myDesc);
            //---
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(States);
            myDesc.PropertyName = "StalkDryMass";
            myDesc.PropertyType = StatesVarInfo.StalkDryMass.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = StatesVarInfo.StalkDryMass;
            myInputs.Add(myDesc);
            //---
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(Rates);
            myDesc.PropertyName = "StalkBiomassRate";
            myDesc.PropertyType = RatesVarInfo.StalkBiomassRate.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = RatesVarInfo.StalkBiomassRate;
            myInputs.Add(myDesc);
            //----------------
            MyModellingOptions.Inputs = myInputs;

            // The outputs are the two rate increments and three stalk states that Estimate writes.
            // TestPostConditions checks these same five.
            List<PropertyDescription> myOutputs = new List<PropertyDescription>();

            //---------------
            // 3rd List the outputs that are updated

            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(Rates);
            myDesc.PropertyName = "StalkStructuralMassIncrement";
            myDesc.PropertyType = RatesVarInfo.StalkStructuralMassIncrement.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = RatesVarInfo.StalkStructuralMassIncrement;
            myOutputs.Add(myDesc);
            //---
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(Rates);
            myDesc.PropertyName = "StalkSucroseMassIncrement";
            myDesc.PropertyType = RatesVarInfo.StalkSucroseMassIncrement.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = RatesVarInfo.StalkSucroseMassIncrement;
            myOutputs.Add(myDesc);
            //---
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(States);
            myDesc.PropertyName = "StalkSucroseContent";
            myDesc.PropertyType = StatesVarInfo.StalkSucroseContent.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = StatesVarInfo.StalkSucroseContent;
            myOutputs.Add(myDesc);
            //---
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(States);
            myDesc.PropertyName = "StalkSucroseMass";
            myDesc.PropertyType = StatesVarInfo.StalkSucroseMass.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = StatesVarInfo.StalkSucroseMass;
            myOutputs.Add(myDesc);
            //---
            myDesc = new PropertyDescription();
            myDesc.DomainClassType = typeof(States);
            myDesc.PropertyName = "StalkStructuralMass";
            myDesc.PropertyType = StatesVarInfo.StalkStructuralMass.ValueType.TypeForCurrentValue;
            myDesc.PropertyVarInfo = StatesVarInfo.StalkStructuralMass;
            myOutputs.Add(myDesc);
            //----------------
            MyModellingOptions.Outputs = myOutputs;

            //builds the string[] for the associated strategies
            List<String> myAssociatedStrat = new List<String>();
            // The list of associated strategies is left empty.
            MyModellingOptions.AssociatedStrategies = myAssociatedStrat;

            // create the ModellingOptionsManager
            myModellingOptionsManager = new ModellingOptionsManager(MyModellingOptions);

            // Because the descriptors are static, every new instance rewrites the same values into
            // objects shared by all instances.
            InitializeControlVarsParams();
            PublisherDataConstructor();
        }

        #region Properties
        // The following are the accesors to the Variables, decorated in a property manner
        // WARNING DO NOT MODIFY OR THIS PROPERTIES
        #region Parameters
        public static VarInfo SoilWaterDeficitCoefficientVarInfo
        {
            // These static accessors expose the shared descriptors, which are different objects
            // from the ones the manager holds. Setting CurrentValue here does not change what the
            // parameter properties return.
            get { return mySoilWaterDeficitCoefficientVarInfo; }
        }
        public static VarInfo MaxRipeningGradientVarInfo
        {
            get { return myMaxRipeningGradientVarInfo; }
        }
        public static VarInfo MaxSucroseContentVarInfo
        {
            get { return myMaxSucroseContentVarInfo; }
        }
        public static VarInfo TempResponseCoefficientVarInfo
        {
            get { return myTempResponseCoefficientVarInfo; }
        }
        public static VarInfo TempParameterForRipeningGradientVarInfo
        {
            get { return myTempParameterForRipeningGradientVarInfo; }
        }
        public static VarInfo RatioOfSourceStrengthStructuralSinkCapacityVarInfo
        {
            get { return myRatioOfSourceStrengthStructuralSinkCapacityVarInfo; }
        }
        #endregion
        #endregion       
        #region Style Initialize
        /// <summary>
        /// Sets name, description, range, default, units and value type on the six static
        /// descriptors, using the same values as the constructor's parameter definitions. Size,
        /// VarType, Id and URL are not set here.
        /// </summary>
        private static void InitializeControlVarsParams()
        {	
			SoilWaterDeficitCoefficientVarInfo.Name = "SoilWaterDeficitCoefficient";
			SoilWaterDeficitCoefficientVarInfo.Description = "Soil water deficit coefficient";
			SoilWaterDeficitCoefficientVarInfo.MaxValue = 3d;
			SoilWaterDeficitCoefficientVarInfo.MinValue = 0.1d;
			SoilWaterDeficitCoefficientVarInfo.DefaultValue = 0.5d;
			SoilWaterDeficitCoefficientVarInfo.Units = "";
			SoilWaterDeficitCoefficientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");		

			MaxRipeningGradientVarInfo.Name = "MaxRipeningGradient";
			MaxRipeningGradientVarInfo.Description = "Maximum ripening gradient";
			MaxRipeningGradientVarInfo.MaxValue = 0.08d;
			MaxRipeningGradientVarInfo.MinValue = 0.06d;
			MaxRipeningGradientVarInfo.DefaultValue = 0.07d;
			MaxRipeningGradientVarInfo.Units = "kg.kg-1.d-1";
			MaxRipeningGradientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");		

			MaxSucroseContentVarInfo.Name = "MaxSucroseContent";
			MaxSucroseContentVarInfo.Description = "Maximum sucrose content";
			MaxSucroseContentVarInfo.MaxValue = 0.65d;
			MaxSucroseContentVarInfo.MinValue = 0.48d;
			MaxSucroseContentVarInfo.DefaultValue = 0.58d;
			MaxSucroseContentVarInfo.Units = "kg.kg-1";
			MaxSucroseContentVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");		

			TempResponseCoefficientVarInfo.Name = "TempResponseCoefficient";
			TempResponseCoefficientVarInfo.Description = "Temperature response coefficient";
			TempResponseCoefficientVarInfo.MaxValue = 1d;
			TempResponseCoefficientVarInfo.MinValue = 0d;
			TempResponseCoefficientVarInfo.DefaultValue = 0.32d;
			TempResponseCoefficientVarInfo.Units = "°C-1";
			TempResponseCoefficientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");		

			TempParameterForRipeningGradientVarInfo.Name = "TempParameterForRipeningGradient";
			TempParameterForRipeningGradientVarInfo.Description = "Temperature parameter for ripening gradient";
			TempParameterForRipeningGradientVarInfo.MaxValue = 28d;
			TempParameterForRipeningGradientVarInfo.MinValue = 22d;
			TempParameterForRipeningGradientVarInfo.DefaultValue = 25d;
			TempParameterForRipeningGradientVarInfo.Units = "°C";
			TempParameterForRipeningGradientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");		

			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.Name = "RatioOfSourceStrengthStructuralSinkCapacity";
			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.Description = "Ratio of source strength and stalk fiber structural sink capacity, at which sucrose storage and growth of structural mass start";
			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.MaxValue = 1d;
			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.MinValue = 0d;
			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.DefaultValue = 0.99d;
			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.Units = "";
			RatioOfSourceStrengthStructuralSinkCapacityVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("System.Double");		
		}
		#endregion
        #region Test Conditions

        /// <summary>
        /// Runs after Estimate and checks the five outputs, read from rates and states1 only; the
        /// other arguments match the common signature. A non-empty result means at least one check
        /// failed.
        /// </summary>
        public string TestPostConditions(
            Rates rates,
            States states,
            Auxiliary auxiliary,
            States states1,
            Exogenous exogenous,
            RatesExternal ratesexternal,
            StatesExternal statesexternal,
            string callID)
        {
            try
            {
                // temporarily set the (limited) variable values that could be used
                RatesVarInfo.StalkStructuralMassIncrement.CurrentValue = rates.StalkStructuralMassIncrement;
                // These descriptors are static and shared, so each call overwrites whatever values
                // a previous check left in them. The range conditions below are built on these
                // same objects.
                RatesVarInfo.StalkSucroseMassIncrement.CurrentValue = rates.StalkSucroseMassIncrement;
                StatesVarInfo.StalkSucroseContent.CurrentValue = states1.StalkSucroseContent;
                StatesVarInfo.StalkSucroseMass.CurrentValue = states1.StalkSucroseMass;
                StatesVarInfo.StalkStructuralMass.CurrentValue = states1.StalkStructuralMass;

                ConditionsCollection postConditions = new ConditionsCollection();
                Preconditions testPreCond = new Preconditions();

                // A range condition is added only when it supports the variable's value type.
                // Otherwise that output is skipped without error.
                RangeBasedCondition rangeBasedCondition1 = new RangeBasedCondition(RatesVarInfo.StalkStructuralMassIncrement);
                if (rangeBasedCondition1.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.StalkStructuralMassIncrement.ValueType))
                    postConditions.AddCondition(rangeBasedCondition1);

                RangeBasedCondition rangeBasedCondition2 = new RangeBasedCondition(RatesVarInfo.StalkSucroseMassIncrement);
                if (rangeBasedCondition2.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.StalkSucroseMassIncrement.ValueType))
                    postConditions.AddCondition(rangeBasedCondition2);

                RangeBasedCondition rangeBasedCondition3 = new RangeBasedCondition(StatesVarInfo.StalkSucroseContent);
                if (rangeBasedCondition3.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkSucroseContent.ValueType))
                    postConditions.AddCondition(rangeBasedCondition3);

                RangeBasedCondition rangeBasedCondition4 = new RangeBasedCondition(StatesVarInfo.StalkSucroseMass);
                if (rangeBasedCondition4.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkSucroseMass.ValueType))
                    postConditions.AddCondition(rangeBasedCondition4);

                RangeBasedCondition rangeBasedCondition5 = new RangeBasedCondition(StatesVarInfo.StalkStructuralMass);
                if (rangeBasedCondition5.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkStructuralMass.ValueType))
                    postConditions.AddCondition(rangeBasedCondition5);

                // Verifies the collected conditions under callID. A non-empty message is passed to
                // TestsOut and also returned to the caller.
                string res = testPreCond.VerifyPostconditions(postConditions, callID);
                if (!string.IsNullOrEmpty(res))
                { testPreCond.TestsOut(res, true, "Problems with post conditions from the " + GetType().Name); }
                return res;
            }
            catch (Exception e)
            {
                // Any exception raised while loading values or checking them is rethrown wrapped,
                // with the class name and the original exception as the inner exception.
                string ex = "Post-Condition setting exception in " + GetType().Name + " (StrategyTester.ForceConditions())";
                throw new Exception(ex, e);
            }
        }

        /// <summary>
        /// Runs before Estimate and checks the four inputs and the six parameters. Inputs are taken
        /// from states and rates, not states1.
        /// </summary>
        public string TestPreConditions(
            Rates rates,
            States states,
            Auxiliary auxiliary,
            States states1,
            Exogenous exogenous,
            RatesExternal ratesexternal,
            StatesExternal statesexternal,
            string callID)
        {
            try
            {
                // temporarily set the (limited) variable values that could be used
                ExogenousVarInfo.MeanDailyTemperature.CurrentValue = exogenous.MeanDailyTemperature; 
                // These assignments overwrite shared static descriptors, just as in
                // TestPostConditions.
                AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.CurrentValue = auxiliary.CropWaterStressExpansiveGrowth_SWDF2; 
                StatesVarInfo.StalkDryMass.CurrentValue = states.StalkDryMass; 
                RatesVarInfo.StalkBiomassRate.CurrentValue = rates.StalkBiomassRate; 

                ConditionsCollection preConditions = new ConditionsCollection();
                Preconditions testPreCond = new Preconditions();

                RangeBasedCondition rangeBasedCondition1 = new RangeBasedCondition(ExogenousVarInfo.MeanDailyTemperature);
                if (rangeBasedCondition1.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.MeanDailyTemperature.ValueType))
                    preConditions.AddCondition(rangeBasedCondition1);

                RangeBasedCondition rangeBasedCondition2 = new RangeBasedCondition(AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2);
                if (rangeBasedCondition2.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CropWaterStressExpansiveGrowth_SWDF2.ValueType))
                    preConditions.AddCondition(rangeBasedCondition2);

                RangeBasedCondition rangeBasedCondition3 = new RangeBasedCondition(StatesVarInfo.StalkDryMass);
                if (rangeBasedCondition3.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkDryMass.ValueType))
                    preConditions.AddCondition(rangeBasedCondition3);

                RangeBasedCondition rangeBasedCondition4 = new RangeBasedCondition(RatesVarInfo.StalkBiomassRate);
                if (rangeBasedCondition4.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.StalkBiomassRate.ValueType))
                    preConditions.AddCondition(rangeBasedCondition4);

                // Parameters are added without the value-type check used for the inputs. They are
                // the manager's VarInfo objects, so the values tested are the ones the parameter
                // properties return, not the static descriptors' values.
                preConditions.AddCondition(new RangeBasedCondition(myModellingOptionsManager.GetParameterByName("SoilWaterDeficitCoefficient")));
                preConditions.AddCondition(new RangeBasedCondition(myModellingOptionsManager.GetParameterByName("MaxRipeningGradient")));
                preConditions.AddCondition(new RangeBasedCondition(myModellingOptionsManager.GetParameterByName("MaxSucroseContent")));
                preConditions.AddCondition(new RangeBasedCondition(myModellingOptionsManager.GetParameterByName("TempResponseCoefficient")));
                preConditions.AddCondition(new RangeBasedCondition(myModellingOptionsManager.GetParameterByName("TempParameterForRipeningGradient")));
                preConditions.AddCondition(new RangeBasedCondition(myModellingOptionsManager.GetParameterByName("RatioOfSourceStrengthStructuralSinkCapacity")));

                // A non-empty result is sent to TestsOut and returned. The wrapping catch below
                // turns any exception into one that names this class.
                string res = testPreCond.VerifyPreconditions(preConditions, callID);
                if (!string.IsNullOrEmpty(res))
                { testPreCond.TestsOut(res, true, "Problems with pre conditions on " + GetType().Name); }
                return res;
            }
            catch (Exception e)
            {
                string ex = "Pre-Condition setting exception in " + GetType().Name + " (StrategyTester.ForceConditions())";
                throw new Exception(ex, e);
            }
        }

        #endregion
        /// <summary>
        /// Runs Estimate and rewraps any exception with the class name plus the inner exception's
        /// type and message, so the cause shows in the outer message as well as in InnerException.
        /// </summary>
        public void Update(
            Rates rates,
            States states, 
            Auxiliary auxiliary, 
            States states1, 
            Exogenous exogenous, 
            RatesExternal ratesexternal, 
            StatesExternal statesexternal, 
            ActEvents actevents)
        {
            try {
                Estimate(rates,
                states,
                auxiliary,
                states1,
                exogenous,
                ratesexternal,
                statesexternal,
                actevents);
            }
            catch (Exception e)
            {
                string ex = "Class " + GetType().Name + ", Estimate() exception while Updating variables (see inner exception): " +
                    e.GetType().FullName + " " + e.Message;
                throw new Exception(ex, e);
            }
        }
        #region Model implementation
        /// <summary>
        /// Reads mean temperature, SWDF2, the stalk dry mass in states1, and StalkStructuralMass
        /// and StalkSucroseMass from states as starting values. Writes both increments to rates and
        /// the three stalk states to states1. It checks no inputs itself; that is left to
        /// TestPreConditions.
        /// </summary>
        public void Estimate(
            Rates rates,
            States states, 
            Auxiliary auxiliary, 
            States states1, 
            Exogenous exogenous, 
            RatesExternal ratesexternal, 
            StatesExternal statesexternal, 
            ActEvents actevents)
        {
            //fourth estimation, considering also the drymass value control for ripening (from biomass partitioning channel)
            double thrr = 1 / (1 + Math.Exp(TempResponseCoefficient * (exogenous.MeanDailyTemperature - TempParameterForRipeningGradient)));
            // swdfr = (1 - SWDF2)^coefficient. For SWDF2 in 0..1 it lies in 0..1 and grows as
            // SWDF2 falls: SWDF2 = 1 gives 0, and SWDF2 = 0.64 with exponent 0.5 gives 0.6. A
            // value above 1 makes the base negative, and Math.Pow then returns NaN for a
            // non-integer exponent.
            double swdfr = Math.Pow(1 - auxiliary.CropWaterStressExpansiveGrowth_SWDF2, SoilWaterDeficitCoefficient);
            // Equals MaxRipeningGradient * (1 - (1 - swdfr)(1 - thrr)), so either factor alone can
            // raise drmf up to MaxRipeningGradient. thrr falls from 1 toward 0 as temperature
            // passes the midpoint. With defaults at 25 °C and SWDF2 = 1: thrr = 0.5, swdfr = 0,
            // drmf = 0.07 * 0.5 = 0.035.
            double drmf = MaxRipeningGradient * (swdfr + thrr - swdfr * thrr);
            // The floor keeps MaxSucroseContent / drmf and the division in the linear branch
            // finite. With the default gradient it applies when the combined factor is below 0.01
            // / 0.07 ≈ 0.143. A NaN drmf fails this comparison and is left as is.
            if (drmf < 0.01)
            {
                drmf = 0.01;
            }

            double sm;
            // sm is the integral over dry mass D of a sucrose share that rises as drmf * D and is
            // capped at MaxSucroseContent. The two branches meet at D = MaxSucroseContent / drmf;
            // with drmf = 0.035 that threshold is 0.58 / 0.035 ≈ 16.57.
            if (states1.StalkDryMass < MaxSucroseContent / drmf)
            {
                // Quadratic branch example: D = 10 with drmf = 0.035 gives sm = 0.5 * 0.035 * 100
                // = 1.75.
                sm = 0.5 * drmf * Math.Pow(states1.StalkDryMass, 2);
            }
            else
            {
                // Linear branch, continuous with the quadratic at the threshold. Example: D = 20
                // gives 0.58 * 20 - 0.5 * 0.3364 / 0.035 ≈ 11.6 - 4.81 = 6.79. At D ≈ 16.57 both
                // branches give about 4.81.
                sm = MaxSucroseContent * states1.StalkDryMass - 0.5 * Math.Pow(MaxSucroseContent, 2) / drmf;
            }

            // rt is the dry mass not taken up by target sucrose or by the starting structural
            // mass; it can be negative. Example: D = 10, sm = 1.75 and starting structural mass
            // 7.5 give rt = 0.75.
            double rt = states1.StalkDryMass - sm - states.StalkStructuralMass;
            // The increment is capped at StalkBiomassRate first and floored at 0 second, so a
            // negative rt or a negative biomass rate both end at 0. Example: 0.99 * 0.75 = 0.7425,
            // which is cut to 0.5 if StalkBiomassRate is 0.5.
            rates.StalkStructuralMassIncrement = RatioOfSourceStrengthStructuralSinkCapacity * rt;
            if (rates.StalkStructuralMassIncrement > rates.StalkBiomassRate)
            {
                rates.StalkStructuralMassIncrement = rates.StalkBiomassRate;
            }

            if (rates.StalkStructuralMassIncrement < 0)
            {
                rates.StalkStructuralMassIncrement = 0;
            }

            // Sucrose takes whatever growth structure did not, and is never negative. With a
            // non-negative rate the two increments sum to StalkBiomassRate; for example, rate 1.0
            // and structural 0.7425 give sucrose 0.2575.
            rates.StalkSucroseMassIncrement = Math.Max(rates.StalkBiomassRate - rates.StalkStructuralMassIncrement, 0);
            states1.StalkSucroseMass = states.StalkSucroseMass + rates.StalkSucroseMassIncrement;
            // Divides the sucrose mass written on the line above by the new dry mass, so these two
            // lines must stay in this order. A zero StalkDryMass yields infinity or NaN under
            // double division.
            states1.StalkSucroseContent = states1.StalkSucroseMass / states1.StalkDryMass;
            // Adds the clamped increment to the starting value in states. rt was already computed
            // from that same starting value, so the order of this line relative to the others does
            // not change rt.
            states1.StalkStructuralMass = states.StalkStructuralMass + rates.StalkStructuralMassIncrement;
           
        }

        #endregion        
    }
}
