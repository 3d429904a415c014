/*
 * Computes an exponential weighting factor for root distribution in one soil layer from that
 * layer's thickness and bottom depth, and describes itself to the modelling framework. The
 * constructor builds the modelling options (one parameter, two inputs and one output, all on
 * StatesExternal) and hands them to a ModellingOptionsManager, which then holds the parameter's
 * current value. A caller can check inputs and the parameter with TestPreConditions, run Update
 * (which wraps Estimate), then check the result with TestPostConditions. Both test methods copy
 * state values into the static VarInfos on StatesExternalVarInfo before range checks, so that
 * metadata is shared state.
 */
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System;
using System.Collections.Generic;
using System.Linq;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth
{
    public class WeightFactorForRootDistribution : IStrategyCane
    {
        public WeightFactorForRootDistribution()
        {
        
            // The options object collects the parameter, input and output descriptions; it is only
            // usable once it is passed to the manager below.
            ModellingOptions mo = new ModellingOptions();
            List<VarInfo> parameters = new List<VarInfo>();
            // The parameter accessors look this entry up by Name, so the name string must match
            // "RootLengthDensityExtinctionCoeff" exactly. The range is -10 to 10 with a default of
            // -0.01.
            VarInfo param = new VarInfo();
            param.DefaultValue = -0.01;
            param.Description = @"?";
            param.Id = 0;
            param.MaxValue = 10.000000;
            param.MinValue = -10.000000;
            param.Name = @"RootLengthDensityExtinctionCoeff";
            param.Size = 1;
            param.Units = @"?";
            param.URL = @"";
            param.VarType = VarInfo.Type.Parameter;
            param.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");

            parameters.Add(param);
            mo.Parameters = parameters;

            // Both inputs are read from StatesExternal, and their VarInfos are the ones the
            // precondition checks fill in.
            List<PropertyDescription> input = new List<PropertyDescription>();
            PropertyDescription microclimatePropDescInput =  new PropertyDescription();
            microclimatePropDescInput.DomainClassType = typeof(StatesExternal);
            microclimatePropDescInput.PropertyName = @"LayerThickness";
            microclimatePropDescInput.PropertyType = StatesExternalVarInfo.LayerThickness.ValueType.TypeForCurrentValue;
            microclimatePropDescInput.PropertyVarInfo = StatesExternalVarInfo.LayerThickness;
            input.Add(microclimatePropDescInput);
            PropertyDescription microclimatePropDescInput2 =  new PropertyDescription();
            microclimatePropDescInput2.DomainClassType = typeof(StatesExternal);
            microclimatePropDescInput2.PropertyName = @"LayerBottomDepth";
            microclimatePropDescInput2.PropertyType = StatesExternalVarInfo.LayerBottomDepth.ValueType.TypeForCurrentValue;
            microclimatePropDescInput2.PropertyVarInfo = StatesExternalVarInfo.LayerBottomDepth;

            input.Add(microclimatePropDescInput2);
            mo.Inputs = input;

            // The single output is written back onto the same StatesExternal object that supplies
            // the inputs.
            List<PropertyDescription> output = new List<PropertyDescription>();
            PropertyDescription microclimatePropDescOutput =  new PropertyDescription();
            microclimatePropDescOutput.DomainClassType = typeof(StatesExternal);
            microclimatePropDescOutput.PropertyName = @"WeightFactorForRootDistribution";
            microclimatePropDescOutput.PropertyType = StatesExternalVarInfo.WeightFactorForRootDistribution.ValueType.TypeForCurrentValue;
            microclimatePropDescOutput.PropertyVarInfo = StatesExternalVarInfo.WeightFactorForRootDistribution;
            output.Add(microclimatePropDescOutput);
            mo.Outputs = output;
            // The list stays empty, so no associated strategies are declared.
            List<string> info = new List<string>();


            mo.AssociatedStrategies = info;


            // Everything that reads or writes the parameter goes through this manager, so it has
            // to exist before RootLengthDensityExtinctionCoeff is used.
            _manager = new ModellingOptionsManager(mo);

            // This static VarInfo is shared by all instances, and constructing any instance sets
            // its fields again. It mirrors the metadata of the parameter entry but is a separate
            // object from it.
            RootLengthDensityExtinctionCoeffVarInfo.Name = @"RootLengthDensityExtinctionCoeff";
            RootLengthDensityExtinctionCoeffVarInfo.Description = @"?";
            RootLengthDensityExtinctionCoeffVarInfo.MaxValue = 10.000000;
            RootLengthDensityExtinctionCoeffVarInfo.MinValue = -10.000000;
            RootLengthDensityExtinctionCoeffVarInfo.DefaultValue = -0.01;
            RootLengthDensityExtinctionCoeffVarInfo.Units = @"?";
            RootLengthDensityExtinctionCoeffVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");

            // The publisher entries are exposed unchanged through the PublisherData property.
            _publisherData = new PublisherData();
            _publisherData.Add("Name", "Canegro");
            _publisherData.Add("Author", "Example Modelling Group");
            _publisherData.Add("Version", "1.0");

        }

        #region *** Implementation of IModel ***

        public string Description { get {return @"Weight Factor For Root Distribution.................... Returns a Weighted Factor for root distribution in soil"; }}
        public string URL { get {return @"Strategies/RootGrowth/WeightFactorForRootDistribution.xml"; } }
        public string Domain { get { return @"Roots"; } }
        public string ModelType { get { return @""; } }

        public bool IsContext { get { return false; } }
        #endregion

        #region *** Implementation of IModel ***

        /// <summary>
        /// A new empty list is built on each read, so no time step is declared.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                List<int> ltimestep = new List<int>();
                return ltimestep;
            }
        }
        #endregion


        #region *** Implementation of IAnnotatable interface ***
        PublisherData _publisherData;
        public PublisherData PublisherData
        {
            get { return _publisherData; }
        }
        #endregion

        #region *** Implementation of IConfigurator interface ***

        ModellingOptionsManager _manager;

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return _manager; }
        }

        /// <summary>
        /// States is listed twice, matching the two States arguments that the test, update and
        /// estimate methods take.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            var types = new List<Type>();
            types.Add(typeof (Rates));
            types.Add(typeof (States));
            types.Add(typeof (Auxiliary));
            types.Add(typeof (States));
            types.Add(typeof (Exogenous));
            types.Add(typeof (RatesExternal));
            types.Add(typeof (StatesExternal));
            types.Add(typeof (ActEvents));
            return types;
        }

        #endregion

        #region  *** Required Parameter and input VarInfos and accessors
        /// <summary>
        /// Each get or set looks the parameter up by name in the manager and throws a plain
        /// Exception if it is not found. Values set here are not range-checked until
        /// TestPreConditions runs.
        /// </summary>
        public double RootLengthDensityExtinctionCoeff
        {
            get
            {
                VarInfo pi = _manager.GetParameterByName("RootLengthDensityExtinctionCoeff");

                // CurrentValue is cast to double, so a stored value of any other boxed type would
                // throw here.
                if (pi != null)
                    return (double)pi.CurrentValue;
                else
                    throw new Exception("Fishy staff");
            }

            set
            {
                VarInfo pi = _manager.GetParameterByName("RootLengthDensityExtinctionCoeff");
                if (pi != null)
                    pi.CurrentValue = value;
                else
                    throw new Exception("Fishy staff");
            }
        }
        #endregion

        #region *** Methods to get/set parameters default values of all kinds ***
        /// <summary>
        /// Resets the parameter held by the manager to its default, which is -0.01 as configured in
        /// the constructor.
        /// </summary>
        public void SetParametersDefaultValue() 
        { 
            _manager.SetParametersDefaultValue(); 
        }
        #endregion

        #region  *** Provided VarInfos
        /// <summary>
        /// Static, so this VarInfo is initialised once and shared by every instance.
        /// </summary>
        private static VarInfo _rootLengthDensityExtinctionCoeffVarInfo = new VarInfo();
        public static VarInfo RootLengthDensityExtinctionCoeffVarInfo
        {
            get
            {
                return _rootLengthDensityExtinctionCoeffVarInfo;
            }
        }
        #endregion


        /// <summary>
        /// Only the output is checked; of the arguments, only statesexternal and callID are read.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The range condition reads CurrentValue from the shared VarInfo, so the value
                // just computed must be copied in first.
                StatesExternalVarInfo.WeightFactorForRootDistribution.CurrentValue = statesexternal.WeightFactorForRootDistribution;
                var rc = new ConditionsCollection();
                var pre = new Preconditions();
                RangeBasedCondition postrbc;
                postrbc = new RangeBasedCondition(StatesExternalVarInfo.WeightFactorForRootDistribution);
                // The condition is added only when it supports the VarInfo's value type; otherwise
                // the collection is empty and nothing is checked.
                if (postrbc.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.WeightFactorForRootDistribution.ValueType))
                {
                    rc.AddCondition(postrbc);
                }
                // A non-empty result means a check failed. TestsOut reports it, and the same text
                // is still returned to the caller.
                var postConditionVrificationResult = pre.VerifyPostconditions(rc, callID);
                if (!String.IsNullOrEmpty(postConditionVrificationResult))
                    pre.TestsOut(postConditionVrificationResult, true, "Postconditions are not fulfilled, Strategy " + GetType().Name);



                return postConditionVrificationResult;
            }
            catch (Exception e)
            {
                // Any exception inside the try block, including one raised while reporting, is
                // rewrapped with the strategy name.
                string msg = "Postconditions are not fulfilled, Strategy " + GetType().Name +
                                 ", processing staff can fail!";
                throw new Exception(msg, e);
            }
        }

        /// <summary>
        /// The two layer inputs and the extinction coefficient are checked against their declared
        /// ranges before Estimate runs.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The state values are copied into the shared VarInfos so the range conditions
                // test the current layer rather than stale values.
                StatesExternalVarInfo.LayerThickness.CurrentValue = statesexternal.LayerThickness;
                StatesExternalVarInfo.LayerBottomDepth.CurrentValue = statesexternal.LayerBottomDepth;
                var rc = new ConditionsCollection();
                var pre = new Preconditions();

                RangeBasedCondition prerbc1;
                prerbc1 = new RangeBasedCondition(StatesExternalVarInfo.LayerThickness);
                if (prerbc1.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.LayerThickness.ValueType))
                {
                    rc.AddCondition(prerbc1);
                }
                RangeBasedCondition prerbc;
                prerbc = new RangeBasedCondition(StatesExternalVarInfo.LayerBottomDepth);
                if (prerbc.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.LayerBottomDepth.ValueType))
                {
                    rc.AddCondition(prerbc);
                }
                // Unlike the two input checks, the parameter condition is added without testing
                // whether its value type applies.
                rc.AddCondition(new RangeBasedCondition(_manager.GetParameterByName("RootLengthDensityExtinctionCoeff")));

                // An empty or null result means all conditions passed; anything else is reported
                // through TestsOut and then returned.
                var preConditionVrificationResult = pre.VerifyPreconditions(rc, callID);
                if (!String.IsNullOrEmpty(preConditionVrificationResult))
                pre.TestsOut(preConditionVrificationResult, true, "Preconditions are not fulfilled, Strategy " + GetType().Name);



                return preConditionVrificationResult;

            }
            catch (Exception e)
            {
                string msg = "Preconditions are not fulfilled, Strategy " + GetType().Name + ", processing staff can fail!";
                throw new Exception(msg, e);
            }
        }


        /// <summary>
        /// Update only delegates to Estimate, and rewraps any failure with the exception's type
        /// name and message.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                this.Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string msg = "Estimate Update Exception on " + GetType().Name + " Exception: " + ex.GetType().FullName +
                             ", Message: " + ex.Message;
                throw new Exception(msg, ex);
            }
        }

        #region *** Estimate method its pre Post Conditions ***

        /// <summary>
        /// Reads only statesexternal and the parameter; the other arguments are not used.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // The top depth is the bottom depth minus the thickness. Top plus bottom equals twice
            // the layer's mid depth, so the exponent is the coefficient times twice the mid depth.
            // Example: bottom 30 and thickness 10 give top 20; the sum is 50; with coefficient
            // -0.01 the factor is exp(-0.5), about 0.607. A negative coefficient makes the factor
            // shrink with depth, and a zero coefficient makes it 1 for every layer.
            double layerTopDepth = statesexternal.LayerBottomDepth - statesexternal.LayerThickness;
            // (damas2003) foliage or root weighting factor of a unit depth of soil at depth zr, W-1 m -1,
            statesexternal.WeightFactorForRootDistribution = Math.Exp(RootLengthDensityExtinctionCoeff * (layerTopDepth + statesexternal.LayerBottomDepth));
            
        }

        #endregion


    }
}
