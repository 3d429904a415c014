/*
 * Computes stalk fresh mass from stalk dry mass and exposes it as a pluggable model strategy with
 * metadata, declared inputs and outputs, and range checks. The constructor records the declared
 * variables in a ModellingOptionsManager and fills the publisher data. A caller can run
 * TestPreConditions, then Update, then TestPostConditions. Update delegates to Estimate, which
 * reads and writes the states1 instance. Both condition tests first copy state values into the
 * static StatesVarInfo descriptors, which are shared by every instance. They then check those
 * values against the descriptors' ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EC.DORDALIA.MARS.ModelLayer.Core;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning
{
    /// <summary>
    /// Exposes no parameters and returns an empty TimeStep list, so only the declared inputs and
    /// the single output describe its data needs.
    /// </summary>
    public class StalkFreshMass : IStrategyCane
    {
        #region Metadata info and methods

        /// <summary>
        /// Assigned only by DefineMetadata during construction, so PublisherData returns it filled
        /// once the constructor has finished.
        /// </summary>
        PublisherData _PublisherData;

        public string Description
        {
            get {  return "A.de Wit, C. Baruth, D. Kassam, S. Knijn, A. Nachtergaele, M. Rasmussen, A. Rizzoli,. Crop growth monitoring syitem.  European Commission. Report EUR 19454 EN 2000"; }  
        }

        public string URL  
        {
            get { return "http://www.agrosystems.example"; }  
        }

        public string Domain  
        {
            get { return "Sugarcane biomass partitioning. Allocation of growth to stock dry mass"; }  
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
        /// Builds a new empty list on every call, so callers may change the result without touching
        /// the strategy.
        /// </summary>
        public IList<int> TimeStep
        {
            get { IList<int> tmp = new List<int>();
            return tmp; }  
        }

        #endregion // Metadata info and methods

        #region Modelling options info and methods

        ModellingOptionsManager _ModellingOptionsManager;
        /// <summary>
        /// Declares two input variables, StalkDryMass and StalkSucroseMass, and one output,
        /// StalkFreshMass, each typed from its StatesVarInfo descriptor. No strategies are
        /// associated.
        /// </summary>
        public StalkFreshMass()
        {
            ModellingOptions modellingOptions = new  ModellingOptions();
            List<VarInfo> parameters = new  List<VarInfo>();
            modellingOptions.Parameters = parameters;
            List<PropertyDescription> inputs = new  List<PropertyDescription>();
            PropertyDescription cc0 = new PropertyDescription( );
            cc0.DomainClassType = typeof(States);
            cc0.PropertyName = "StalkDryMass";
            cc0.PropertyType = StatesVarInfo.StalkDryMass.ValueType.TypeForCurrentValue;
            cc0.PropertyVarInfo = StatesVarInfo.StalkDryMass;
            inputs.Add(cc0);
            PropertyDescription cc1 = new PropertyDescription( );
            cc1.DomainClassType = typeof(States);

            cc1.PropertyName = "StalkSucroseMass";
            cc1.PropertyType = StatesVarInfo.StalkSucroseMass.ValueType.TypeForCurrentValue;
            cc1.PropertyVarInfo = StatesVarInfo.StalkSucroseMass;
            inputs.Add(cc1);
            modellingOptions.Inputs = inputs;
            List<PropertyDescription> outputs = new  List<PropertyDescription>();
            PropertyDescription c19 = new PropertyDescription( );
            c19.DomainClassType = typeof(States);
            c19.PropertyName = "StalkFreshMass";
            c19.PropertyType = StatesVarInfo.StalkFreshMass.ValueType.TypeForCurrentValue;
            c19.PropertyVarInfo = StatesVarInfo.StalkFreshMass;
            outputs.Add(c19);
            modellingOptions.Outputs = outputs;
            List<string> associatedStrategies = new List<string>( );

            modellingOptions.AssociatedStrategies = associatedStrategies;
            // The manager is created before the helper calls so that it is ready once construction
            // ends.
            _ModellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            DefineAssociateStrategies();
            DefineMetadata();
        }

        public ModellingOptionsManager ModellingOptionsManager { get { return _ModellingOptionsManager; } }

        #endregion // Modelling options info and methods

        #region IModel members
        /// <summary>
        /// The order mirrors Update's parameters: States appears twice because both states and
        /// states1 are of that type.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            var list = new List<Type> ( );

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

        public void SetParametersDefaultValue()
        {
            
         _ModellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Returns the verification message, so an empty or null result means the new fresh mass
        /// passed its range check. Any exception is rethrown, wrapped with this strategy's type
        /// name.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID ) 
        { 
            try
            {
                // The range condition reads the value from the shared StatesVarInfo descriptor, so
                // the new state must be copied there before the condition is verified.
                StatesVarInfo.StalkFreshMass.CurrentValue = states1.StalkFreshMass; 


                 ConditionsCollection _conditionsCollection = new ConditionsCollection();

                 Preconditions _preconditions = new Preconditions();
                 RangeBasedCondition cond0 = new RangeBasedCondition(StatesVarInfo.StalkFreshMass);

                 // A range condition is registered only if it supports the variable's value type;
                 // if it does not, the collection stays empty and nothing is checked.
                 if (cond0.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkFreshMass.ValueType))
                 {
                    _conditionsCollection.AddCondition(cond0);
                 }

                string _exceptionMessage = _preconditions.VerifyPostconditions(_conditionsCollection, callID);

                if (!string.IsNullOrEmpty(_exceptionMessage))
                {
                    // Reports the failure through the shared Preconditions helper before the
                    // message is returned to the caller.
                    _preconditions.TestsOut(_exceptionMessage,true, ": " + GetType().Name);
                }
                return _exceptionMessage;
            }
            catch (Exception _e)
            {
                string msg = "Postconditions error from strategy: " + GetType().Name + ". Error message: ";
                throw new Exception(msg, _e);
            }
        } 


        /// <summary>
        /// Checks the inputs taken from states, not states1, against their descriptor ranges, and
        /// returns the verification message.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID ) 
        { 
            try
            {
                // Writes into static descriptors, so the checks below see these values rather than
                // any left over from an earlier call or another instance.
                StatesVarInfo.StalkDryMass.CurrentValue = states.StalkDryMass; 
 
                StatesVarInfo.StalkSucroseMass.CurrentValue = states.StalkSucroseMass; 

                 ConditionsCollection _conditionsCollection = new ConditionsCollection();

                 Preconditions _preconditions = new Preconditions();
                 RangeBasedCondition cond0 = new RangeBasedCondition(StatesVarInfo.StalkDryMass);

                 if (cond0.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkDryMass.ValueType))
                 {
                    _conditionsCollection.AddCondition(cond0);
                 }
                 RangeBasedCondition cond1 = new RangeBasedCondition(StatesVarInfo.StalkSucroseMass);

                 if (cond1.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkSucroseMass.ValueType))
                 {
                    _conditionsCollection.AddCondition(cond1);
                 }

                 // This message is empty or null when both inputs are within range.
                 string _exceptionMessage = _preconditions.VerifyPreconditions(_conditionsCollection, callID);

                if (!string.IsNullOrEmpty(_exceptionMessage))
                {
                    _preconditions.TestsOut(_exceptionMessage,true, ": " + GetType().Name);
                }
                return _exceptionMessage;
            }
            catch (Exception _e)
            {
                string msg = "Preconditions error from strategy: " + GetType().Name + ". Error message: ";
                throw new Exception(msg, _e);
            }
        } 

        /// <summary>
        /// Entry point for one calculation step; it only forwards to Estimate and adds context to
        /// any error.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents ) 
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents );
            }
            catch (Exception _e)
            {
                // The message includes the inner exception's type and text, and the original
                // exception stays attached as the inner exception.
                string msg = "Estimation error from strategy: " + GetType().Name + ". Internal exception is " + _e.GetType().FullName + " with message " + _e.Message;
                throw new Exception(msg, _e);
            }

        }
        #endregion

        #region IStrategy members

        /// <summary>
        /// Reads and overwrites states1 in place; the states parameter and the other parameters are
        /// not used here.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents )  
        {
            var dMKminus1 = 3.607 * states1.StalkDryMass; //dMKminus1 = CDmw Smw
            //cane sugar to dry matter ratio = stcm/Stcm    
            var RSrr = states1.StalkDryMass/(dMKminus1 + states1.StalkDryMass) ;     
            // For a nonzero dry mass the ratio is always 1/4.607, so fresh mass equals 4.607 times
            // dry mass. For example, dry 10 gives 36.07, a ratio of 10/46.07 ≈ 0.2171 and fresh
            // 46.07. A dry mass of 0 makes the ratio 0/0, which is NaN; NaN > 0 is false, so the
            // result is 0. A negative dry mass still gives a positive ratio, so the result is
            // negative.
            states1.StalkFreshMass = RSrr > 0 ? states1.StalkDryMass / RSrr : 0;          
        }
        #endregion

        /// <summary>
        /// Tags the strategy with three AGROVOC subject entries, keyed by concept URI with a
        /// bracketed label.
        /// </summary>
        void DefineMetadata()
        {
		    _PublisherData =new  PublisherData();		_PublisherData.Add("http://aims.fao.org/aos/agrovoc/c_575", "[Agriculture]");		_PublisherData.Add("http://aims.fao.org/aos/agrovoc/c_15911", "[Modelling]");		_PublisherData.Add("http://aims.fao.org/aos/agrovoc/c_27768", "[Mathematical Models]");
        }

        static void DefineAssociateStrategies()
        {
        }
		/// <summary>
		/// Has a value only after the constructor has run DefineMetadata.
		/// </summary>
		public PublisherData PublisherData
        {
            get { return _PublisherData; }  
        }
    }
}
