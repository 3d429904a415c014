/*
 * Computes the canopy extinction coefficient for photosynthetically active radiation from the
 * primary tiller's leaf count, packaged as a pluggable model strategy. The constructor registers
 * three parameters, one input from States and one output in Auxiliary with a
 * ModellingOptionsManager. That manager then backs every parameter getter and setter through a
 * lookup by name. Update is the entry point a host calls; it delegates to Estimate, which writes
 * Auxiliary.PARExtinctionCoefficient as a linear rise from the minimum coefficient, capped at the
 * maximum. TestPreConditions and TestPostConditions check the input, parameters and output against
 * their declared ranges through shared static VarInfo descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis
{
    /// <summary>
    /// Per-step data reaches this class only through the domain objects passed to Update, Estimate
    /// and the test methods; the instance itself keeps just the options manager and the publisher
    /// data.
    /// </summary>
    public class PARExtinctionCoefficient : IStrategyCane
    {

        #region Init

        /// <summary>
        /// Filled once by InitPublisherData during construction and returned unchanged by the
        /// PublisherData property.
        /// </summary>
        PublisherData _pubData;
        /// <summary>
        /// Owns the parameter, input and output descriptions. The parameter properties,
        /// SetParametersDefaultValue and TestPreConditions all read from it, so it must be assigned
        /// before any of them run.
        /// </summary>
        ModellingOptionsManager _optionsManager;

        /// <summary>
        /// Builds the strategy's metadata in three groups (parameters, inputs, outputs) and wraps
        /// it in the options manager. It then refreshes the static descriptors and the publisher
        /// data.
        /// </summary>
        public PARExtinctionCoefficient()
        {

            ModellingOptions options = new ModellingOptions();

            // Each parameter Name must match the literal string used by the matching getter,
            // setter and TestPreConditions lookup; renaming one side alone makes those lookups
            // fail and the properties throw.
            List<VarInfo> parameters = new List<VarInfo>();

            //parameters

            VarInfo MaximumCanopyLightExtinctionCoefficientVarInfo = new VarInfo()
            {
                DefaultValue = 0.84,
                Description = "Maximum canopy light extinction coefficient",
                Id = 0,
                MaxValue = 1,
                MinValue = 0,
                Name = "MaximumCanopyLightExtinctionCoefficient",
                Size = 1,
                Units = string.Empty,
                URL = "",
                VarType = VarInfo.Type.PARAMETER,
                ValueType = VarInfoValueTypes.GetInstanceForName("Double")
            };
            parameters.Add(MaximumCanopyLightExtinctionCoefficientVarInfo);

            // Its default of 0.58 is the starting point of the linear rise in Estimate, and its 0
            // to 1 range is checked in TestPreConditions.
            VarInfo MinimumCanopyExtinctionCoefficientVarInfo = new VarInfo()
            {
                DefaultValue = 0.58,
                Description = "Minimum canopy light extinction coefficient",
                Id = 0,
                MaxValue = 1,
                MinValue = 0,
                Name = "MinimumCanopyExtinctionCoefficient",
                Size = 1,
                Units = string.Empty,
                URL = "",
                VarType = VarInfo.Type.PARAMETER,
                ValueType = VarInfoValueTypes.GetInstanceForName("Double")
            };
            parameters.Add(MinimumCanopyExtinctionCoefficientVarInfo);

            // Declared as Int32 to match the int cast in the
            // LeafNumberAtWhichMaximumLightExtinctionOccurs getter. With the defaults, 0.58 +
            // 0.013 × 20 = 0.84, so the linear rise meets the maximum exactly at this leaf number.
            VarInfo LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo = new VarInfo()
            {
                DefaultValue = 20,
                Description = "Leaf number at which maximum light extinction coefficient occurs",
                Id = 0,
                MaxValue = 100,
                MinValue = 0,
                Name = "LeafNumberAtWhichMaximumLightExtinctionOccurs",
                Size = 1,
                Units = string.Empty,
                URL = "",
                VarType = VarInfo.Type.PARAMETER,
                ValueType = VarInfoValueTypes.GetInstanceForName("Int32")
            };
            parameters.Add(LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo);

            options.Parameters = parameters;

            //inputs
            List<PropertyDescription> inputProps = new List<PropertyDescription>();

            // This is the only input: the primary tiller's leaf count on States. It is described
            // by the shared StatesVarInfo descriptor, so TestPreConditions can range-check it
            // through that same descriptor.
            var pDesc = new PropertyDescription();
            pDesc.DomainClassType = typeof(States);
            pDesc.PropertyName = StatesVarInfo.TotalNumberOfLeavesOnPrimaryTiller.VarInfoPropertyName;
            pDesc.PropertyType = StatesVarInfo.TotalNumberOfLeavesOnPrimaryTiller.ValueType.TypeForCurrentValue;
            pDesc.PropertyVarInfo = StatesVarInfo.TotalNumberOfLeavesOnPrimaryTiller;
            inputProps.Add(pDesc);

            options.Inputs = inputProps;

            //outputs
            List<PropertyDescription> outputProps = new List<PropertyDescription>();

            // This is the only output. Estimate writes it into Auxiliary, and TestPostConditions
            // checks its range.
            pDesc = new PropertyDescription();
            pDesc.DomainClassType = typeof(Auxiliary);
            pDesc.PropertyName = AuxiliaryVarInfo.PARExtinctionCoefficient.VarInfoPropertyName;
            pDesc.PropertyType = AuxiliaryVarInfo.PARExtinctionCoefficient.ValueType.TypeForCurrentValue;
            pDesc.PropertyVarInfo = AuxiliaryVarInfo.PARExtinctionCoefficient;
            outputProps.Add(pDesc);

            options.Outputs = outputProps;

            // Left empty, so this strategy declares no other strategy alongside it.
            List<String> associatedStrategies = new List<string>();
            options.AssociatedStrategies = associatedStrategies;

            // Created only after Parameters, Inputs and Outputs are all set, so the manager
            // receives the finished options object.
            _optionsManager = new ModellingOptionsManager(options);

            // InitStatics writes to shared static descriptors, so every new instance resets them
            // to the same names, ranges and defaults.
            InitStatics();

            InitPublisherData();

        }

        #region Paramters static exposure

        //parameters
        private static VarInfo _maximumCanopyLightExtinctionCoefficientVarInfo = new VarInfo();
        /// <summary>
        /// These static descriptors are objects separate from the ones placed in the constructor's
        /// parameter list. InitStatics fills them, and the public static properties below expose
        /// them without an instance.
        /// </summary>
        private static VarInfo _minimumCanopyExtinctionCoefficientVarInfo = new VarInfo();
        private static VarInfo _leafNumberAtWhichMaximumLightExtinctionOccursVarInfo = new VarInfo();
        #endregion


        #endregion


        #region IStrategy Members

        public string Description
        {
            get { return "Calculates the PAR extinction coefficient"; }
        }

        public string URL
        {
            get { return "http://www.dordalia.cec.eu.int/uk/markup/markup.htm"; }
        }

        public string Domain
        {
            get { return "Agriculture, Cane, Biophysical"; }
        }

        public string ModelType
        {
            get { return ""; }
        }

        public bool IsContext
        {
            get { return false; }
        }

        /// <summary>
        /// Builds and returns a new, empty list on every read.
        /// </summary>
        public IList<int> TimeStep
        {
            get 
            {
                IList<int> ts = new List<int>();
                return ts;
            }
        }

        /// <summary>
        /// Stores three fixed key/value entries that the PublisherData property later hands out.
        /// </summary>
        private void InitPublisherData()
        {
            _pubData = new EC.DORDALIA.MARS.MetadataTypes.PublisherData();
            _pubData.Add("PublisherName", "John Doe");
            _pubData.Add("PublisherEmailAddress", "john.doe@mail.example");
            _pubData.Add("PublisherReferences", "None");
        }

        public PublisherData PublisherData
        {
            get { return _pubData; }
        }
        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return _optionsManager; }
        }

        /// <summary>
        /// Gets a container with all the classes of Domain Functionality
        /// supported by this strategy. This list can be used to provide
        /// modelling framework (this case DomainBeans) with future calls
        /// for past statuses containers [ex. Rates, States etc]
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The entries follow the argument order of Update and Estimate (Rates, States,
            // Auxiliary, States, Exogenous, RatesExternal, StatesExternal, ActEvents), so States
            // appears twice, once for each States argument.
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

        #endregion


        #region Parameters

        /// <summary>
        /// Each access looks the parameter up by name in the options manager and throws a plain
        /// Exception when no entry matches. The setter writes CurrentValue, so the next Estimate or
        /// TestPreConditions call sees the new value.
        /// </summary>
        public double MaximumCanopyLightExtinctionCoefficient
        {
            get
            {
                VarInfo par = _optionsManager.GetParameterByName("MaximumCanopyLightExtinctionCoefficient");
                if (par != null)
                    return (double)par.CurrentValue;
                else
                    throw new Exception("Parameter not found in configuration");
            }
            set
            {
                VarInfo par = _optionsManager.GetParameterByName("MaximumCanopyLightExtinctionCoefficient");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("Parameter not found in configuration");
            }
        }

        public double MinimumCanopyExtinctionCoefficient
        {
            get
            {
                VarInfo par = _optionsManager.GetParameterByName("MinimumCanopyExtinctionCoefficient");
                if (par != null)
                    return (double)par.CurrentValue;
                else
                    throw new Exception("Parameter not found in configuration");
            }
            set
            {
                VarInfo par = _optionsManager.GetParameterByName("MinimumCanopyExtinctionCoefficient");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("Parameter not found in configuration");
            }
        }

        /// <summary>
        /// The getter casts CurrentValue to int, in line with the Int32 value type declared for
        /// this parameter in the constructor and in InitStatics.
        /// </summary>
        public int LeafNumberAtWhichMaximumLightExtinctionOccurs
        {
            get
            {
                VarInfo par = _optionsManager.GetParameterByName("LeafNumberAtWhichMaximumLightExtinctionOccurs");
                if (par != null)
                    return (int)par.CurrentValue;
                else
                    throw new Exception("Parameter not found in configuration");
            }
            set
            {
                VarInfo par = _optionsManager.GetParameterByName("LeafNumberAtWhichMaximumLightExtinctionOccurs");
                if (par != null)
                    par.CurrentValue = value;
                else
                    throw new Exception("Parameter not found in configuration");
            }
        }

        /// <summary>
        /// Delegates entirely to the options manager; the static descriptors filled by InitStatics
        /// are not touched by this call.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            _optionsManager.SetParametersDefaultValue();
        }

        #region Parameters static exposure members

        /// <summary>
        /// Repeats the names, descriptions, ranges, defaults and value types given in the
        /// constructor. The two sets must be edited together or the static descriptors will drift
        /// from what the options manager holds.
        /// </summary>
        private static void InitStatics()
        {
            #region MaximumCanopyLightExtinctionCoefficient

            MaximumCanopyLightExtinctionCoefficientVarInfo.Name = "MaximumCanopyLightExtinctionCoefficient";
            MaximumCanopyLightExtinctionCoefficientVarInfo.Description = "Maximum canopy light extinction coefficient";
            MaximumCanopyLightExtinctionCoefficientVarInfo.MaxValue = 1;
            MaximumCanopyLightExtinctionCoefficientVarInfo.MinValue = 0;
            MaximumCanopyLightExtinctionCoefficientVarInfo.DefaultValue = 0.84;
            MaximumCanopyLightExtinctionCoefficientVarInfo.Units = string.Empty;
            MaximumCanopyLightExtinctionCoefficientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            #endregion

            #region MinimumCanopyExtinctionCoefficient

            MinimumCanopyExtinctionCoefficientVarInfo.Name = "MinimumCanopyExtinctionCoefficient";
            MinimumCanopyExtinctionCoefficientVarInfo.Description = "Minimum canopy light extinction coefficient";
            MinimumCanopyExtinctionCoefficientVarInfo.MaxValue = 1;
            MinimumCanopyExtinctionCoefficientVarInfo.MinValue = 0;
            MinimumCanopyExtinctionCoefficientVarInfo.DefaultValue = 0.58;
            MinimumCanopyExtinctionCoefficientVarInfo.Units = string.Empty;
            MinimumCanopyExtinctionCoefficientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            #endregion

            #region LeafNumberAtWhichMaximumLightExtinctionOccurs

            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.Name = "LeafNumberAtWhichMaximumLightExtinctionOccurs";
            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.Description = "Leaf number at which maximum light extinction coefficient occurs";
            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.MaxValue = 100;
            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.MinValue = 0;
            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.DefaultValue = 20;
            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.Units = string.Empty;
            LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Int32");

            #endregion
        }

        public static VarInfo MaximumCanopyLightExtinctionCoefficientVarInfo
        {
            get { return _maximumCanopyLightExtinctionCoefficientVarInfo; }
        }

        public static VarInfo MinimumCanopyExtinctionCoefficientVarInfo
        {
            get { return _minimumCanopyExtinctionCoefficientVarInfo; }
        }

        public static VarInfo LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo
        {
            get { return _leafNumberAtWhichMaximumLightExtinctionOccursVarInfo; }
        }

        #endregion
        #endregion

        #region Tests

        /// <summary>
        /// Copies the computed output into the shared AuxiliaryVarInfo descriptor first, because
        /// the range condition is built from that descriptor rather than from the auxiliary object.
        /// The condition is added only when it supports the output's value type. A non-empty result
        /// goes to TestsOut, and the string is returned either way. Any exception is rethrown
        /// wrapped, with this class's name in the message.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, String callID)
        {
            try
            {
                //COPY PROPVALUES INTO VARINFO
                AuxiliaryVarInfo.PARExtinctionCoefficient.CurrentValue = auxiliary.PARExtinctionCoefficient;

                ConditionsCollection itemsToTest = new ConditionsCollection();
                Preconditions preConds = new Preconditions();

                //OUTPUT proeprties Range
                var VarInfoRangeCond = new RangeBasedCondition(AuxiliaryVarInfo.PARExtinctionCoefficient);
                //Guard
                if (VarInfoRangeCond.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.PARExtinctionCoefficient.ValueType))
                    itemsToTest.AddCondition(VarInfoRangeCond);

                var res = preConds.VerifyPostconditions(itemsToTest, callID);
                if (!string.IsNullOrEmpty(res))
                {
                    preConds.TestsOut(res, true, "Resource: TestPostConditions in " + this.GetType().Name);
                }

                return res;

            }
            catch (Exception ex)
            {
                string msg = "Resource: TestPostConditions in " + this.GetType().Name + " couldn't be completed. Error in testing.";
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Follows the same pattern as TestPostConditions, but for the leaf count taken from states
        /// (not states1) and for all three parameters. The parameter range conditions are added
        /// without the value-type guard used for the input.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, String callID)
        {
            try
            {
                //COPY PROPVALUES INTO VARINFO
                StatesVarInfo.TotalNumberOfLeavesOnPrimaryTiller.CurrentValue = states.TotalNumberOfLeavesOnPrimaryTiller;

                ConditionsCollection itemsToTest = new ConditionsCollection();
                Preconditions preConds = new Preconditions();

                //INPUT PROPERTIES Range
                var VarInfoRangeCondState = new RangeBasedCondition(StatesVarInfo.TotalNumberOfLeavesOnPrimaryTiller);
                //Guard
                if (VarInfoRangeCondState.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalNumberOfLeavesOnPrimaryTiller.ValueType))
                    itemsToTest.AddCondition(VarInfoRangeCondState);

                //PARAMETERS RANGE
                itemsToTest.AddCondition(new RangeBasedCondition(_optionsManager.GetParameterByName("MaximumCanopyLightExtinctionCoefficient")));

                itemsToTest.AddCondition(new RangeBasedCondition(_optionsManager.GetParameterByName("MinimumCanopyExtinctionCoefficient")));

                itemsToTest.AddCondition(new RangeBasedCondition(_optionsManager.GetParameterByName("LeafNumberAtWhichMaximumLightExtinctionOccurs")));

                // The result string is returned whether or not it is empty; only a non-empty
                // result is also reported through TestsOut.
                var res = preConds.VerifyPreconditions(itemsToTest, callID);
                if (!string.IsNullOrEmpty(res))
                {
                    preConds.TestsOut(res, true, "Resource: TestPreConditions in " + this.GetType().Name);
                }

                return res;

            }
            catch (Exception ex)
            {
                string msg = "Resource: TestPreConditions in " + this.GetType().Name + " couldn't be completed. Error in testing.";
                throw new Exception(msg, ex);
            }
        }

        #endregion


        #region Update [Canegro Layer 2]

        /// <summary>
        /// This is the step the host calls. Any failure inside Estimate is rethrown with a message
        /// naming the original exception type and text, and the original is kept as the inner
        /// exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string msg = "Resource: Update in " + this.GetType().Name +
                                        " couldn't be completed. Call to Estimate failed. From " +
                                        ex.GetType().FullName + ": " + ex.Message;
                throw new Exception(msg, ex);
            }
        }

        #region Variable estimator [Layer 3]

        /// <summary>
        /// Worked example with the defaults (minimum 0.58, maximum 0.84, threshold 20 leaves). With
        /// 10 leaves in both states objects, the first branch gives 0.013 × 10 + 0.58 = 0.71, and
        /// no later step changes it. With 25 leaves the first branch is skipped and the second sets
        /// 0.84.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // The linear branch tests for a non-negative count on states but compares states1 with
            // the threshold, and it computes from states. If states is negative while states1 is
            // at or below the threshold, neither branch writes, and the coefficient keeps whatever
            // value auxiliary already held before the clamps.
            if (states.TotalNumberOfLeavesOnPrimaryTiller >= 0 && states1.TotalNumberOfLeavesOnPrimaryTiller <= LeafNumberAtWhichMaximumLightExtinctionOccurs)
            {
                // 0.013 is the rise per leaf. With a non-default minimum the line can pass the
                // maximum before the threshold: a minimum of 0.7 at 20 leaves gives 0.96, which
                // the clamp below cuts to the maximum.
                auxiliary.PARExtinctionCoefficient = 0.013 * states.TotalNumberOfLeavesOnPrimaryTiller + MinimumCanopyExtinctionCoefficient;
            }
            // At exactly the threshold both branches run and this one is applied last. The result
            // is therefore the maximum, whatever the linear branch produced.
            if (states1.TotalNumberOfLeavesOnPrimaryTiller >= LeafNumberAtWhichMaximumLightExtinctionOccurs)
            {
                auxiliary.PARExtinctionCoefficient = MaximumCanopyLightExtinctionCoefficient;
            }
            // Caps at the maximum either the linear result or a value left over from before this
            // call.
            if (auxiliary.PARExtinctionCoefficient > MaximumCanopyLightExtinctionCoefficient)
            {
                auxiliary.PARExtinctionCoefficient = MaximumCanopyLightExtinctionCoefficient;
            }
            // The lower bound here is zero, not the MinimumCanopyExtinctionCoefficient parameter.
            if (auxiliary.PARExtinctionCoefficient < 0)
            {
                auxiliary.PARExtinctionCoefficient = 0;
            }

        }

        #endregion
        #endregion
    }
}
