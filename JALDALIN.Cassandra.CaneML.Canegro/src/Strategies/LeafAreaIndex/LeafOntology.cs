/*
 * Computes one tiller's leaf counts: expanding, dead, non-expanding green and total green leaves,
 * from its total leaves, its non-expanding leaves and its maximum number of green leaves. The
 * constructor describes the inputs and outputs on States and hands them to a
 * ModellingOptionsManager. TestPreConditions and TestPostConditions copy the tiller's current
 * values into the StatesVarInfo entries and range-check them. Update runs Estimate and wraps any
 * failure in a new exception. Estimate works only on states1, while the two test methods read the
 * tiller entry of states chosen by auxiliary.TillerID.
 */
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{
    /// <summary>
    /// Strategy with no parameters and no associated strategies; all its state is the publisher
    /// data and the options manager, both set in the constructor.
    /// </summary>
    public class LeafOntology : IStrategyCane
    {
        /// <summary>
        /// Builds the modelling options first and the publisher data second, so both properties are
        /// set before any other member is used.
        /// </summary>
        public LeafOntology()
        {

            #region Definition of the strategy modelling options
            ModellingOptions modellingOptions = new ModellingOptions();
            // Left empty, so the manager has no parameter defaults to set.
            List<VarInfo> parameters = new List<VarInfo>();
            //A this stage no parameters are defined for this strategy.
            modellingOptions.Parameters = parameters;

            // Each input is tied to a property on States; its PropertyType comes from the paired
            // VarInfo's value type, so the declared type follows that VarInfo.
            List<PropertyDescription> listInput = new List<PropertyDescription>();
            //StatesVarInfo
            PropertyDescription pDInNumOfLeaves = new PropertyDescription();
            pDInNumOfLeaves.DomainClassType = typeof(States);
            pDInNumOfLeaves.PropertyName = "NumOfLeaves";
            pDInNumOfLeaves.PropertyType = StatesVarInfo.TotalNumOfLeaves.ValueType.TypeForCurrentValue;
            pDInNumOfLeaves.PropertyVarInfo = StatesVarInfo.TotalNumOfLeaves;
            listInput.Add(pDInNumOfLeaves);
            PropertyDescription pDInMaxNumOfGreenLeaves = new PropertyDescription();
            pDInMaxNumOfGreenLeaves.DomainClassType = typeof(States);
            pDInMaxNumOfGreenLeaves.PropertyName = "MaxNumOfGreenLeaves";
            pDInMaxNumOfGreenLeaves.PropertyType = StatesVarInfo.MaxNumOfGreenLeaves.ValueType.TypeForCurrentValue;
            pDInMaxNumOfGreenLeaves.PropertyVarInfo = StatesVarInfo.MaxNumOfGreenLeaves;
            listInput.Add(pDInMaxNumOfGreenLeaves);
            PropertyDescription pDInNumOfNoMoreExpandingLeaves = new PropertyDescription();
            pDInNumOfNoMoreExpandingLeaves.DomainClassType = typeof(States);
            pDInNumOfNoMoreExpandingLeaves.PropertyName = "NumOfNoMoreExpandingLeaves";
            pDInNumOfNoMoreExpandingLeaves.PropertyType = StatesVarInfo.NumOfNoMoreExpandingLeaves.ValueType.TypeForCurrentValue;
            pDInNumOfNoMoreExpandingLeaves.PropertyVarInfo = StatesVarInfo.NumOfNoMoreExpandingLeaves;
            listInput.Add(pDInNumOfNoMoreExpandingLeaves);

            modellingOptions.Inputs = listInput;

            // These three outputs are the same values that TestPostConditions range-checks.
            List<PropertyDescription> listOutput = new List<PropertyDescription>();
            //StatesVarInfo
            PropertyDescription pDOutNumOfDeadLeaves = new PropertyDescription();
            pDOutNumOfDeadLeaves.DomainClassType = typeof(States);
            pDOutNumOfDeadLeaves.PropertyName = "NumOfDeadLeaves";
            pDOutNumOfDeadLeaves.PropertyType = StatesVarInfo.NumOfDeadLeaves.ValueType.TypeForCurrentValue;
            pDOutNumOfDeadLeaves.PropertyVarInfo = StatesVarInfo.NumOfDeadLeaves;
            listOutput.Add(pDOutNumOfDeadLeaves);
            PropertyDescription pDOutNumOfNoMoreExpandingGreenLeaves = new PropertyDescription();
            pDOutNumOfNoMoreExpandingGreenLeaves.DomainClassType = typeof(States);
            pDOutNumOfNoMoreExpandingGreenLeaves.PropertyName = "NumOfNoMoreExpandingGreenLeaves";
            pDOutNumOfNoMoreExpandingGreenLeaves.PropertyType = StatesVarInfo.NumOfNoMoreExpandingGreenLeaves.ValueType.TypeForCurrentValue;
            pDOutNumOfNoMoreExpandingGreenLeaves.PropertyVarInfo = StatesVarInfo.NumOfNoMoreExpandingGreenLeaves;
            listOutput.Add(pDOutNumOfNoMoreExpandingGreenLeaves);
            PropertyDescription pDOutTotalNumOfGreenLeaves = new PropertyDescription();
            pDOutTotalNumOfGreenLeaves.DomainClassType = typeof(States);
            pDOutTotalNumOfGreenLeaves.PropertyName = "TotalNumOfGreenLeaves";
            pDOutTotalNumOfGreenLeaves.PropertyType = StatesVarInfo.TotalNumOfGreenLeaves.ValueType.TypeForCurrentValue;
            pDOutTotalNumOfGreenLeaves.PropertyVarInfo = StatesVarInfo.TotalNumOfGreenLeaves;
            listOutput.Add(pDOutTotalNumOfGreenLeaves);

            modellingOptions.Outputs = listOutput;

            // Stays empty; an empty list is assigned rather than leaving the property unset.
            List<string> listAssociatedStrategies = new List<string>();
            //No associated strategies for this strategy

            modellingOptions.AssociatedStrategies = listAssociatedStrategies;


            #region ModellingOptionsManager creation
            // Created only after the parameter, input, output and associated-strategy lists are
            // filled, so the manager gets the complete options.
            modellingOptionsManager_ = new ModellingOptionsManager(modellingOptions);
            #endregion
            #endregion
            #region Definition of the strategy publisher and metadata

            //initialization of the metadata of your strategy
            InitPublisherData();
            #endregion
        }

        public string Description
        {
            get
            {
                return "Leaf ontology as in Rossi and Bianchi 1982, Rossi and Verdi, 2007";
            }
        }
        public string URL
        {
            get
            {
                return "http://docs.example/wiki/Documentation/KernelDocumentation/Strategies/LeafOntology";
            }
        }

        public string Domain
        {
            get
            {
                return "KernelDocumentation.Strategies.LeafAreaIndex";
            }
        }

        public string ModelType
        {
            get
            {
                return "";
            }
        }

        public bool IsContext
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each read returns a new empty list, so changes a caller makes to it are not kept.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> Li = new List<int>();
                return Li;
            }
        }

        #region "PublisherData"

        #region Strategy Constructor Helper Methods


        /// <summary>
        /// Fills the institution, developer and date keys of a new PublisherData; the constructor
        /// calls it once.
        /// </summary>
        private void InitPublisherData()
        {
            publisherData_ = new PublisherData();
            publisherData_[PublisherData.INSTITUTION] = "JALDALIN";
            publisherData_[PublisherData.DEVELOPER] = "DEV";
            publisherData_[PublisherData.DATE] = "2015-10-01";
        }
        #endregion


        private PublisherData publisherData_;
        public PublisherData PublisherData { get { return publisherData_; } }
        //get the modellingOptionsManager associated with the strategy
        private ModellingOptionsManager modellingOptionsManager_;
        public ModellingOptionsManager ModellingOptionsManager { get { return modellingOptionsManager_; } }


        #endregion
        /// <summary>
        /// States is listed twice, matching the two States arguments (states and states1) in the
        /// Update and test signatures.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> aList = new List<Type>
                {
                    typeof(Rates),
                    typeof(States),
                    typeof(Auxiliary),
                    typeof(States),
                    typeof(Exogenous),
                    typeof(RatesExternal),
                    typeof(StatesExternal),
                     typeof(ActEvents),
                };
            return aList;
        }

        /// <summary>
        /// Delegates to the manager; with the empty parameter list built in the constructor there
        /// are no parameters of this strategy to reset.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            modellingOptionsManager_.SetParametersDefaultValue();

        }

        /// <summary>
        /// Returns the postcondition error text, or the verifier's result when all checks pass; a
        /// non-empty result is also passed to TestsOut. The rates, exogenous and external arguments
        /// are not read here.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // TillerID is one-based, so TillerID 3 reads TillerStates[2]; a TillerID of 0 or
                // beyond the list throws and is rewrapped by the catch below.
                StatesVarInfo.NumOfDeadLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].NumOfDeadLeaves;
                StatesVarInfo.NumOfNoMoreExpandingGreenLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].NumOfNoMoreExpandingGreenLeaves;
                StatesVarInfo.TotalNumOfGreenLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].TotalNumOfGreenLeaves;

                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preCond = new Preconditions();
                // A condition is added only when it supports the variable's value type; otherwise
                // that variable is not checked at all.
                RangeBasedCondition NumOfDeadLeaves = new RangeBasedCondition(StatesVarInfo.NumOfDeadLeaves);
                if (NumOfDeadLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.NumOfDeadLeaves.ValueType)) { conditions.AddCondition(NumOfDeadLeaves); }
                else {; } //do nothing, otherwise
                RangeBasedCondition NumOfNoMoreExpandingGreenLeaves = new RangeBasedCondition(StatesVarInfo.NumOfNoMoreExpandingGreenLeaves);
                if (NumOfNoMoreExpandingGreenLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.NumOfNoMoreExpandingGreenLeaves.ValueType)) { conditions.AddCondition(NumOfNoMoreExpandingGreenLeaves); }
                else {; } //do nothing, otherwise
                RangeBasedCondition TotalNumOfGreenLeaves = new RangeBasedCondition(StatesVarInfo.TotalNumOfGreenLeaves);
                if (TotalNumOfGreenLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalNumOfGreenLeaves.ValueType)) { conditions.AddCondition(TotalNumOfGreenLeaves); }
                else {; } //do nothing, otherwise

                // Checks each collected condition against the CurrentValue just copied in, so the
                // copies above must come first.
                string strError = preCond.VerifyPostconditions(conditions, callID);
                if (!String.IsNullOrEmpty(strError))
                {
                    preCond.TestsOut(strError, true, "Postconditions " + this.GetType().Name);
                }

                return strError;


            }
            catch (Exception e)
            {
                 // Any failure, including a bad tiller index, is rethrown with the original
                 // exception kept as the inner exception.
                 string sError = "PostConditions " + this.GetType().Name + ": It was not possible to execute TestPostConditions() method";
                throw new Exception(sError, e);
            }
        }
        /// <summary>
        /// Mirrors TestPostConditions for the three inputs, reading them from the same tiller entry
        /// of states.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {

                // These writes overwrite the shared StatesVarInfo current values, so they must
                // come before the conditions are verified.
                StatesVarInfo.TotalNumOfLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].TotalNumOfLeaves;
                StatesVarInfo.MaxNumOfGreenLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].MaxNumOfGreenLeaves;
                StatesVarInfo.NumOfNoMoreExpandingLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].NumOfNoMoreExpandingLeaves;

                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preCond = new Preconditions();

                RangeBasedCondition TotalNumOfLeaves = new RangeBasedCondition(StatesVarInfo.TotalNumOfLeaves);
                if (TotalNumOfLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalNumOfLeaves.ValueType)) { conditions.AddCondition(TotalNumOfLeaves); }
                else {; } //do nothing, otherwise
                RangeBasedCondition MaxNumOfGreenLeaves = new RangeBasedCondition(StatesVarInfo.MaxNumOfGreenLeaves);
                if (MaxNumOfGreenLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.MaxNumOfGreenLeaves.ValueType)) { conditions.AddCondition(MaxNumOfGreenLeaves); }
                else {; } //do nothing, otherwise
                RangeBasedCondition NumOfNoMoreExpandingLeaves = new RangeBasedCondition(StatesVarInfo.NumOfNoMoreExpandingLeaves);
                if (NumOfNoMoreExpandingLeaves.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.NumOfNoMoreExpandingLeaves.ValueType)) { conditions.AddCondition(NumOfNoMoreExpandingLeaves); }
                else {; } //do nothing, otherwise


                // Uses VerifyPreconditions here, where TestPostConditions uses
                // VerifyPostconditions.
                string strError = preCond.VerifyPreconditions(conditions, callID);
                if (!String.IsNullOrEmpty(strError))
                {
                    preCond.TestsOut(strError, true, "Preconditions " + this.GetType().Name);
                }

                return strError;

            }
            catch (Exception e)
            {
                // The message begins with "PostConditions" even though this is the precondition
                // check; anything that matches on this text will see that prefix.
                string sError = "PostConditions " + this.GetType().Name + ": It was not possible to perform Preconditions";
                throw new Exception(sError, e);
            }
        }

        /// <summary>
        /// Only entry point that runs the calculation; it adds the exception's full type name and
        /// message to the new exception's text.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

            }
            catch (Exception e)
            {
                string sException = "Error in Strategy " + GetType().Name + " method 'Update': " + e.GetType().FullName + " - " + e.Message;
                throw new Exception(sException, e);
            }
        }

        /// <summary>
        /// Reads and writes only states1. Example: 10 total leaves, 7 no longer expanding, maximum
        /// 8 green gives 3 expanding, 2 dead, 5 non-expanding green and 8 total green.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // Leaves not yet marked as no longer expanding are counted as expanding, so the sum of
            // the two in the next test always equals TotalNumOfLeaves.
            states1.NumOfExpandingLeaves = states1.TotalNumOfLeaves - states1.NumOfNoMoreExpandingLeaves;
            // The comparison is strict, so a leaf count exactly equal to the maximum goes to the
            // else branch and gives 0 dead leaves. Example: 6 leaves with a maximum of 8 takes
            // this branch and gives 0 dead.
            if (states1.NumOfNoMoreExpandingLeaves + states1.NumOfExpandingLeaves < states1.MaxNumOfGreenLeaves)
            {
                states1.NumOfDeadLeaves = 0;
            }
            else
            {

                // Every leaf above the green maximum counts as dead, so the green count is capped
                // at MaxNumOfGreenLeaves.
                states1.NumOfDeadLeaves = states1.NumOfNoMoreExpandingLeaves + states1.NumOfExpandingLeaves - states1.MaxNumOfGreenLeaves;
            }

            // Dead leaves are taken only from the non-expanding leaves and never from the
            // expanding ones. There is no clamp: 1 non-expanding, 10 total and maximum 3 give 7
            // dead and -6 here.
            states1.NumOfNoMoreExpandingGreenLeaves = states1.NumOfNoMoreExpandingLeaves - states1.NumOfDeadLeaves;
            // Whenever the dead count is positive, this sum equals MaxNumOfGreenLeaves; otherwise
            // it equals TotalNumOfLeaves.
            states1.TotalNumOfGreenLeaves = states1.NumOfNoMoreExpandingGreenLeaves + states1.NumOfExpandingLeaves;
        }
    }
}
