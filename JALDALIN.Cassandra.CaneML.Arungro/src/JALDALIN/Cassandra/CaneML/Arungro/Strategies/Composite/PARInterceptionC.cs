/*
 * Combines two photosynthesis strategies, one for the PAR extinction coefficient and one for
 * intercepted PAR, into a single composite strategy, and adds one rule of its own. The constructor
 * describes the children's parameters, one States input and one Auxiliary output in a
 * ModellingOptions object and hands it to a ModellingOptionsManager. The forwarding properties let
 * callers read and set child parameters through the composite. Update calls Estimate, which runs
 * both children in a fixed order and then sets or clears
 * Auxiliary.CriticalNumOfCohortsForLightInterception from the lodging-corrected interception
 * value. The condition tests check the composite's own variable and also call the matching tests
 * on both children.
 */
using System;
using System.Collections.Generic;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System.Linq;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite {
    public class PARInterceptionC : IStrategyCane {
        private  PublisherData strategyPublisherData;
        private  ModellingOptionsManager modellingOptionsManager;
        /// <summary>
        /// Field initializers create both children before the constructor body runs, so the
        /// CompositeStrategyVarInfo objects get real instances; the forwarding properties,
        /// SetParametersDefaultValue and Estimate all use these same two objects for the life of
        /// the composite.
        /// </summary>
        private  PARExtinctionCoefficient _PARExtinctionCoefficient = new PARExtinctionCoefficient();
        private  InterceptedPAR _InterceptedPAR = new InterceptedPAR();

	    #region Constructor
		 
	    public PARInterceptionC() {             
             {
                #region Modelling Options Init
			    ModellingOptions modellingOptions = new ModellingOptions();
			    List<VarInfo> parameters = new List<VarInfo>();

    				// Each parameter is a CompositeStrategyVarInfo bound to a child instance and a
    				// property name, so parameter values are held on the children and not on this
    				// class.
    				VarInfo p_PARExtinctionCoefficient_MaximumCanopyLightExtinctionCoefficient = 
                    new CompositeStrategyVarInfo(_PARExtinctionCoefficient, "MaximumCanopyLightExtinctionCoefficient");
			    parameters.Add(p_PARExtinctionCoefficient_MaximumCanopyLightExtinctionCoefficient);
    				VarInfo p_PARExtinctionCoefficient_MinimumCanopyExtinctionCoefficient = 
                    new CompositeStrategyVarInfo(_PARExtinctionCoefficient, "MinimumCanopyExtinctionCoefficient");
			    parameters.Add(p_PARExtinctionCoefficient_MinimumCanopyExtinctionCoefficient);
    				VarInfo p_PARExtinctionCoefficient_LeafNumberAtWhichMaximumLightExtinctionOccurs = 
                    new CompositeStrategyVarInfo(_PARExtinctionCoefficient, "LeafNumberAtWhichMaximumLightExtinctionOccurs");
			    parameters.Add(p_PARExtinctionCoefficient_LeafNumberAtWhichMaximumLightExtinctionOccurs);
    				VarInfo p_InterceptedPAR_InterceptionReductionAtFullLodging = 
                    new CompositeStrategyVarInfo(_InterceptedPAR, "InterceptionReductionAtFullLodging");
			    parameters.Add(p_InterceptedPAR_InterceptionReductionAtFullLodging);
			    
			    modellingOptions.Parameters = parameters;			    
			    #endregion                
                
                // The one declared input is the cohort total that Estimate copies into the
                // critical count; it is read from the States class.
                List<PropertyDescription> inputs = new List<PropertyDescription>();
			    PropertyDescription i_States_TotalNumberOfCohorts = new PropertyDescription();
			    i_States_TotalNumberOfCohorts.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
				i_States_TotalNumberOfCohorts.PropertyName = "TotalNumberOfCohorts";
				i_States_TotalNumberOfCohorts.PropertyType = StatesVarInfo.TotalNumberOfCohorts.ValueType.TypeForCurrentValue;
				i_States_TotalNumberOfCohorts.PropertyVarInfo = StatesVarInfo.TotalNumberOfCohorts;
				inputs.Add(i_States_TotalNumberOfCohorts);
			    modellingOptions.Inputs = inputs;				
			    
			    #region DepCreate: Create variables output for generating output metods and properties
                // The one declared output is the critical cohort count in Auxiliary, the only
                // value Estimate itself writes.
                List<PropertyDescription> outputs = new List<PropertyDescription>();
			    PropertyDescription o_Auxiliary_CriticalNumOfCohortsForLightInterception = new PropertyDescription();
			    o_Auxiliary_CriticalNumOfCohortsForLightInterception.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary);
				o_Auxiliary_CriticalNumOfCohortsForLightInterception.PropertyName = "CriticalNumOfCohortsForLightInterception";
				o_Auxiliary_CriticalNumOfCohortsForLightInterception.PropertyType = AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception.ValueType.TypeForCurrentValue;
				o_Auxiliary_CriticalNumOfCohortsForLightInterception.PropertyVarInfo = AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception;
				outputs.Add(o_Auxiliary_CriticalNumOfCohortsForLightInterception);
			    modellingOptions.Outputs = outputs;			    
			    #endregion
			    
			    #region Composite Variable Definition
			    // The children are recorded by full type name as the strategies this composite is
			    // made of.
			    List<string> associatedStrategies = new List<string>();
			    associatedStrategies.Add(typeof (PARExtinctionCoefficient).FullName);
			    associatedStrategies.Add(typeof (InterceptedPAR).FullName);
			    modellingOptions.AssociatedStrategies = associatedStrategies;
			    #endregion
			    
			    // The manager is created only after parameters, inputs, outputs and associated
			    // strategies have all been assigned to the options object.
			    modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
                
                // init_abstractClass has an empty body; Init then fills the publisher data, so
                // PublisherData returns null until the constructor has finished.
                init_abstractClass();

                Init();
             }
		    }
		    #endregion
		    
        #region Properties
        public string Description
        {
            get { return "Light interception is computed here at the beginning of the crop cycle when canopy is very sparse at it is poorly estimated because of the errors given by lodging system. Furthermore, in this first developmental phases (up to ~350-400 PFD Above Ground) the Incident PAR which will be intercepted comes only from above and it is clear that no lodging system is able to improve the correction of light interception. On the other hand when the canopy reaches its full development and the incident PAR is both from above and from beside lodging affects light interception modifing the light extinction coefficient. Thus we introduce a delay in light correction setting it only when the crop has 250 cem above ground. For this reason we store in a variable the total number of cem at the moment in which lodging system began its functioning: if the LightInterceptionCorrectedForLodging is lower than 0.6 this value is set, if LightInterceptionCorrectedForLodging is over 0.6 the variable is reset to 0 (meaning that lodging system does not work)."; }
        }
          public string URL
        {
            get { return @""; }
        }
        
        public string Domain
        {
            get { return @""; }
        }

        public string ModelType
        {
            get { return @""; }
        }

        public bool IsContext
        {
            get { return false; }
        }

        public IList<int> TimeStep
        {
            // A new empty list is built on every get, so callers receive no time-step entries, and
            // changes they make to the returned list are not kept.
            get
            {
                IList<int> ts = new List<int>();
                return ts;
            }
        }
        #endregion

       #region PublisherData
       /// <summary>
       /// Publisher data holds three fixed key/value pairs; it is rebuilt only when Init runs,
       /// which happens once, from the constructor.
       /// </summary>
       private void Init() {
           strategyPublisherData = new PublisherData();
           
           strategyPublisherData.Add("PublisherID","cassandra");
           strategyPublisherData.Add("CompositeStrategyID","CC 1");
           strategyPublisherData.Add("CompositeStrategyVersion","1.0");
       }

       public PublisherData PublisherData
       {            
           get { return strategyPublisherData; }
       }

       public ModellingOptionsManager ModellingOptionsManager
       {
           get { return modellingOptionsManager; }
       }
		#endregion

        #region DependencyMethods
        
		/// <summary>
		/// The types are listed in the same order as the parameters of Update and Estimate, which
		/// is why States appears twice: once for states and once for states1.
		/// </summary>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{			    
		    List<Type> strategyDomainClassesTypes = new List<Type>();
		                			    
		    strategyDomainClassesTypes.Add(typeof(Rates));    
		    strategyDomainClassesTypes.Add(typeof(States));    
		    strategyDomainClassesTypes.Add(typeof(Auxiliary));    
		    strategyDomainClassesTypes.Add(typeof(States));    
		    strategyDomainClassesTypes.Add(typeof(Exogenous));    
		    strategyDomainClassesTypes.Add(typeof(RatesExternal));    
		    strategyDomainClassesTypes.Add(typeof(StatesExternal));    
		    strategyDomainClassesTypes.Add(typeof(ActEvents));    
		    
		    return strategyDomainClassesTypes;
		}           		

		#region Associated Strategies Accessors
/// <summary>
/// Every accessor forwards straight to the child object, so setting a value here changes the
/// child's own parameter with no copy kept on the composite.
/// </summary>
public double MaximumCanopyLightExtinctionCoefficient
{
get {return _PARExtinctionCoefficient.MaximumCanopyLightExtinctionCoefficient;}
set {_PARExtinctionCoefficient.MaximumCanopyLightExtinctionCoefficient=value;}
}

public double MinimumCanopyExtinctionCoefficient
{
get {return _PARExtinctionCoefficient.MinimumCanopyExtinctionCoefficient;}
set {_PARExtinctionCoefficient.MinimumCanopyExtinctionCoefficient=value;}
}

public int LeafNumberAtWhichMaximumLightExtinctionOccurs
{
get {return _PARExtinctionCoefficient.LeafNumberAtWhichMaximumLightExtinctionOccurs;}
set {_PARExtinctionCoefficient.LeafNumberAtWhichMaximumLightExtinctionOccurs=value;}
}

public double InterceptionReductionAtFullLodging
{
get {return _InterceptedPAR.InterceptionReductionAtFullLodging;}
set {_InterceptedPAR.InterceptionReductionAtFullLodging=value;}
}

		#endregion Associated Strategies Accessors
		
		/// <summary>
		/// The manager's defaults are applied first, then each child resets its own parameters, so
		/// the child values are the last ones written.
		/// </summary>
		public void SetParametersDefaultValue() {
            modellingOptionsManager.SetParametersDefaultValue();
            
				_PARExtinctionCoefficient.SetParametersDefaultValue();
				_InterceptedPAR.SetParametersDefaultValue();          
		}

		#region Simple Strategies Init

void init_abstractClass() {
            
}

		#endregion Simple Strategies Init
		
		#region Simple Strategies Variables

/// <summary>
/// These static VarInfo properties return the children's static descriptors unchanged, so metadata
/// for a parameter is the same whether it is looked up here or on the child.
/// </summary>
public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumCanopyLightExtinctionCoefficientVarInfo
{
get { return PARExtinctionCoefficient.MaximumCanopyLightExtinctionCoefficientVarInfo;}
}

public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MinimumCanopyExtinctionCoefficientVarInfo
{
get { return PARExtinctionCoefficient.MinimumCanopyExtinctionCoefficientVarInfo;}
}

public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo
{
get { return PARExtinctionCoefficient.LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo;}
}

public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo InterceptionReductionAtFullLodgingVarInfo
{
get { return InterceptedPAR.InterceptionReductionAtFullLodgingVarInfo;}
}

		#endregion Simple Strategies Variables

#region Conditions Methods

public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
{
    try
    {
        {
    // The auxiliary value is copied into the shared static VarInfo so the RangeBasedCondition
    // built on that VarInfo checks the current value; the condition is added only when its
    // applicable value types include the variable's type, otherwise nothing is checked.
    AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception.CurrentValue = auxiliary.CriticalNumOfCohortsForLightInterception;
        
        #region Postconditions set inizialization
        ConditionsCollection postconditions = new ConditionsCollection();
        Preconditions testPostconditions = new Preconditions();
        
        #region Explicit Postconditions
        RangeBasedCondition condition_CriticalNumOfCohortsForLightInterception_Positive = new RangeBasedCondition(AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception);
        if (condition_CriticalNumOfCohortsForLightInterception_Positive.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception.ValueType))
        {
            postconditions.AddCondition(condition_CriticalNumOfCohortsForLightInterception_Positive);
        }
        #endregion
        #endregion // Postconditions set inizialization
        
    string completeMessage = "";          
    
    // Both children are tested with the fixed call id "_PARInterception_"; any failure text they
    // return is passed to TestsOut, but it is not part of the string this method returns.
    completeMessage += _PARExtinctionCoefficient.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "_PARInterception_");
    completeMessage += _InterceptedPAR.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "_PARInterception_");
    if(completeMessage != "") {
        testPostconditions.TestsOut(completeMessage, true, "Postconditions failed.");  
    }
    
    // The returned message covers only the composite's own output condition; an empty or null
    // string means that condition passed.
    string message = testPostconditions.VerifyPostconditions(postconditions, callID);
        if (!string.IsNullOrEmpty(message))
        {
            testPostconditions.TestsOut(message, true, "Error retuning during postconditions testing for "+this.GetType().Name);                 
        }
        return message;
        }
    }
    catch (Exception ex)
    {
        // Any exception from the steps above, including those raised by the children, is wrapped
        // with this type's name and rethrown with the original as inner exception.
        string exMessage= "Error during postconditions testing for "+ this.GetType().Name +" for updt method due to : \r\n";
        throw new System.Exception(exMessage, ex);
    }
}

public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
{
    try
    {
        {
    // The cohort total from states, not states1, is copied into the shared VarInfo before the
    // range condition is built, so the check applies to that value.
    StatesVarInfo.TotalNumberOfCohorts.CurrentValue = states.TotalNumberOfCohorts;
        
        #region Preconditions set inizialization
        ConditionsCollection preconditions = new ConditionsCollection();
        Preconditions testPreconditions = new Preconditions();
        #region Explicit Preconditions
        RangeBasedCondition condition_TotalNumberOfCohorts_Positive = new RangeBasedCondition(StatesVarInfo.TotalNumberOfCohorts);
        if (condition_TotalNumberOfCohorts_Positive.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalNumberOfCohorts.ValueType))
        {
            preconditions.AddCondition(condition_TotalNumberOfCohorts_Positive);
        }

        #endregion
        #endregion // Preconditions set inizialization
               
    string completeMessage = "";          
    
    // Child preconditions are reported through TestsOut and left out of the returned string, the
    // same as in TestPostConditions.
    completeMessage += _PARExtinctionCoefficient.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "_PARInterception_");
    completeMessage += _InterceptedPAR.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "_PARInterception_");
    if(completeMessage != "") {
        testPreconditions.TestsOut(completeMessage, true, "Preconditions failed.");  
    }
    
    // Only the composite's own TotalNumberOfCohorts condition decides the returned message.
    string message = testPreconditions.VerifyPreconditions(preconditions, callID);
        if (!string.IsNullOrEmpty(message))
        {
            testPreconditions.TestsOut(message, true, "Error retuning during precondition testing for "+this.GetType().Name);                 
        }
        return message;
        }
    }
    catch (Exception ex)
    {
        string exMessage= "Error during preconditions testing for "+ this.GetType().Name + " method due to : \r\n";
        throw new System.Exception(exMessage, ex);
    }
}

#endregion // Conditions Methods

public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
{
try
{
Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
}
catch (Exception e)
{
// The new message holds this type's name plus the inner exception's type and text, and the
// original exception is kept as inner exception.
string errstr = " Calling update in " + this.GetType().Name + ", due to error of type " + e.GetType().FullName +
                    " " + e.Message;
                throw new System.Exception(errstr, e);
}
}

#region Estimates

/// <summary>
/// _PARExtinctionCoefficient, then _InterceptedPAR, is updated. The latter's result drives the capture and reset of the critical
/// cohort count.
/// </summary>
public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
{
_PARExtinctionCoefficient.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
_InterceptedPAR.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
if(auxiliary.LightInterceptionCorrectedForLodging>0.60&&auxiliary.CriticalNumOfCohortsForLightInterception==0) {
	auxiliary.CriticalNumOfCohortsForLightInterception=states1.TotalNumberOfCohorts;
}
// Clearing uses <= 0.6 while capture needs > 0.60, so a value set in the block above is never
// cleared in the same call. At exactly 0.6 the count is not captured, and an earlier count is
// reset to 0. For example, a count of 12 with interception 0.55 is reset to 0.
if(auxiliary.CriticalNumOfCohortsForLightInterception!=0&&auxiliary.LightInterceptionCorrectedForLodging<=0.6) {
	auxiliary.CriticalNumOfCohortsForLightInterception=0;
}

}

#endregion // Estimates

        #endregion

    }

}
