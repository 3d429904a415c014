/*
 * Computes the number of appeared leaves from accumulated thermal time using two phases: each leaf
 * up to a switch leaf number takes a shorter interval, and each later leaf takes a longer one. The
 * result is then clamped between zero and a maximum. The constructor registers four parameters,
 * one input and one output with a modelling-options manager. Typed properties get and set those
 * parameters by looking them up with names held in static VarInfo descriptors. Update delegates to
 * Estimate, which reads and writes states1; the pre- and post-condition checks instead read the
 * tiller selected by the auxiliary tiller ID in states.
 */
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System;
using System.Collections.Generic;
using System.Linq;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.LeafAreaIndex
{
    /// <summary>
    /// Estimation of the total number of (appeared) leaves on the main-shoot only.
    /// </summary>
	public class NumberOfLeavesPerTiller : IStrategyCane
	{
        #region IStrategy members

        /// <summary>
        /// Fixed text returned on every call; it repeats the class summary.
        /// </summary>
        public string Description { get { return "Estimation of the total number of (appeared) leaves on the main-shoot only."; } }

        /// <summary>
        /// Strategy metadata
        /// </summary>
        public string URL { get { return ""; } }
        /// <summary>
        /// Strategy domain
        /// </summary>
        public string Domain { get { return CasConstants.STRDOMAIN_LAI; } }
        public string ModelType { get { return ""; } }

        /// <summary>
        /// False, so the strategy is described as a plain computation rather than a context
        /// strategy.
        /// </summary>
        public bool IsContext { get { return false; } }
        /// <summary>
        /// A new empty list is built on each access, so callers never share or change one list.
        /// </summary>
        public IList<int> TimeStep { get { IList<int> timeSteps = new List<int> { }; return timeSteps; } }

        #region publisher data

        /// <summary>
        /// Filled once by PublisherDataInitialization at the end of the constructor; before that it
        /// is null.
        /// </summary>
        private PublisherData _publisherData;

        /// <summary>
        /// Adds three publisher entries to a fresh PublisherData, replacing any earlier instance.
        /// </summary>
        private void PublisherDataInitialization()
        {
            _publisherData = new PublisherData();
            _publisherData.Add(PublisherDataTokens.PublisherID, "Example Crop Modelling Group");
            _publisherData.Add(PublisherDataTokens.Contributors, "Jane Doe, John Smith");
            _publisherData.Add(PublisherDataTokens.References, "");
        }

        public PublisherData PublisherData { get { return _publisherData; } }

        #endregion

        #region modelling options manager

        /// <summary>
        /// Set only in the constructor and owns the live parameter values that the typed properties
        /// read and write.
        /// </summary>
        private ModellingOptionsManager _modellingOptionsManager;

        /// <summary>
        /// ModellingOptions management
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get { return _modellingOptionsManager; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public NumberOfLeavesPerTiller()
        {
            // The options object gathers parameters, inputs, outputs and associated strategies
            // before it is handed to the manager.
            ModellingOptions modellingOptions = new ModellingOptions();
            #region parameters
            List<VarInfo> parameters = new List<VarInfo>();
            // Defaults are the leaf interval below the switch (69), the interval above it (169),
            // the switch leaf number (18) and the maximum leaves (30). Each parameter's Name must
            // equal the Name set on its static descriptor in ParametersInitialization, because the
            // properties look parameters up by that name.
            VarInfo v1 = new VarInfo();
            v1.DefaultValue = 69;
            v1.Description = "Maximum thermal time interval between total appearance of leaves n -1 and n, when the actual number of leaves is lower than LeafNumberAtPhyllocronSwitch";
            v1.Id = 0;
            v1.MaxValue = 500;
            v1.MinValue = 0;
            v1.Name = "Phyllochron interval below SBE";
            v1.Size = 1;
            v1.Units = "degC";
            v1.URL = "";
            v1.VarType = VarInfo.Type.PARAMETER;
            v1.ValueType = VarInfoValueTypes.FLOAT;
            parameters.Add(v1);
            VarInfo v2 = new VarInfo();
            v2.DefaultValue = 169;
            v2.Description = "Maximum thermal time interval between tras appearance of leaves n -1 and n, when the actual number is greater or equal than LeafNumberAtPhyllocronSwitch";
            v2.Id = 0;
            v2.MaxValue = 500;
            v2.MinValue = 0;
            v2.Name = "Phyllochron interval above SBE";
            v2.Size = 1;
            v2.Units = "degC";
            v2.URL = "";
            v2.VarType = VarInfo.Type.PARAMETER;
            v2.ValueType = VarInfoValueTypes.FLOAT;
            parameters.Add(v2);
            VarInfo v3 = new VarInfo();
            v3.DefaultValue = 18;
            v3.Description = "Leaf number at the Phyllochron switching between maximum emission rates (place where the rate with interval belowPhyllochron changes into the rate with interval above Phyllochron).";
            v3.Id = 0;
            v3.MaxValue = 500;
            v3.MinValue = 0;
            v3.Name = "Leaf number at Phyllocron SBE";
            v3.Size = 1;
            v3.Units = "n";
            v3.URL = "";
            v3.VarType = VarInfo.Type.PARAMETER;
            v3.ValueType = VarInfoValueTypes.INT;
            parameters.Add(v3);
            // The range of 1 to 40 given here belongs to the parameter the manager holds; the
            // pre-condition check tests current values against this parameter.
            VarInfo v4 = new VarInfo();
            v4.DefaultValue = 30;
            v4.Description = "Maximum number of leaves that can be emitted per tiller. Value fixed";
            v4.Id = 0;
            v4.MaxValue = 40;
            v4.MinValue = 1;
            v4.Name = "Maximum number of leaves fixed at beginning of simulation";
            v4.Size = 1;
            v4.Units = "n";
            v4.URL = "";
            v4.VarType = VarInfo.Type.PARAMETER;
            v4.ValueType = VarInfoValueTypes.INT;
            parameters.Add(v4);
            modellingOptions.Parameters = parameters;
            #endregion
            #region inputs
            // The single declared input is the accumulated thermal time for leaf emission, bound
            // to its descriptor on States.
            List<PropertyDescription> inputs = new List<PropertyDescription>();
            PropertyDescription propDesc = new PropertyDescription();
            propDesc.DomainClassType = typeof(States);
            propDesc.PropertyName = StatesVarInfo.ThermalTimeForLeavesEmission.Name;
            propDesc.PropertyType = StatesVarInfo.ThermalTimeForLeavesEmission.ValueType.TypeForCurrentValue;
            propDesc.PropertyVarInfo = StatesVarInfo.ThermalTimeForLeavesEmission;
            inputs.Add(propDesc);
            modellingOptions.Inputs = inputs;
            #endregion
            #region outputs
            // The single declared output is the total leaf count on States.
            List<PropertyDescription> outputs = new List<PropertyDescription>();
            PropertyDescription propDesc1 = new PropertyDescription();
            propDesc1.DomainClassType = typeof(States);
            propDesc1.PropertyName = StatesVarInfo.TotalNumOfLeaves.Name;
            propDesc1.PropertyType = StatesVarInfo.TotalNumOfLeaves.ValueType.TypeForCurrentValue;
            propDesc1.PropertyVarInfo = StatesVarInfo.TotalNumOfLeaves;
            outputs.Add(propDesc1);
            modellingOptions.Outputs = outputs;
            #endregion
            #region associated strategies
            // An empty list declares no associated strategies.
            List<string> relatedStrategies = new List<string> { };
            modellingOptions.AssociatedStrategies = relatedStrategies;
            #endregion
            // The manager is built before ParametersInitialization runs; the properties only need
            // the static descriptor names when they are first accessed.
            _modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            // This static method runs on every construction and rewrites the shared descriptors
            // with the same values each time.
            ParametersInitialization();
            PublisherDataInitialization();
        }

        /// <summary>
        /// Lists the domain classes in the order of the Update signature (rates, states, auxiliary,
        /// states1 and so on), which is why States appears twice.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> types = new List<Type>();
            types.Add(typeof(Rates));
            types.Add(typeof(States));
            types.Add(typeof(Auxiliary));
            types.Add(typeof(States));
            types.Add(typeof(Exogenous));
            types.Add(typeof(RatesExternal));
            types.Add(typeof(StatesExternal));
            types.Add(typeof(ActEvents));
            return types;
        }

        /// <summary>
        /// Reads and writes the live value held by the manager, not the static descriptor. The
        /// lookup uses the descriptor's Name, and an unmatched name throws instead of returning a
        /// default.
        /// </summary>
        public double PhyllocronIntervalBelowSwitchNumber
        {
            get
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(PhyllocronIntervalBelowSwitchNumberVarInfo.Name);
                // Casts the stored object to double, so the stored value must be a boxed double
                // for the cast to succeed.
                if (vi != null) return (double)vi.CurrentValue;
                throw new Exception("Internal error: parameter not found.");
            }
            set
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(PhyllocronIntervalBelowSwitchNumberVarInfo.Name);
                if (vi != null) vi.CurrentValue = value;
                else throw new Exception("Internal error: parameter not found.");
            }
        }

        public double PhyllocronIntervalAboveSwitchNumber
        {
            get
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(PhyllocronIntervalAboveSwitchNumberVarInfo.Name);
                if (vi != null) return (double)vi.CurrentValue;
                throw new Exception("Internal error: parameter not found.");
            }
            set
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(PhyllocronIntervalAboveSwitchNumberVarInfo.Name);
                if (vi != null) vi.CurrentValue = value;
                else throw new Exception("Internal error: parameter not found.");
            }
        }

        /// <summary>
        /// Same lookup pattern as the other parameter properties, but the stored value is cast to
        /// int, matching the INT value type declared for it.
        /// </summary>
        public int LeafNumberAtPhyllocronSwitch
        {
            get
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(LeafNumberAtPhyllocronSwitchVarInfo.Name);
                if (vi != null) return (int)vi.CurrentValue;
                throw new Exception("Internal error: parameter not found.");
            }
            set
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(LeafNumberAtPhyllocronSwitchVarInfo.Name);
                if (vi != null) vi.CurrentValue = value;
                else throw new Exception("Internal error: parameter not found.");
            }
        }

        /// <summary>
        /// This upper bound is applied in Estimate after both phase formulas; with the default of
        /// 30, any larger computed count becomes 30.
        /// </summary>
        public int MaximumNumberOfLeavesPerTiller
        {
            get
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(MaximumNumberOfLeavesPerTillerVarInfo.Name);
                if (vi != null) return (int)vi.CurrentValue;
                throw new Exception("Internal error: parameter not found.");
            }
            set
            {
                VarInfo vi = _modellingOptionsManager.GetParameterByName(MaximumNumberOfLeavesPerTillerVarInfo.Name);
                if (vi != null) vi.CurrentValue = value;
                else throw new Exception("Internal error: parameter not found.");
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Passes the reset of current values back to their defaults on to the manager.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            _modellingOptionsManager.SetParametersDefaultValue();
        }

        #region parameters

        /// <summary>
        /// Fills the four shared static descriptors. Their names act as lookup keys, and their
        /// ranges, defaults and units document the parameters. Because the descriptors are static,
        /// every instance of this class sees the same objects.
        /// </summary>
        private static void ParametersInitialization()
        {
            PhyllocronIntervalBelowSwitchNumberVarInfo.Name = "Phyllochron interval below SBE";
            PhyllocronIntervalBelowSwitchNumberVarInfo.Description = "Maximum thermal time interval between total appearance of leaves n -1 and n, when the actual number of leaves is lower than LeafNumberAtPhyllocronSwitch";
            PhyllocronIntervalBelowSwitchNumberVarInfo.MaxValue = 500;
            PhyllocronIntervalBelowSwitchNumberVarInfo.MinValue = 0;
            PhyllocronIntervalBelowSwitchNumberVarInfo.DefaultValue = 69;
            PhyllocronIntervalBelowSwitchNumberVarInfo.Units = "degC";
            PhyllocronIntervalBelowSwitchNumberVarInfo.ValueType = VarInfoValueTypes.FLOAT;

            PhyllocronIntervalAboveSwitchNumberVarInfo.Name = "Phyllochron interval above SBE";
            PhyllocronIntervalAboveSwitchNumberVarInfo.Description = "Maximum thermal time interval between tras appearance of leaves n -1 and n, when the actual number is greater or equal than LeafNumberAtPhyllocronSwitch";
            PhyllocronIntervalAboveSwitchNumberVarInfo.MaxValue = 500;
            PhyllocronIntervalAboveSwitchNumberVarInfo.MinValue = 0;
            PhyllocronIntervalAboveSwitchNumberVarInfo.DefaultValue = 169;
            PhyllocronIntervalAboveSwitchNumberVarInfo.Units = "degC";
            PhyllocronIntervalAboveSwitchNumberVarInfo.ValueType = VarInfoValueTypes.FLOAT;

            LeafNumberAtPhyllocronSwitchVarInfo.Name = "Leaf number at Phyllocron SBE";
            LeafNumberAtPhyllocronSwitchVarInfo.Description = "Leaf number at the Phyllochron switching between maximum emission rates (place where the rate with interval belowPhyllochron changes into the rate with interval above Phyllochron).";
            LeafNumberAtPhyllocronSwitchVarInfo.MaxValue = 500;
            LeafNumberAtPhyllocronSwitchVarInfo.MinValue = 0;
            LeafNumberAtPhyllocronSwitchVarInfo.DefaultValue = 18;
            LeafNumberAtPhyllocronSwitchVarInfo.Units = "n";
            LeafNumberAtPhyllocronSwitchVarInfo.ValueType = VarInfoValueTypes.INT;

            // The MaxValue of 100 applies to this descriptor; the manager's own parameter keeps
            // the range set in the constructor.
            MaximumNumberOfLeavesPerTillerVarInfo.Name = "Maximum number of leaves fixed at beginning of simulation";
            MaximumNumberOfLeavesPerTillerVarInfo.Description = "Maximum number of leaves that can be emitted per tiller. Value fixed";
            MaximumNumberOfLeavesPerTillerVarInfo.MaxValue = 100;
            MaximumNumberOfLeavesPerTillerVarInfo.MinValue = 1;
            MaximumNumberOfLeavesPerTillerVarInfo.DefaultValue = 30;
            MaximumNumberOfLeavesPerTillerVarInfo.Units = "n";
            MaximumNumberOfLeavesPerTillerVarInfo.ValueType = VarInfoValueTypes.INT;
        }
        /// <summary>
        /// A static field is initialised once per type, and ParametersInitialization fills it
        /// later; the public getter below returns this same instance every time.
        /// </summary>
        private static VarInfo _PhyllocronIntervalBelowSwitchNumberVarInfo =
            new VarInfo();
        public static VarInfo PhyllocronIntervalBelowSwitchNumberVarInfo
        {
            get { return NumberOfLeavesPerTiller._PhyllocronIntervalBelowSwitchNumberVarInfo; }
        }

        private static VarInfo _PhyllocronIntervalAboveSwitchNumberVarInfo =
            new VarInfo();
        public static VarInfo PhyllocronIntervalAboveSwitchNumberVarInfo
        {
            get { return NumberOfLeavesPerTiller._PhyllocronIntervalAboveSwitchNumberVarInfo; }
        }

        private static VarInfo _LeafNumberAtPhyllocronSwitchVarInfo =
            new VarInfo();
        public static VarInfo LeafNumberAtPhyllocronSwitchVarInfo
        {
            get { return NumberOfLeavesPerTiller._LeafNumberAtPhyllocronSwitchVarInfo; }
        }

        private static VarInfo _MaximumNumberOfLeavesPerTillerVarInfo =
            new VarInfo();
        public static VarInfo MaximumNumberOfLeavesPerTillerVarInfo
        {
            get { return NumberOfLeavesPerTiller._MaximumNumberOfLeavesPerTillerVarInfo; }
        }


        #endregion 

        #region conditions

        /// <summary>
        /// Test post_conditions of the current strategy
        /// </summary>
        /// <param name="rates">Instance of the rate variables</param>
        /// <param name="states">Instance of the state variables</param>
        /// <param name="auxiliary">Instance of the auxiliary variables</param>
        /// <param name="exogenous">Instance of the exogenous variables</param>
        /// <param name="ratesexternal">The requested instance of the Rates class.</param>
        /// <param name="statesexternal">Instance of the StatesExternal class</param>
        /// <param name="states1">Instance of classStates</param>
        /// <param name="callID">external id that uniquely identifies the current call - used in conjunction with tests to dump test data out</param>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            // Any exception from the lookup or checking is wrapped below with the strategy name,
            // and the original is kept as the inner exception.
            try
            {
                // TillerID is used as a 1-based index, so tiller 1 reads element 0. A TillerID of
                // 0 or one past the list size raises an index error, which is wrapped below. The
                // count is copied into the shared descriptor so the range condition can test it.
                StatesVarInfo.TotalNumOfLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].TotalNumOfLeaves;

                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions pre = new Preconditions();

                RangeBasedCondition rbcStatesTotalNumOfLeaves = new RangeBasedCondition(StatesVarInfo.TotalNumOfLeaves);
                // The condition is added only when range checks accept the descriptor's value
                // type; otherwise the output is not checked at all.
                if (rbcStatesTotalNumOfLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalNumOfLeaves.ValueType))
                {
                    conditions.AddCondition(rbcStatesTotalNumOfLeaves);
                }

                // An empty or null message means every condition passed.
                string msg = pre.VerifyPostconditions(conditions, callID);

                // Failures are reported through TestsOut and also returned, so the caller can act
                // on the message.
                if (!string.IsNullOrEmpty(msg)) pre.TestsOut(msg, true, "Post-conditions in strategy: " + this.GetType().Name);

                return msg;
            }
            catch (Exception ex)
            {
                string msg = "Exception in strategy: " + this.GetType().Name + ": during conditions checking.";
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Test pre-conditions of the current strategy
        /// </summary>
        /// <param name="rates">Instance of the rate variables</param>
        /// <param name="states">Instance of the state variables</param>
        /// <param name="auxiliary">Instance of the auxiliary variables</param>
        /// <param name="exogenous">Instance of the exogenous variables</param>
        /// <param name="ratesexternal">The requested instance of the Rates class.</param>
        /// <param name="statesexternal">Instance of the StatesExternal class</param>
        /// <param name="states1">Instance of classStates</param>
        /// <param name="callID">external id that uniquely identifies the current call - used in conjunction with tests to dump test data out</param>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID) 
        {
            try
            {
                // Loads the current tiller's thermal time into the shared input descriptor before
                // it is range-checked; the same 1-based TillerID indexing applies.
                StatesVarInfo.ThermalTimeForLeavesEmission.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].ThermalTimeForLeavesEmission;

                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions pre = new Preconditions();

                RangeBasedCondition rbcStatesThermalTimeForLeafEmission = new RangeBasedCondition(StatesVarInfo.ThermalTimeForLeavesEmission);
                if (rbcStatesThermalTimeForLeafEmission.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ThermalTimeForLeavesEmission.ValueType))
                {
                    conditions.AddCondition(rbcStatesThermalTimeForLeafEmission);
                }

                // Each parameter is checked against the bounds of the VarInfo the manager returns
                // for its name, so values outside the ranges set in the constructor are reported
                // here, before Estimate runs.
                conditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName(PhyllocronIntervalBelowSwitchNumberVarInfo.Name)));
                conditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName(PhyllocronIntervalAboveSwitchNumberVarInfo.Name)));
                conditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName(LeafNumberAtPhyllocronSwitchVarInfo.Name)));
                conditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName(MaximumNumberOfLeavesPerTillerVarInfo.Name)));
                // The returned message is empty when all five conditions pass.
                string msg = pre.VerifyPreconditions(conditions, callID);

                if (!string.IsNullOrEmpty(msg)) pre.TestsOut(msg, true, "Pre-conditions in strategy: " + this.GetType().Name);

                return msg;
            }
            catch (Exception ex)
            {
                string msg = "Exception in strategy: " + this.GetType().Name + ": during conditions checking.";
                throw new Exception(msg, ex);
            }

        }
        #endregion


        /// <summary>
        /// Execute the numerical procedure contained in this instance. It is HIGHLY RECOMMENDED to test pre-conditions and post-conditions of the strategy execution
        /// </summary>
        /// <param name="rates">Instance of the rate variables</param>
        /// <param name="states">Instance of the state variables</param>
        /// <param name="auxiliary">Instance of the auxiliary variables</param>
        /// <param name="states1">Instance of classStates</param>
        /// <param name="exogenous">Instance of the exogenous variables</param>
        /// <param name="ratesexternal">The requested instance of the Rates class.</param>
        /// <param name="statesexternal">Instance of the StatesExternal class</param>
        /// <param name="actevents">Instance of ActEvents class</param>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // Keeps Estimate's exceptions distinguishable by adding the strategy name and the
            // exception type to the message.
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string msg = "Exception in strategy: " + this.GetType().Name + ":" + ex.GetType().FullName + ": " + ex.Message;
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Can be called directly, without the wrapping that Update adds. Only states1 is read or
        /// written; the other arguments are unused.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // The first formula assumes the switch leaf has been passed. The leaves from the
            // thermal time left after the first phase are added to the switch number, and
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even value.
            // With defaults the first phase ends at 69 × 17 = 1173; thermal time 2000 gives (2000
            // − 1173) / 169 + 18 ≈ 22.89, stored as 23. At exactly 1173 the result is 18. A zero
            // interval above the switch gives infinity or NaN, and Convert.ToInt32 then throws
            // OverflowException, even when the thermal time lies in the first phase.
            states1.TotalNumOfLeaves = Convert.ToInt32((states1.ThermalTimeForLeavesEmission - (PhyllocronIntervalBelowSwitchNumber * (LeafNumberAtPhyllocronSwitch - 1))) / PhyllocronIntervalAboveSwitchNumber + LeafNumberAtPhyllocronSwitch);

            //
            // before the switch number
            //
            if (states1.ThermalTimeForLeavesEmission < (PhyllocronIntervalBelowSwitchNumber * (LeafNumberAtPhyllocronSwitch - 1)))
            {
                // we do not need a rounded value because during this phase the emission rate for leaves is constant so it has not to be rounded in the equation
                states1.TotalNumOfLeaves = Convert.ToInt32(Math.Truncate(states1.ThermalTimeForLeavesEmission / PhyllocronIntervalBelowSwitchNumber + 1));
            }

            //
            // Calculated value cannot be negative!
            //
            if (states1.TotalNumOfLeaves < 0)
            {
                // Reached when thermal time is negative. For −200 the first-phase branch gives
                // Truncate(−200 / 69 + 1) = Truncate(−1.90) = −1, which is raised to 0 here.
                states1.TotalNumOfLeaves = 0;
            }

            //
            // Calculated value cannot be greater than a maximum!
            //
            if (states1.TotalNumOfLeaves > MaximumNumberOfLeavesPerTiller)
            {
                // Applied last, so it also caps first-phase counts. With defaults, thermal time
                // 5000 gives (5000 − 1173) / 169 + 18 ≈ 40.6, rounded to 41 and capped to 30.
                // Below 1173 the first-phase branch replaces the first formula: thermal time 500
                // gives Truncate(500 / 69 + 1) = 8, and 0 gives 1.
                states1.TotalNumOfLeaves = MaximumNumberOfLeavesPerTiller;
            }
        }
    }
}
