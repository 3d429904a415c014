/*
 * Computes a daily root length density for one soil layer and wraps that calculation in the
 * metadata and range checks a strategy framework needs. The constructor describes the strategy's
 * two bound parameters, three inputs and three outputs in a ModellingOptionsManager; the parameter
 * properties then read and write their values through that manager. Update forwards to Estimate,
 * which reads the layer selected by StatesExternal.LayerID, computes growth and death rates and
 * writes the clamped new density into the second States argument. TestPreConditions and
 * TestPostConditions copy the current input or output values into the shared VarInfo descriptors
 * and then run range checks against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Interfaces;


namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth
{
    /// <summary>
    /// Strategy for a single layer: each Estimate call touches only the array entries at
    /// statesexternal.LayerID, so the caller must loop over layers itself.
    /// </summary>
    public class RootLengthDensity : IStrategyCane 
    {
        private PublisherData publisherData;
        /// <summary>
        /// Holds the parameter list built in the constructor; every MaxRootLengthDensity and
        /// MinRootLengthDensity read or write goes through it, so it must exist before Estimate
        /// runs.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;

        /// <summary>
        /// Builds the modelling options in a fixed sequence (parameters, inputs, outputs,
        /// associated strategies) and wraps them in the manager before the static descriptors and
        /// metadata are set up.
        /// </summary>
        public RootLengthDensity()
        {
            ModellingOptions modellingOptions = new ModellingOptions();
            List<VarInfo> parameters = new List<VarInfo>();
			// Parameter descriptor for the upper clamp used by Estimate: default 5, allowed range
			// 0 to 50.
			VarInfo varInfoMaxRootLengthDensity = new VarInfo();
			varInfoMaxRootLengthDensity.DefaultValue = 5;
			varInfoMaxRootLengthDensity.Description = "Maximum value of root length density";
			varInfoMaxRootLengthDensity.Id = 0;
			varInfoMaxRootLengthDensity.MaxValue = 50;
			varInfoMaxRootLengthDensity.MinValue = 0;
			varInfoMaxRootLengthDensity.Name = "MaxRootLengthDensity";
			varInfoMaxRootLengthDensity.Size = 1;
			varInfoMaxRootLengthDensity.Units = "cm roots cm-3 soil";
			varInfoMaxRootLengthDensity.URL = "";
			varInfoMaxRootLengthDensity.VarType = VarInfo.Type.Parameter;
			varInfoMaxRootLengthDensity.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			parameters.Add(varInfoMaxRootLengthDensity);
			// Parameter descriptor for the lower clamp: default 0.02, the same value Estimate uses
			// to seed an empty layer.
			VarInfo varInfoMinRootLengthDensity = new VarInfo();
			varInfoMinRootLengthDensity.DefaultValue = 0.02;
			varInfoMinRootLengthDensity.Description = "Minimum value of root length density";
			varInfoMinRootLengthDensity.Id = 0;
			varInfoMinRootLengthDensity.MaxValue = 50;
			varInfoMinRootLengthDensity.MinValue = 0;
			varInfoMinRootLengthDensity.Name = "MinRootLengthDensity";
			varInfoMinRootLengthDensity.Size = 1;
			varInfoMinRootLengthDensity.Units = "cm roots cm-3 soil";
			varInfoMinRootLengthDensity.URL = "";
			varInfoMinRootLengthDensity.VarType = VarInfo.Type.Parameter;
			varInfoMinRootLengthDensity.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			parameters.Add(varInfoMinRootLengthDensity);

			modellingOptions.Parameters = parameters;
            // Inputs are the three values Estimate reads to compute growth; they come from
            // StatesExternal and Auxiliary.
            List<PropertyDescription> inputs = new List<PropertyDescription>();
			PropertyDescription RootLengthDensityCoefficient = new PropertyDescription();
			RootLengthDensityCoefficient.DomainClassType = typeof(StatesExternal);
			RootLengthDensityCoefficient.PropertyName = "RootLengthDensityCoefficient";
			RootLengthDensityCoefficient.PropertyType = StatesExternalVarInfo.RootLengthDensityCoefficient.ValueType.TypeForCurrentValue;
			RootLengthDensityCoefficient.PropertyVarInfo = StatesExternalVarInfo.RootLengthDensityCoefficient;
			inputs.Add(RootLengthDensityCoefficient);
			PropertyDescription RootMassBalanceCoefficient = new PropertyDescription();
			RootMassBalanceCoefficient.DomainClassType = typeof(Auxiliary);
			RootMassBalanceCoefficient.PropertyName = "RootMassBalanceCoefficient";
			RootMassBalanceCoefficient.PropertyType = AuxiliaryVarInfo.RootMassBalanceCoefficient.ValueType.TypeForCurrentValue;
			RootMassBalanceCoefficient.PropertyVarInfo = AuxiliaryVarInfo.RootMassBalanceCoefficient;
			inputs.Add(RootMassBalanceCoefficient);
			PropertyDescription LayerThickness = new PropertyDescription();
			LayerThickness.DomainClassType = typeof(StatesExternal);
			LayerThickness.PropertyName = "LayerThickness";
			LayerThickness.PropertyType = StatesExternalVarInfo.LayerThickness.ValueType.TypeForCurrentValue;
			LayerThickness.PropertyVarInfo = StatesExternalVarInfo.LayerThickness;
			inputs.Add(LayerThickness);

			modellingOptions.Inputs = inputs;
			// Outputs are the new density in States and the two rate arrays in Rates, which are
			// the same three values TestPostConditions checks.
			List<PropertyDescription> outputs = new List<PropertyDescription>();
			PropertyDescription RootLengthDensity = new PropertyDescription();
			RootLengthDensity.DomainClassType = typeof(States);
			RootLengthDensity.PropertyName = "RootLengthDensity";
			RootLengthDensity.PropertyType = StatesVarInfo.RootLengthDensity.ValueType.TypeForCurrentValue;
			RootLengthDensity.PropertyVarInfo = StatesVarInfo.RootLengthDensity;
			outputs.Add(RootLengthDensity);
			PropertyDescription RootLengthDensityDeath = new PropertyDescription();
			RootLengthDensityDeath.DomainClassType = typeof(Rates);
			RootLengthDensityDeath.PropertyName = "RootLengthDensityDeath";
			RootLengthDensityDeath.PropertyType = RatesVarInfo.RootLengthDensityDeath.ValueType.TypeForCurrentValue;
			RootLengthDensityDeath.PropertyVarInfo = RatesVarInfo.RootLengthDensityDeath;
			outputs.Add(RootLengthDensityDeath);
			PropertyDescription RootLengthDensityGrowth = new PropertyDescription();
			RootLengthDensityGrowth.DomainClassType = typeof(Rates);
			RootLengthDensityGrowth.PropertyName = "RootLengthDensityGrowth";
			RootLengthDensityGrowth.PropertyType = RatesVarInfo.RootLengthDensityGrowth.ValueType.TypeForCurrentValue;
			RootLengthDensityGrowth.PropertyVarInfo = RatesVarInfo.RootLengthDensityGrowth;
			outputs.Add(RootLengthDensityGrowth);

			modellingOptions.Outputs = outputs;
			// No other strategies are linked, so the list stays empty.
			List<string> associatedStrategies = new List<string>();
			modellingOptions.AssociatedStrategies = associatedStrategies;


            // The manager is created from the fully built options; the parameter properties return
            // data only after this point.
            this.modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
           
            // Runs on every construction and overwrites the same static descriptor objects each
            // time, so all instances share one copy.
            InitializeStaticVariables();
            InitializeMetadata();
        }
        
        #region IStrategy properties

        /// <summary>
        /// Static descriptors shared by all instances; InitializeStaticVariables fills them through
        /// the public static properties below.
        /// </summary>
        static VarInfo maxRootLengthDensityVarInfo = new VarInfo();
		static VarInfo minRootLengthDensityVarInfo = new VarInfo();
        public string Description { get { return "Maximum and minimum root density"; } }
        public string URL { get { return "http://www.rootmodels.example/"; } }
        public string Domain { get { return "Root"; } }
        public string ModelType { get { return ""; } }
        public bool IsContext { get { return false; } } 

        /// <summary>
        /// Returns a new empty list on each read, so callers that change it do not affect later
        /// reads.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }
        
        /// <summary>
        /// Fills the key/value metadata that the PublisherData property returns.
        /// </summary>
        private void InitializeMetadata()
        {
            this.publisherData = new PublisherData();
            this.publisherData.Add("Name", "Jane Example");
            this.publisherData.Add("Email", "jane.example@rootmodels.example");
            this.publisherData.Add("Comments", "None");
        }

        public PublisherData PublisherData
        {
            get
            {
                return this.publisherData;
            }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get
            {
                return this.modellingOptionsManager;
            }
        }

        /// <summary>
        /// The eight entries follow the parameter order of Update and Estimate, which is why States
        /// appears twice: once for the current state and once for the next state.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> ls = new List<Type>();
			ls.Add(typeof(Rates));
			ls.Add(typeof(States));
			ls.Add(typeof(Auxiliary));
			ls.Add(typeof(States));
			ls.Add(typeof(Exogenous));
			ls.Add(typeof(RatesExternal));
			ls.Add(typeof(StatesExternal));
			ls.Add(typeof(ActEvents));

            return ls;
        }
        #endregion

        #region Parameters
        // Autogenerate parameters code - begin:Do not remove this comment to keep code generation in future

        /*
		Maximum value of root length density
		Maximum value of root length density
		Type: Double
		Default value: 5
		Maximum value: 50
		Minimum value: 0
		Units: cm roots cm-3 soil
		*/
		public double MaxRootLengthDensity
		{
			// Looks the parameter up by name on every read rather than caching it, so a value set
			// through the manager is seen at once; a missing parameter throws instead of returning
			// a default.
			get
			{
				VarInfo varInfo = this.modellingOptionsManager.GetParameterByName("MaxRootLengthDensity");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("Unable to retrieve variable because it doesn't exist in modelling options. Parameter : MaxRootLengthDensity");
			}
			// Writes straight into the manager's VarInfo, so the new value is what Estimate's
			// clamps and TestPreConditions' range checks use next.
			set
			{
				VarInfo varInfo = this.modellingOptionsManager.GetParameterByName("MaxRootLengthDensity");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("Unable to retrieve variable because it doesn't exist in modelling options. Parameter : MaxRootLengthDensity");
			}
		}

		/*
		Minimum value of root length density
		Minimum value of root length density
		Type: Double
		Default value: 0.02
		Maximum value: 50
		Minimum value: 0
		Units: cm roots cm-3 soil
		*/
		public double MinRootLengthDensity
		{
			get
			{
				VarInfo varInfo = this.modellingOptionsManager.GetParameterByName("MinRootLengthDensity");
				if (varInfo != null)
					return (double)varInfo.CurrentValue;
				else
					throw new Exception("Unable to retrieve variable because it doesn't exist in modelling options. Parameter : MinRootLengthDensity");
			}
			set
			{
				VarInfo varInfo = this.modellingOptionsManager.GetParameterByName("MinRootLengthDensity");
				if (varInfo != null)
					varInfo.CurrentValue = value;
				else
					throw new Exception("Unable to retrieve variable because it doesn't exist in modelling options. Parameter : MinRootLengthDensity");
			}
		}
           /// <summary>
		/// Sets all parameters to their default values
		/// </summary>
		public void SetParametersDefaultValue()
		{
			// Resets the values held by the manager to the defaults given in the constructor, for
			// example 5 for the maximum and 0.02 for the minimum.
			this.modellingOptionsManager.SetParametersDefaultValue();
		}

/// <summary>
/// Describes the two parameters a second time on the static descriptors (name, range, default,
/// units, type), separate from the per-instance VarInfo objects held by the manager.
/// </summary>
private static void InitializeStaticVariables()
		{
			MaxRootLengthDensityVarInfo.Name = "MaxRootLengthDensity";
			MaxRootLengthDensityVarInfo.Description = "Maximum value of root length density";
			MaxRootLengthDensityVarInfo.MaxValue = 50;
			MaxRootLengthDensityVarInfo.MinValue = 0;
			MaxRootLengthDensityVarInfo.DefaultValue = 5;
			MaxRootLengthDensityVarInfo.Units = "cm roots cm-3 soil";
			MaxRootLengthDensityVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			MinRootLengthDensityVarInfo.Name = "MinRootLengthDensity";
			MinRootLengthDensityVarInfo.Description = "Minimum value of root length density";
			MinRootLengthDensityVarInfo.MaxValue = 50;
			MinRootLengthDensityVarInfo.MinValue = 0;
			MinRootLengthDensityVarInfo.DefaultValue = 0.02;
			MinRootLengthDensityVarInfo.Units = "cm roots cm-3 soil";
			MinRootLengthDensityVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

   }

		/// <summary>
		/// Description (maximum value of root length density) Maximum value of root length density Type: Double Default value: 5 Value is between the values 0 and 50 Units: cm roots cm-3 soil 
		/// </summary>
		public static VarInfo MaxRootLengthDensityVarInfo
		{
			get
			{
				return maxRootLengthDensityVarInfo;
			}
		}
		/// <summary>
		/// Description (minimum value of root length density) Minimum value of root length density Type: Double Default value: 0.02 Value is between the values 0 and 50 Units: cm roots cm-3 soil 
		/// </summary>
		public static VarInfo MinRootLengthDensityVarInfo
		{
			get
			{
				return minRootLengthDensityVarInfo;
			}
		}



        #endregion

        
        /// <summary>
        /// Checks the outputs written by Estimate. Only rates and states1 are read here; the other
        /// arguments are present only so the signature matches the framework's call.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                //Add States, Rates variables to the varInfo current value where the ValueTypes are "ConstantIndependent" because these variable instances are different than the ones used in previous strategy's estimate method.
										//Set RootLengthDensity varInfo with new value
										StatesVarInfo.RootLengthDensity.CurrentValue = states1.RootLengthDensity;
										//Set RootLengthDensityDeath varInfo with new value
										RatesVarInfo.RootLengthDensityDeath.CurrentValue = rates.RootLengthDensityDeath;
										//Set RootLengthDensityGrowth varInfo with new value
										RatesVarInfo.RootLengthDensityGrowth.CurrentValue = rates.RootLengthDensityGrowth;
				
				// A new collection and checker are made on each call, so no condition carries over
				// from an earlier check.
				ConditionsCollection conditionsCollection = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();
                //Function range based condition for post conditions
                RangeBasedCondition rangeCond4 = new RangeBasedCondition(StatesVarInfo.RootLengthDensity);
                // A range condition is added only when it accepts the variable's value type; any
                // other variable is simply not checked.
                bool b4 = (rangeCond4.ApplicableVarInfoValueTypes).Contains(StatesVarInfo.RootLengthDensity.ValueType);
				if (b4 == true)
				{
					conditionsCollection.AddCondition(rangeCond4);
				}

                //Function range based condition for post conditions
                RangeBasedCondition rangeCond5 = new RangeBasedCondition(RatesVarInfo.RootLengthDensityDeath);
                bool b5 = (rangeCond5.ApplicableVarInfoValueTypes).Contains(RatesVarInfo.RootLengthDensityDeath.ValueType);
				if (b5 == true)
				{
					conditionsCollection.AddCondition(rangeCond5);
				}

                //Function range based condition for post conditions
                RangeBasedCondition rangeCond6 = new RangeBasedCondition(RatesVarInfo.RootLengthDensityGrowth);
                bool b6 = (rangeCond6.ApplicableVarInfoValueTypes).Contains(RatesVarInfo.RootLengthDensityGrowth.ValueType);
				if (b6 == true)
				{
					conditionsCollection.AddCondition(rangeCond6);
				}

				// An empty or null result means every added condition passed.
				string err = preconditions.VerifyPostconditions(conditionsCollection, callID);
				if (!string.IsNullOrEmpty(err))
				{
					// On failure the message is sent to TestsOut before it is returned, so the
					// caller receives the same error text either way.
					preconditions.TestsOut(err, true, "RangeBasedCondition based condition failed : Post test call for Strategy : " + this.GetType().Name);
				}
				return err;
			}
			catch (Exception ex)
			{
				// Any exception, including one raised inside the checks, is rethrown wrapped, with
				// the strategy's type name in the message and the original kept as the inner
				// exception.
				string err = "Exception occurred in TestPostConditions function of strategy : " + this.GetType().Name;
				throw new Exception(err, ex);
			}
			// Autogenerate post-test code - end:Do not remove this comment to keep code generation in future
		}
		/// <summary>
		/// Checks the inputs before Estimate runs. Each input value is first copied into its shared
		/// VarInfo, because the range conditions are built from those descriptors.
		/// </summary>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				//Set RootLengthDensityCoefficient varInfo with new value
				StatesExternalVarInfo.RootLengthDensityCoefficient.CurrentValue = statesexternal.RootLengthDensityCoefficient;
				//Set RootMassBalanceCoefficient varInfo with new value
				AuxiliaryVarInfo.RootMassBalanceCoefficient.CurrentValue = auxiliary.RootMassBalanceCoefficient;
				//Set LayerThickness varInfo with new value
				StatesExternalVarInfo.LayerThickness.CurrentValue = statesexternal.LayerThickness;
				
				// Same pattern as the post-check: conditions are added only for applicable value
				// types, then verified together.
				ConditionsCollection conditionsCollection = new ConditionsCollection();
				Preconditions preconditions = new Preconditions();
                //Function range based condition for pre conditions
                RangeBasedCondition rangeCond1 = new RangeBasedCondition(StatesExternalVarInfo.RootLengthDensityCoefficient);
                bool b1 = (rangeCond1.ApplicableVarInfoValueTypes).Contains(StatesExternalVarInfo.RootLengthDensityCoefficient.ValueType);
				if (b1 == true)
				{
					conditionsCollection.AddCondition(rangeCond1);
				}

                //Function range based condition for pre conditions
                RangeBasedCondition rangeCond2 = new RangeBasedCondition(AuxiliaryVarInfo.RootMassBalanceCoefficient);
                bool b2 = (rangeCond2.ApplicableVarInfoValueTypes).Contains(AuxiliaryVarInfo.RootMassBalanceCoefficient.ValueType);
				if (b2 == true)
				{
					conditionsCollection.AddCondition(rangeCond2);
				}

                //Function range based condition for pre conditions
                RangeBasedCondition rangeCond3 = new RangeBasedCondition(StatesExternalVarInfo.LayerThickness);
                bool b3 = (rangeCond3.ApplicableVarInfoValueTypes).Contains(StatesExternalVarInfo.LayerThickness.ValueType);
				if (b3 == true)
				{
					conditionsCollection.AddCondition(rangeCond3);
				}

				// Unlike the inputs, both parameter conditions are added without checking
				// value-type applicability, so the manager's current Max and Min are always
				// range-checked.
				conditionsCollection.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("MaxRootLengthDensity")));
				conditionsCollection.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("MinRootLengthDensity")));
				
				// One verification covers all conditions collected above; the result string is
				// handled the same way as in the post-check.
				string err = preconditions.VerifyPreconditions(conditionsCollection, callID);
				if (!string.IsNullOrEmpty(err))
				{
					preconditions.TestsOut(err, true, "RangeBasedCondition based condition failed : Pre test call for Strategy : " + this.GetType().Name);
				}
				return err;
			}
			catch (Exception ex)
			{
				string err = "Exception occurred in TestPreConditions function of strategy : " + this.GetType().Name;
				throw new Exception(err, ex);
			}
			// Autogenerate pre-test code - end:Do not remove this comment to keep code generation in future
		}
        #region More functions invoked by framework

        /// <summary>
        /// Entry point used by the framework. It only forwards to Estimate and wraps any failure
        /// with the strategy name, the exception type and its message.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                string err = "Exception occurred in Update function of Strategy : " + this.GetType().Name + " Error type called for : " + e.GetType().FullName + " has message : " + e.Message;
                throw new Exception(err, e);
            }
        }
        #endregion
        #region Estimate function

        /// <summary>
        /// Daily update for one layer: new = old + growth - death, then clamped to the parameter
        /// range. Example: old 1.0, coefficient 2, mass balance 0.5, thickness 10 gives growth 0.1
        /// and death 0.005, so new = 1.095, which lies inside 0.02 to 5 and is kept.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // An empty layer is seeded with 0.02 in the current-state array itself, so the
            // caller's states object is changed as well and its death rate becomes 0.0001 instead
            // of 0.
            if (states.RootLengthDensity[statesexternal.LayerID]==0)
            {
                states.RootLengthDensity[statesexternal.LayerID] = 0.02;
            }
            // Growth is the product of the two coefficients spread over the layer thickness; a
            // thickness of 0 gives infinity when the numerator is nonzero, or NaN when it is zero.
            rates.RootLengthDensityGrowth[statesexternal.LayerID] = statesexternal.RootLengthDensityCoefficient * auxiliary.RootMassBalanceCoefficient / statesexternal.LayerThickness;
            // Death is a fixed 0.5 percent of the density before growth is added.
            rates.RootLengthDensityDeath[statesexternal.LayerID] = 0.005 * states.RootLengthDensity[statesexternal.LayerID];
            // The result goes into states1, the next-state object, and leaves the current-state
            // value unchanged apart from the seeding above.
            states1.RootLengthDensity[statesexternal.LayerID]= states.RootLengthDensity[statesexternal.LayerID]+ rates.RootLengthDensityGrowth[statesexternal.LayerID]-rates.RootLengthDensityDeath[statesexternal.LayerID];
            // Upper clamp. An infinite value from a zero thickness is cut back to
            // MaxRootLengthDensity here, but NaN fails both comparisons and passes through
            // unchanged.
            if (states1.RootLengthDensity[statesexternal.LayerID]>MaxRootLengthDensity)
            {
                states1.RootLengthDensity[statesexternal.LayerID] = MaxRootLengthDensity;
            }
            // The lower clamp runs second, so if MinRootLengthDensity were set above
            // MaxRootLengthDensity, the minimum would win. For example, with max 1 and min 2, a
            // value of 3 ends at 2.
            if (states1.RootLengthDensity[statesexternal.LayerID]<MinRootLengthDensity)
            {
                states1.RootLengthDensity[statesexternal.LayerID] = MinRootLengthDensity;
            }
        }
        #endregion
    }
}
