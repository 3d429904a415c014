/*
 * Computes a nitrogen stress factor for root growth from the summed ammonium and nitrate
 * concentrations, and declares those two values as inputs and the stress factor as output. The
 * constructor registers this metadata with a ModellingOptionsManager and fills the publisher data.
 * Callers can run TestPreConditions before Update and TestPostConditions after it. Both tests
 * build range conditions per soil layer by loading each layer's values into the shared
 * StatesExternalVarInfo entries. Update only wraps Estimate, which holds the formula and a lower
 * bound of 0.1.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootStress 
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using CRA.AgroManagement;
	using EC.DORDALIA.MARS.MetadataTypes;
	using EC.DORDALIA.MARS.ModelLayer.Core;
	using EC.DORDALIA.MARS.ModelLayer.Strategy;
	using JALDALIN.Cassandra.CaneML.Interfaces;
	/// <summary>
	/// Holds no per-run state besides the publisher data and the modelling options manager, both
	/// set once in the constructor.
	/// </summary>
	public class NitrogenStress : IStrategyCane
	{
		///
		/// Description:
		/// Each module provides its own Metadata; Creating an instance here.
		///
		public NitrogenStress()
        {
            // Declares no parameters, so the manager has no parameter defaults to set for this
            // strategy.
            ModellingOptions ModellingOptionsData = new ModellingOptions
            {
                Parameters = new List<VarInfo>{},
                Inputs = new List<PropertyDescription>{ new PropertyDescription() { DomainClassType = typeof( StatesExternal ), PropertyName = "AmmoniumConcentration", PropertyType = StatesExternalVarInfo.AmmoniumConcentration.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesExternalVarInfo.AmmoniumConcentration }, new PropertyDescription() { DomainClassType = typeof( StatesExternal ), PropertyName = "NitrateConcentration", PropertyType = StatesExternalVarInfo.NitrateConcentration.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesExternalVarInfo.NitrateConcentration } },
                Outputs = new List<PropertyDescription>{ new PropertyDescription() { DomainClassType = typeof( StatesExternal ), PropertyName = "NitrogenStressForRootGrowth", PropertyType = StatesExternalVarInfo.NitrogenStressForRootGrowth.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesExternalVarInfo.NitrogenStressForRootGrowth } },
                AssociatedStrategies = new List<string>(),
            };
            // Must be set before the public ModellingOptionsManager property or
            // SetParametersDefaultValue is used, since the field starts out null.
            mModellingOptionsManager = new ModellingOptionsManager(ModellingOptionsData);//saving this into a field
            this.mInitialize();
            this.mInitialize_PublisherData();
        }
		
		#region AgroManagement IStrategy Members
		
		public string Description { get { return "Plant nitrogen stress"; } }
		
		public string URL { get { return "http://marswiki.dordalia.ec.europa.eu/wikicap/index.php/NitrogenStress"; } }

		public string Domain { get { return "RootStress"; } }
		
		public string ModelType { get { return ""; } }
		
		public bool IsContext { get { return false; } }
		
		/// <summary>
		/// A new empty list is returned on each read, so callers can change it without affecting
		/// later reads.
		/// </summary>
		public IList<int> TimeStep 
		{
			// database semantics Frequency>Timeframe   
			get 
			{
				IList<int> l = new List<int>();
				return l;
			}
		}
		#endregion
		
		#region IAnnotable, publish meta objects
		private PublisherData mPublisherData=null;
		
   		/// <summary>
   		/// Called once from the constructor and replaces any earlier publisher data.
   		/// </summary>
   		private void mInitialize_PublisherData()
        {
            mPublisherData = new PublisherData();
            mPublisherData.Add("Key_"+"Publi","Value_"+"Publi");
			mPublisherData.Add("Key_"+"Addre","Value_"+"123456");
			mPublisherData.Add("Key_"+"Owner","Value_"+"Jane Doe");
        }

		public PublisherData PublisherData 
		{
			get
			{
				return mPublisherData;
			}
		}
		#endregion
		#region implement modelling options
    	private ModellingOptionsManager mModellingOptionsManager = null; 

		public ModellingOptionsManager ModellingOptionsManager 
		{
			get
			{
				return mModellingOptionsManager;
			}
		}
		#endregion 
		
		/// <summary>
		/// Determines which variables this strategy uses from each domain class
		/// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The order matches the parameter order of Update and the condition tests, and a new
            // list is built on each call.
            List<Type> mStrategyDomainClasses = new List<Type>();
            mStrategyDomainClasses.Add(typeof(Rates));
            mStrategyDomainClasses.Add(typeof(States));
            mStrategyDomainClasses.Add(typeof(Auxiliary));
            mStrategyDomainClasses.Add(typeof(States));
            mStrategyDomainClasses.Add(typeof(Exogenous));
            mStrategyDomainClasses.Add(typeof(RatesExternal));
            mStrategyDomainClasses.Add(typeof(StatesExternal));
            mStrategyDomainClasses.Add(typeof(ActEvents));
            return mStrategyDomainClasses;
        }
		public void SetParametersDefaultValue()
        {
           // Delegates to the manager built in the constructor, so it depends on that constructor
           // having run.
           this.mModellingOptionsManager.SetParametersDefaultValue();
        }
		/// <summary>
		/// The body is empty, so the call in the constructor changes nothing.
		/// </summary>
		private void mInitialize()
#region NitrogenStress variables assignement
{
}
#endregion
		
		/// <summary>
		/// Checks relational and/or comparative constraints for declared strategy input/output properties.
		/// </summary>
		public string TestPostConditions( Rates rates,States states, Auxiliary auxiliary,States states1, Exogenous exogenous,RatesExternal ratesexternal,StatesExternal statesexternal, string callID )
		{
			// Both objects are created inside the try, so a failure while building them is also
			// wrapped by the catch below.
			ConditionsCollection conditions = null;
		    Preconditions preconditions = null;
            try
            {
			// preconditions and conditions
				conditions = new ConditionsCollection();
				preconditions = new Preconditions();
				
				// SoilLayers is no domain object -> test every layer extra
           	    for (int mySoilLayers = 0; mySoilLayers < statesexternal.SoilLayers.Count; mySoilLayers++)
               	{// foreach soillayer
                	// load into temp variables
                    StatesExternalVarInfo.NitrogenStressForRootGrowth.CurrentValue = statesexternal.SoilLayers[mySoilLayers].NitrogenStressForRootGrowth;
					
                    // The layer's value is loaded into the shared VarInfo just before the
                    // condition is built around it, so the load must stay ahead of this line. When
                    // SoilLayers is empty, no condition is added and an empty collection is
                    // verified.
                    RangeBasedCondition IsNitrogenStressForRootGrowth = new RangeBasedCondition(StatesExternalVarInfo.NitrogenStressForRootGrowth);
                    // A condition is added only when it supports the variable's value type, so
                    // unsupported types are skipped silently rather than failing.
                    if (IsNitrogenStressForRootGrowth.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.NitrogenStressForRootGrowth.ValueType))
                    {
                        conditions.AddCondition(IsNitrogenStressForRootGrowth);
                    }
				}
				
                // An empty or null result means no violations were reported for the collected
                // conditions.
                string s = preconditions.VerifyPostconditions(conditions, callID );
                if (!string.IsNullOrEmpty(s))
                {
                    preconditions.TestsOut( s, true, "Post-conditionsException, throw exception from strategy " + this.GetType().Name);
                }
				// The report string is returned to the caller even after TestsOut has been given
				// it.
				return s;
            } 
            catch (Exception e)
            {
                // Any exception, including one from a null statesexternal or SoilLayers, is
                // rethrown with this message and the original as its inner exception.
                string message = "Tested postconditions of NitrogenStress with ID " + this.GetType().Name + " and found problems";
                throw new Exception(message, e);
            }
		}
		public string TestPreConditions( Rates rates,States states, Auxiliary auxiliary,States states1, Exogenous exogenous,RatesExternal ratesexternal,StatesExternal statesexternal, string callID )
		{
			ConditionsCollection conditions = null;
		    Preconditions preconditions = null;
            try
            {
			// preconditions and conditions
				conditions = new ConditionsCollection();
				preconditions = new Preconditions();
				
				// SoilLayers is no domain object -> test every layer extra
           	    for (int mySoilLayers = 0; mySoilLayers < statesexternal.SoilLayers.Count; mySoilLayers++)
               	{// foreach soillayer
                	// load into temp variables
                    StatesExternalVarInfo.AmmoniumConcentration.CurrentValue = statesexternal.SoilLayers[mySoilLayers].AmmoniumConcentration;
                    // Both concentrations of the same layer are loaded before either condition is
                    // built, so the two conditions in one pass refer to one layer.
                    StatesExternalVarInfo.NitrateConcentration.CurrentValue = statesexternal.SoilLayers[mySoilLayers].NitrateConcentration;
				  	
                    RangeBasedCondition IsAmmoniumConcentration = new RangeBasedCondition(StatesExternalVarInfo.AmmoniumConcentration);
                    if (IsAmmoniumConcentration.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.AmmoniumConcentration.ValueType))
                    {
                        conditions.AddCondition(IsAmmoniumConcentration);
                    }

                    RangeBasedCondition IsNitrateConcentration = new RangeBasedCondition(StatesExternalVarInfo.NitrateConcentration);
                    if (IsNitrateConcentration.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.NitrateConcentration.ValueType))
                    {
                        conditions.AddCondition(IsNitrateConcentration);
                    }
				}
				
                // Runs the precondition check over the conditions from all layers together, so one
                // call reports the results for every layer.
                string s = preconditions.VerifyPreconditions(conditions, callID );
                if (!string.IsNullOrEmpty(s))
                {
                    preconditions.TestsOut( s, true, "Pre-conditionsException, throw exception from strategy " + this.GetType().Name);
                }
				return s;
            } 
            catch (Exception e)
            {
                string message = "Tested preconditions of NitrogenStress with ID " + this.GetType().Name + " and found problems";
                throw new Exception(message, e);
            }
		}
		public void Update( Rates rates,States states, Auxiliary auxiliary,States states1, Exogenous exogenous,RatesExternal ratesexternal,StatesExternal statesexternal, ActEvents actevents)
		{
            try
            {
				// The call is wrapped so that a failure in the formula reaches the caller with the
				// strategy name added to the message.
				Estimate( rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents );
            } 
            catch (Exception e)
            {
                // The inner exception's type name and message are copied into the new message, so
                // they stay visible even where only the outer message is logged.
                string message = "Problem in Estimation of: NitrogenStress with ID " + this.GetType().Name + " and type " + e.GetType().FullName + ": " + e.Message;
                throw new Exception(message, e);
            }  
		}

		/// <summary>
		/// Reads the two concentrations and writes the stress factor directly on statesexternal
		/// rather than on its SoilLayers entries. The rates, states, auxiliary, exogenous and event
		/// arguments are not used.
		/// </summary>
		public void Estimate( Rates rates,States states, Auxiliary auxiliary,States states1, Exogenous exogenous,RatesExternal ratesexternal,StatesExternal statesexternal, ActEvents actevents)
		{
			// The factor rises toward 1 as the total concentration grows. For a total of 10, 1 -
			// 1.17 * exp(-1.5) = 1 - 1.17 * 0.2231 ≈ 0.739, and for a total of 0 it gives 1 - 1.17
			// = -0.17.
			statesexternal.NitrogenStressForRootGrowth=1.0-1.17*Math.Exp(-0.15*(statesexternal.AmmoniumConcentration+statesexternal.NitrateConcentration));
			// Without this bound, small totals would give values below 0.1 or even negative ones.
			// Any total below about 1.75 gives less than 0.1 and is raised to 0.1, so the result
			// always lies between 0.1 and 1.
			if (statesexternal.NitrogenStressForRootGrowth < 0.1) 
			   {	
				statesexternal.NitrogenStressForRootGrowth = 0.1;
			  }
		}
    }
}
