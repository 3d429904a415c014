/*
 * Computes the crop's daily respiration. The constructor registers three parameters, each a
 * private copy of a static descriptor, plus the four inputs and four outputs, in a
 * ModellingOptionsManager. The public parameter properties then read and write those copies by
 * name through that manager. TestPreConditions and TestPostConditions copy the current domain
 * values into the shared static VarInfos and range-check them. Update only wraps Estimate, which
 * derives all four rates in one pass from gross photosynthesis, temperature and the two biomass
 * pools.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
	/// <summary>
	/// Daily growth and maintenance respiration of the crop, in t ha-1 day-1 like the gross
	/// photosynthesis rate. Growth respiration is a fixed fraction of today's gross
	/// photosynthesis. Maintenance respiration is the reference rate, corrected by a Q10
	/// temperature factor, times the standing biomass; it is kept apart for the aerial dry mass and
	/// the roots, and the two parts add up to the total.
	/// </summary>
	public class RespirationC : IStrategyCane
	{
		/// <summary>
		/// Mean daily temperature (°C) at which the maintenance rate equals
		/// ReferenceMaintenanceRespiration. Each 10 °C above it multiplies the rate by Q10, and each
		/// 10 °C below it divides the rate by Q10.
		/// </summary>
		private const double ReferenceTemperatureForMaintenanceRespiration = 20.0;

		/// <summary>
		/// Created and filled by InitializeLogs at the end of the constructor.
		/// </summary>
		PublisherData _publisherData;
		/// <summary>
		/// Owns this instance's parameter objects; every parameter get and set goes through it by
		/// name.
		/// </summary>
		ModellingOptionsManager _modellingOptionsManager;

		/// <summary>
		/// The manager is assigned before InitializeLogs runs, so both getters return a built
		/// object once construction ends.
		/// </summary>
		public RespirationC()
		{
			//Create Modelling Options
			ModellingOptions newModellingOptions = new ModellingOptions();

			#region << Set the VarInfo parameters >>
			// The parameter objects belong to this instance. The static VarInfos below describe the
			// same names and ranges for the composites that forward these parameters.
			newModellingOptions.Parameters = new List<VarInfo>()
					{
						NewParameter(Q10ForMaintenanceRespirationVarInfo),
						NewParameter(ReferenceMaintenanceRespirationVarInfo),
						NewParameter(FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo)
					};
			#endregion

			#region << Set the properties description >>
			// These are the four values Estimate reads; TestPreConditions range-checks the same
			// four.
			List<PropertyDescription> Inputs = new List<PropertyDescription>()
					{
						//Inputs
						new PropertyDescription() {DomainClassType = typeof(Rates), PropertyName = "GrossPhotosynthesisRate", PropertyType = RatesVarInfo.GrossPhotosynthesisRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.GrossPhotosynthesisRate},
						new PropertyDescription() {DomainClassType = typeof(Exogenous), PropertyName = "MeanDailyTemperature", PropertyType = ExogenousVarInfo.MeanDailyTemperature.ValueType.TypeForCurrentValue, PropertyVarInfo = ExogenousVarInfo.MeanDailyTemperature},
						new PropertyDescription() {DomainClassType = typeof(States), PropertyName = "AerialDryMass", PropertyType = StatesVarInfo.AerialDryMass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.AerialDryMass},
						new PropertyDescription() {DomainClassType = typeof(States), PropertyName = "RootBiomass", PropertyType = StatesVarInfo.RootBiomass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.RootBiomass}
					};

			// These are the four rates Estimate writes; TestPostConditions range-checks the same
			// four.
			List<PropertyDescription> Outputs = new List<PropertyDescription>()
					{
						//Outputs
						new PropertyDescription() {DomainClassType = typeof(Rates), PropertyName = "GrowthRespirationRate", PropertyType = RatesVarInfo.GrowthRespirationRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.GrowthRespirationRate},
						new PropertyDescription() {DomainClassType = typeof(Rates), PropertyName = "MaintenanceRespirationRate", PropertyType = RatesVarInfo.MaintenanceRespirationRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.MaintenanceRespirationRate},
						new PropertyDescription() {DomainClassType = typeof(Rates), PropertyName = "AerialDryMassMaintenanceRespirationRate", PropertyType = RatesVarInfo.AerialDryMassMaintenanceRespirationRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.AerialDryMassMaintenanceRespirationRate},
						new PropertyDescription() {DomainClassType = typeof(Rates), PropertyName = "RootBiomassMaintenanceRespirationRate", PropertyType = RatesVarInfo.RootBiomassMaintenanceRespirationRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.RootBiomassMaintenanceRespirationRate}
					};

			// Both respiration terms are computed here, so no other strategy is associated.
			List<string> AssociatedStrategies = new List<string>();
			#endregion

			#region << Assign the modelling options >>
			newModellingOptions.Inputs = Inputs;
			newModellingOptions.Outputs = Outputs;
			newModellingOptions.AssociatedStrategies = AssociatedStrategies;

			// Parameter lookups match on the descriptors' Name strings, so those names must equal
			// the literals used in the property accessors.
			_modellingOptionsManager = new ModellingOptionsManager(newModellingOptions);
			#endregion

			// Publisher data is built from this strategy's own Description and Domain values.
			InitializeLogs();
		}

		#region IStrategy Members

		public string Description
		{
			get { return "Growth respiration as a fraction of gross photosynthesis, and Q10-based maintenance respiration of the aerial and root biomass."; }
		}

		public string URL
		{
			get { return ""; }
		}

		public string Domain
		{
			// This string is also copied into the publisher data under the key "Domain".
			get { return "Canegro"; }
		}

		public string ModelType
		{
			get { return ""; }
		}

		public bool IsContext
		{
			get { return false; }
		}

		public IList<int> TimeStep
		{
			get
			{
				// A new empty list is returned on each call, so callers cannot share or change a
				// stored one.
				IList<int> Months = new List<int>();
				return Months;
			}
		}
		#endregion

		#region IAnnotatable Members

		/// <summary>
		/// Each call replaces the publisher data with a new object holding two entries.
		/// </summary>
		private void InitializeLogs()
		{
			_publisherData = new PublisherData();
			_publisherData.Add("Description", this.Description);
			_publisherData.Add("Domain", this.Domain);
		}

		public PublisherData PublisherData
		{
			get { return _publisherData; }
		}

		public ModellingOptionsManager ModellingOptionsManager
		{
			get { return _modellingOptionsManager; }
		}

		#endregion

		#region Get Strategy Domain Classes Types

		/// <summary>
		/// The order follows the parameter list of Update and Estimate, which is why States appears
		/// twice, once for states and once for states1.
		/// </summary>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			List<Type> _DomainClasses = new List<Type>();
			_DomainClasses.Add(typeof(Rates));
			_DomainClasses.Add(typeof(States));
			_DomainClasses.Add(typeof(Auxiliary));
			_DomainClasses.Add(typeof(States));
			_DomainClasses.Add(typeof(Exogenous));
			_DomainClasses.Add(typeof(RatesExternal));
			_DomainClasses.Add(typeof(StatesExternal));
			_DomainClasses.Add(typeof(ActEvents));
			return _DomainClasses;
		}

		#endregion

		#region << Exposed Variables >>

		/// <summary>
		/// Factor by which the maintenance rate grows for each 10 °C of warming.
		/// </summary>
		public double Q10ForMaintenanceRespiration
		{
			// The literal must match the descriptor's Name, or the accessor throws.
			get { return GetParameter("Q10ForMaintenanceRespiration"); }
			set { SetParameter("Q10ForMaintenanceRespiration", value); }
		}

		/// <summary>
		/// Maintenance respiration per unit of biomass at the reference temperature.
		/// </summary>
		public double ReferenceMaintenanceRespiration
		{
			get { return GetParameter("ReferenceMaintenanceRespiration"); }
			set { SetParameter("ReferenceMaintenanceRespiration", value); }
		}

		public double FractionOfGrossPhotosynthesisLostForGrowthRespiration
		{
			get { return GetParameter("FractionOfGrossPhotosynthesisLostForGrowthRespiration"); }
			set { SetParameter("FractionOfGrossPhotosynthesisLostForGrowthRespiration", value); }
		}

		/// <summary>
		/// This unboxes CurrentValue as a double, so a parameter holding a boxed value of another
		/// type makes the cast throw. A name that is not found also throws.
		/// </summary>
		private double GetParameter(string name)
		{
			VarInfo parameter = _modellingOptionsManager.GetParameterByName(name);
			if (parameter != null)
				return (double)parameter.CurrentValue;
			throw new Exception("Cannot find the VarInfo of the parameter named " + name + ".");
		}

		/// <summary>
		/// No range check is made here. An out-of-range value is reported only when
		/// TestPreConditions runs.
		/// </summary>
		private void SetParameter(string name, double value)
		{
			VarInfo parameter = _modellingOptionsManager.GetParameterByName(name);
			if (parameter != null)
				parameter.CurrentValue = value;
			else
				throw new Exception("Cannot find the VarInfo of the parameter named " + name + ".");
		}

		#endregion

		#region << Set Parameters Default value >>

		/// <summary>
		/// Only this strategy's three parameters are reset, because it has no child strategies.
		/// </summary>
		public void SetParametersDefaultValue()
		{
			_modellingOptionsManager.SetParametersDefaultValue();
		}

		#endregion

		#region Set Exposed Variable Info

		/// <summary>
		/// The static descriptors are complete from type initialisation on, so their Name can be
		/// used for binding before any instance exists. Each Name equals its property name.
		/// </summary>
		public static VarInfo Q10ForMaintenanceRespirationVarInfo { get { return q10ForMaintenanceRespirationVarInfo; } }
		public static VarInfo ReferenceMaintenanceRespirationVarInfo { get { return referenceMaintenanceRespirationVarInfo; } }
		public static VarInfo FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo { get { return fractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo; } }

		/// <summary>
		/// The range runs from 1 to 4, and at 1 the temperature has no effect on maintenance
		/// respiration.
		/// </summary>
		private static readonly VarInfo q10ForMaintenanceRespirationVarInfo = new VarInfo { DefaultValue = 2.0, Description = "Increase factor of maintenance respiration per 10 °C", Id = 0, MaxValue = 4, MinValue = 1, Name = "Q10ForMaintenanceRespiration", Size = 1, Units = "dimensionless", URL = "", VarType = VarInfo.Type.Parameter, ValueType = VarInfoValueTypes.GetInstanceForName("Double") };
		/// <summary>
		/// Example: at 20 °C, 10 t of aerial dry mass respires 0.004 × 10 = 0.04 t per day.
		/// </summary>
		private static readonly VarInfo referenceMaintenanceRespirationVarInfo = new VarInfo { DefaultValue = 0.004, Description = "Maintenance respiration per unit of biomass at the reference temperature", Id = 0, MaxValue = 0.05, MinValue = 0, Name = "ReferenceMaintenanceRespiration", Size = 1, Units = "t t-1 day-1", URL = "", VarType = VarInfo.Type.Parameter, ValueType = VarInfoValueTypes.GetInstanceForName("Double") };
		/// <summary>
		/// With the default of 0.25, a gross photosynthesis of 0.4 t ha-1 day-1 gives a growth
		/// respiration of 0.1.
		/// </summary>
		private static readonly VarInfo fractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo = new VarInfo { DefaultValue = 0.25, Description = "Fraction of gross photosynthesis respired to build new biomass", Id = 0, MaxValue = 1, MinValue = 0, Name = "FractionOfGrossPhotosynthesisLostForGrowthRespiration", Size = 1, Units = "dimensionless", URL = "", VarType = VarInfo.Type.Parameter, ValueType = VarInfoValueTypes.GetInstanceForName("Double") };

		/// <summary>
		/// Copying the fields gives each instance its own CurrentValue, separate from the static
		/// descriptor. The type is set to Parameter, with Id 0, Size 1 and an empty URL.
		/// </summary>
		private static VarInfo NewParameter(VarInfo descriptor)
		{
			return new VarInfo { DefaultValue = descriptor.DefaultValue, Description = descriptor.Description, Id = 0, MaxValue = descriptor.MaxValue, MinValue = descriptor.MinValue, Name = descriptor.Name, Size = 1, Units = descriptor.Units, URL = "", VarType = VarInfo.Type.Parameter, ValueType = descriptor.ValueType };
		}

		#endregion

		#region << Test Post Pre Conditions>>

		/// <summary>
		/// The outputs are written into static VarInfos shared by every instance, so each call
		/// overwrites what earlier calls left there. The string from VerifyPostconditions is
		/// returned, and TestsOut is called only when that string is non-empty.
		/// </summary>
		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				// update varinfo values
				RatesVarInfo.GrowthRespirationRate.CurrentValue = rates.GrowthRespirationRate;
				RatesVarInfo.MaintenanceRespirationRate.CurrentValue = rates.MaintenanceRespirationRate;
				RatesVarInfo.AerialDryMassMaintenanceRespirationRate.CurrentValue = rates.AerialDryMassMaintenanceRespirationRate;
				RatesVarInfo.RootBiomassMaintenanceRespirationRate.CurrentValue = rates.RootBiomassMaintenanceRespirationRate;

				ConditionsCollection localConditions = new ConditionsCollection();
				Preconditions localPre = new Preconditions();
				// A condition is added only when RangeBasedCondition lists the output's value type
				// as applicable. Other outputs go unchecked.
				foreach (VarInfo output in new VarInfo[] { RatesVarInfo.GrowthRespirationRate, RatesVarInfo.MaintenanceRespirationRate, RatesVarInfo.AerialDryMassMaintenanceRespirationRate, RatesVarInfo.RootBiomassMaintenanceRespirationRate })
				{
					RangeBasedCondition condition = new RangeBasedCondition(output);
					if (condition.ApplicableVarInfoValueTypes.Contains(output.ValueType))
					{
						localConditions.AddCondition(condition);
					}
				}

				string mycondition = localPre.VerifyPostconditions(localConditions, callID);
				if (!String.IsNullOrEmpty(mycondition))
				{
					localPre.TestsOut(mycondition, true, "Check postconditions of strategy: " + GetType().Name);
				}
				return mycondition;
			}
			catch (Exception ex)
			{
				// The original exception is kept as the inner exception, and the message adds the
				// class name.
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + ", PostConditions might not be working properly.";
				throw new Exception(mystringerror, ex);
			}
		}

		/// <summary>
		/// This follows the same steps as TestPostConditions, but for the four inputs and the three
		/// parameters.
		/// </summary>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				RatesVarInfo.GrossPhotosynthesisRate.CurrentValue = rates.GrossPhotosynthesisRate;
				ExogenousVarInfo.MeanDailyTemperature.CurrentValue = exogenous.MeanDailyTemperature;
				StatesVarInfo.AerialDryMass.CurrentValue = states.AerialDryMass;
				StatesVarInfo.RootBiomass.CurrentValue = states.RootBiomass;

				ConditionsCollection localConditions = new ConditionsCollection();
				Preconditions localPre = new Preconditions();
				foreach (VarInfo input in new VarInfo[] { RatesVarInfo.GrossPhotosynthesisRate, ExogenousVarInfo.MeanDailyTemperature, StatesVarInfo.AerialDryMass, StatesVarInfo.RootBiomass })
				{
					RangeBasedCondition condition = new RangeBasedCondition(input);
					if (condition.ApplicableVarInfoValueTypes.Contains(input.ValueType))
					{
						localConditions.AddCondition(condition);
					}
				}
				// The parameters are always range-checked.
				localConditions.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("Q10ForMaintenanceRespiration")));
				// The parameters are fetched straight from the manager, not through GetParameter.
				localConditions.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("ReferenceMaintenanceRespiration")));
				localConditions.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("FractionOfGrossPhotosynthesisLostForGrowthRespiration")));

				string mycondition = localPre.VerifyPreconditions(localConditions, callID);
				if (!String.IsNullOrEmpty(mycondition))
				{
					localPre.TestsOut(mycondition, true, "Check preconditions of strategy: " + GetType().Name);
				}
				return mycondition;
			}
			catch (Exception ex)
			{
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + ", PreConditions might not be working properly.";
				throw new Exception(mystringerror, ex);
			}
		}

		#endregion

		#region << Update >>

		/// <summary>
		/// Any failure in Estimate is rethrown with the class name, the exception type and its
		/// message, and the original is kept as the inner exception.
		/// </summary>
		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			try
			{
				Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			}
			catch (Exception ex)
			{
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + " in the method Update, possible cause (" + ex.GetType().FullName + "): " + ex.Message;
				throw new Exception(mystringerror, ex);
			}
		}

		/// <summary>
		/// Runs after gross photosynthesis and before net photosynthesis and the above/below-ground
		/// partitioning, which subtract these rates. The biomass is read from states, the mass
		/// standing at the start of the day, because today's masses in states1 are written only
		/// after this step.
		/// </summary>
		public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			// A zero gross photosynthesis (e.g. in winter) gives zero growth respiration.
			rates.GrowthRespirationRate = FractionOfGrossPhotosynthesisLostForGrowthRespiration * rates.GrossPhotosynthesisRate;
			// Q10 response: with Q10 = 2 the rate per unit of biomass is the reference rate at 20
			// °C, twice it at 30 °C and half of it at 10 °C.
			double maintenancePerUnitOfBiomass = ReferenceMaintenanceRespiration
				* Math.Pow(Q10ForMaintenanceRespiration, (exogenous.MeanDailyTemperature - ReferenceTemperatureForMaintenanceRespiration) / 10.0);
			// Example: with Q10 = 2, a reference rate of 0.004 and 25 °C, the rate per unit is
			// 0.004 × 2^0.5 ≈ 0.005657. For 20 t of aerial mass that gives about 0.1131.
			rates.AerialDryMassMaintenanceRespirationRate = maintenancePerUnitOfBiomass * states.AerialDryMass;
			// The same per-unit rate applies to the roots, so 5 t of roots gives about 0.0283.
			rates.RootBiomassMaintenanceRespirationRate = maintenancePerUnitOfBiomass * states.RootBiomass;
			// Because both parts share one per-unit rate, the total equals that rate times the
			// aerial mass plus the root mass: 0.1414 in the example above.
			rates.MaintenanceRespirationRate = rates.AerialDryMassMaintenanceRespirationRate + rates.RootBiomassMaintenanceRespirationRate;
		}

		#endregion
	}
}
