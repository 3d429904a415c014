/*
 * Wraps the Estimate calculation in the strategy's metadata and runtime checks. The constructor
 * registers one tunable parameter, four inputs and five outputs with a ModellingOptionsManager,
 * fills a static VarInfo for that parameter, and sets publisher data. TestPreConditions checks the
 * values Estimate reads, Update runs Estimate, and TestPostConditions checks the values it writes.
 * Both test methods first copy current values into static VarInfo objects shared across instances.
 * The parameter lives only in the manager and is reached by name, so the name string must match in
 * its definition, the property and the precondition lookup.
 */
using System;
using System.Collections.Generic;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Canegro;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis 
{
    public partial class InterceptedPAR : IStrategyCane
    {
        #region constructors
        /// <summary>
        /// Each instance gets its own options manager, so parameter values are per instance, while
        /// the static VarInfo definition is rewritten on every construction.
        /// </summary>
        public InterceptedPAR()
        {
            #region modelling options
            //Create a new ModellingOptions instance
            ModellingOptions moInterceptedPAR = new ModellingOptions
            {
		    //All the Parameters				
		    Parameters = new List<VarInfo>
        	    {
		    	    new VarInfo
        		    {
					    // Default 0.1 within [0,1]. Estimate multiplies interception by 1 minus
					    // the lodging score times this value. With integrated interception 0.787
					    // and a lodging score of 1 it gives 0.787 × 0.9 ≈ 0.708, and with 20 units
					    // of global radiation the rate is 0.708 × 20 × 0.5 ≈ 7.08.
					    DefaultValue = 0.1, 
						Description = @"Reduction of interception due to full lodging [0,1]",
						Id = 0,
						MaxValue = 1, 
						MinValue = 0, 
						Name = "InterceptionReductionAtFullLodging", 
						Size = 1, 
        			    Units = "", 
        			    URL = "", 
        			    VarType = VarInfo.Type.Parameter, 
        			    ValueType = VarInfoValueTypes.GetInstanceForName("EC.DORDALIA.MARS.ModelLayer.Core.ValueTypeDouble")
        		    }
		    },
            //All the input StrategyDescriptions
		    Inputs = new List<PropertyDescription>
		    {
        	    new PropertyDescription
        	    {
        		    // Inputs list the values Estimate reads; the lodging entry names the
        		    // light-interception score, which Estimate takes from states1.
        		    DomainClassType = typeof(States),
        		    PropertyName = "GreenLeafAreaIndex",
        		    PropertyType = StatesVarInfo.GreenLeafAreaIndex.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = StatesVarInfo.GreenLeafAreaIndex
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(States),
        		    PropertyName = "LodgingDamageScoreOnLightInterception",
        		    PropertyType = StatesVarInfo.LodgingDamageScoreOnLightInterception.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = StatesVarInfo.LodgingDamageScoreOnLightInterception
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(Exogenous),
        		    PropertyName = "GlobalRadiation",
        		    PropertyType = ExogenousVarInfo.GlobalRadiation.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = ExogenousVarInfo.GlobalRadiation
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(Auxiliary),
        		    PropertyName = "PARExtinctionCoefficient",
        		    PropertyType = AuxiliaryVarInfo.PARExtinctionCoefficient.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = AuxiliaryVarInfo.PARExtinctionCoefficient
        	    }
        	
		    },
            //All the output StrategyDescriptions
		    Outputs = new List<PropertyDescription>
		    {
        	    new PropertyDescription
        	    {
        		    // Outputs cover the accumulated state, the rate and the three auxiliary
        		    // interception fractions Estimate writes.
        		    DomainClassType = typeof(States),
        		    PropertyName = "InterceptedPAR",
        		    PropertyType = StatesVarInfo.InterceptedPAR.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = StatesVarInfo.InterceptedPAR
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(Rates),
        		    PropertyName = "InterceptedPARRate",
        		    PropertyType = RatesVarInfo.InterceptedPARRate.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = RatesVarInfo.InterceptedPARRate
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(Auxiliary),
        		    PropertyName = "LightInterceptionCorrectedForLodging",
        		    PropertyType = AuxiliaryVarInfo.LightInterceptionCorrectedForLodging.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = AuxiliaryVarInfo.LightInterceptionCorrectedForLodging
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(Auxiliary),
        		    PropertyName = "MiddayLightInterception",
        		    PropertyType = AuxiliaryVarInfo.MiddayLightInterception.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = AuxiliaryVarInfo.MiddayLightInterception
        	    },
        	    new PropertyDescription
        	    {
        		    DomainClassType = typeof(Auxiliary),
        		    PropertyName = "IntegratedLightInterception",
        		    PropertyType = AuxiliaryVarInfo.IntegratedLightInterception.ValueType.TypeForCurrentValue,
        		    PropertyVarInfo = AuxiliaryVarInfo.IntegratedLightInterception
        	    }
        	
		    },
		    //AssociatedStrategies
		    AssociatedStrategies = new List<string>(){}
            };
            #endregion

            // The manager holds the parameter list so values can be looked up by name and reset to
            // defaults.
            this.ModellingOptionsManager = new ModellingOptionsManager(moInterceptedPAR);
            // Refreshes the static VarInfo shared by all instances. Its name, range and default
            // repeat the parameter defined above, so the two agree only while they are edited
            // together.
            SetStaticParametersVarInfoDefinitions();
            this.PublisherData = new PublisherData
            {
                { Strings.JALDALIN_CaneML_PublisherData_Rapporteur, "Example Rapporteur" }, 
	            { Strings.JALDALIN_CaneML_PublisherData_RapporteurEmail, "rapporteur@research.example" }, 
	            { Strings.JALDALIN_CaneML_PublisherData_RapporteurAffiliation, "Example Agronomy Institute" }
            };
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Static, so one VarInfo object describes the parameter for every instance of the class.
        /// </summary>
        private static VarInfo s_interceptionReductionAtFullLodgingVarInfo = new VarInfo();
        public static VarInfo InterceptionReductionAtFullLodgingVarInfo
        {
            get
            {return s_interceptionReductionAtFullLodgingVarInfo;}
        }
        public string Description
		{
            get { return "Cane model, Description not avialble: need to be implemented"; }
		}
        
        public string URL
        {
            get { return ""; }
        }
		
        public string Domain
		{
            get { return "Cane Model"; }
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
        /// Builds and returns a new, empty list on each read.
        /// </summary>
        public IList<int> TimeStep
        {
            get { 
                      IList<int> lTimeStep = new List<int>();
                      
                      return (lTimeStep);
                      }
        }

		/// <summary>
		/// Assigned only in the constructor, like the options manager below.
		/// </summary>
		public PublisherData PublisherData { get; private set; }

        public ModellingOptionsManager ModellingOptionsManager { get; private set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Types follow the parameter order of Estimate and Update, so States appears twice: once
        /// for the current states and once for states1.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            return new List<Type>() { typeof(Rates), typeof(States), typeof(Auxiliary), typeof(States), typeof(Exogenous), typeof(RatesExternal), typeof(StatesExternal), typeof(ActEvents)};
        }

        //Handling of InterceptionReductionAtFullLodging
        public Double InterceptionReductionAtFullLodging
    	{
    		// Looks the parameter up by name on every read and throws if the manager has none by
    		// that name. The cast unboxes CurrentValue, so it must hold a double.
    		get
    		{
    			var lParam = this.ModellingOptionsManager.GetParameterByName("InterceptionReductionAtFullLodging");
				if (lParam != null) return (Double)lParam.CurrentValue;
    			else throw new Exception(Strings.Exception_ModellingOption_ParameterNull);
    		}
    		
    		// Writes straight into the manager's parameter, so Estimate uses the new value on its
    		// next call through this instance.
    		set
    		{
				var lParam = this.ModellingOptionsManager.GetParameterByName("InterceptionReductionAtFullLodging");
    			if (lParam != null) lParam.CurrentValue = value;
    			else throw new Exception(Strings.Exception_ModellingOption_ParameterNull);
    		}
    	}
    	
    	
        /// <summary>
        /// Resets each parameter held by the manager to its default; here that is only
        /// InterceptionReductionAtFullLodging, back to 0.1.
        /// </summary>
        public void SetParametersDefaultValue()
        {
			this.ModellingOptionsManager.SetParametersDefaultValue();
        }

        private static void SetStaticParametersVarInfoDefinitions()
        {
            InterceptionReductionAtFullLodgingVarInfo.Name = "InterceptionReductionAtFullLodging";
            InterceptionReductionAtFullLodgingVarInfo.Description = "Reduction of interception due to full lodging";
            InterceptionReductionAtFullLodgingVarInfo.MaxValue = 1;
            InterceptionReductionAtFullLodgingVarInfo.MinValue = 0;
            InterceptionReductionAtFullLodgingVarInfo.DefaultValue = 0.1;
            InterceptionReductionAtFullLodgingVarInfo.Units = "";
            InterceptionReductionAtFullLodgingVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("EC.DORDALIA.MARS.ModelLayer.Core.ValueTypeDouble");
        }

		/// <summary>
		/// Checks the outputs of Estimate against the ranges of their VarInfo definitions and
		/// returns the verification message.
		/// </summary>
		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
		    try
		    {
		    	// The conditions below are built from these same static VarInfo objects, so the
		    	// values are copied in first.
		    	StatesVarInfo.InterceptedPAR.CurrentValue = states1.InterceptedPAR;
		    	RatesVarInfo.InterceptedPARRate.CurrentValue = rates.InterceptedPARRate;
		    	AuxiliaryVarInfo.LightInterceptionCorrectedForLodging.CurrentValue = auxiliary.LightInterceptionCorrectedForLodging;
		    	AuxiliaryVarInfo.MiddayLightInterception.CurrentValue = auxiliary.MiddayLightInterception;
		    	AuxiliaryVarInfo.IntegratedLightInterception.CurrentValue = auxiliary.IntegratedLightInterception;
		    	
		    	ConditionsCollection lConditions = new ConditionsCollection();
		        Preconditions lPreconditions = new Preconditions();

                var lInterceptedPNRangeCondition = new RangeBasedCondition(StatesVarInfo.InterceptedPAR);
                // A condition is added only when the range check supports the variable's value
                // type; other variables are left unchecked.
                if (lInterceptedPNRangeCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.InterceptedPAR.ValueType))
                {
                    lConditions.AddCondition(lInterceptedPNRangeCondition);
                }

                var lInterceptedRateRangeCondition = new RangeBasedCondition(RatesVarInfo.InterceptedPARRate);
                if (lInterceptedRateRangeCondition.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.InterceptedPARRate.ValueType))
                {
                    lConditions.AddCondition(lInterceptedRateRangeCondition);
                }

                var lLightInterceptionCorrectedForLodgingRangeCondition = new RangeBasedCondition(AuxiliaryVarInfo.LightInterceptionCorrectedForLodging);
                if (lLightInterceptionCorrectedForLodgingRangeCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.LightInterceptionCorrectedForLodging.ValueType))
                {
                    lConditions.AddCondition(lLightInterceptionCorrectedForLodgingRangeCondition);
                }

                var lMiddayLightInterceptionRangeCondition = new RangeBasedCondition(AuxiliaryVarInfo.MiddayLightInterception);
                if (lMiddayLightInterceptionRangeCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.MiddayLightInterception.ValueType))
                {
                    lConditions.AddCondition(lMiddayLightInterceptionRangeCondition);
                }

                var lIntegratedLightInterceptionRangeCondition = new RangeBasedCondition(AuxiliaryVarInfo.IntegratedLightInterception);
                if (lIntegratedLightInterceptionRangeCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.IntegratedLightInterception.ValueType))
                {
                    lConditions.AddCondition(lIntegratedLightInterceptionRangeCondition);
                }

                // Verify Postconditions
                string lMsgPost = lPreconditions.VerifyPostconditions(lConditions, callID);
                // A non-empty message means at least one condition failed, and TestsOut reports it
                // under the class name.
                if (!String.IsNullOrEmpty(lMsgPost))
                {
                    lPreconditions.TestsOut(lMsgPost, true, Strings.String_CaneML_PostConditionsViolated + " " + this.GetType().Name);
                }

                // The message is returned whether or not it is empty, so callers can inspect it
                // too.
                return lMsgPost;
		    }
		    catch(Exception e)
		    {
		        // The caught exception is kept as the inner exception, so its original details
		        // survive.
		        string lMessage = Strings.String_CaneML_ErrorEvaluatingPostContions + " " + this.GetType().Name + ".";
		        throw new Exception(lMessage, e);
		    }
		    
		}
		
		/// <summary>
		/// Follows the same pattern as TestPostConditions, applied to the values Estimate reads
		/// plus the lodging parameter.
		/// </summary>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
		    try
		    {
		    	StatesVarInfo.GreenLeafAreaIndex.CurrentValue = states.GreenLeafAreaIndex;
		    	StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.CurrentValue = states.LodgingDamageScoreOnPhotosynthesis;
		    	ExogenousVarInfo.GlobalRadiation.CurrentValue = exogenous.GlobalRadiation;
		    	AuxiliaryVarInfo.PARExtinctionCoefficient.CurrentValue = auxiliary.PARExtinctionCoefficient;
		    	
		    	ConditionsCollection lConditions = new ConditionsCollection();
		        Preconditions lPreconditions = new Preconditions();

                var lGreenLeafAreaIndexRangeCondition = new RangeBasedCondition(StatesVarInfo.GreenLeafAreaIndex);
                if (lGreenLeafAreaIndexRangeCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.GreenLeafAreaIndex.ValueType))
                {
                    lConditions.AddCondition(lGreenLeafAreaIndexRangeCondition);
                }

                var lLodgingDamageScoreOnPhotosynthesisRangeCondition = new RangeBasedCondition(StatesVarInfo.LodgingDamageScoreOnPhotosynthesis);
                if (lLodgingDamageScoreOnPhotosynthesisRangeCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.LodgingDamageScoreOnPhotosynthesis.ValueType))
                {
                    lConditions.AddCondition(lLodgingDamageScoreOnPhotosynthesisRangeCondition);
                }

                var lGlobalRadiationRangeCondition = new RangeBasedCondition(ExogenousVarInfo.GlobalRadiation);
                if (lGlobalRadiationRangeCondition.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.GlobalRadiation.ValueType))
                {
                    lConditions.AddCondition(lGlobalRadiationRangeCondition);
                }

                var lPARExtinctionCoefficientRangeCondition = new RangeBasedCondition(AuxiliaryVarInfo.PARExtinctionCoefficient);
                if (lPARExtinctionCoefficientRangeCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.PARExtinctionCoefficient.ValueType))
                {
                    lConditions.AddCondition(lPARExtinctionCoefficientRangeCondition);
                }

                // The parameter's range check is added without the value-type test used for the
                // variables above. It reads the parameter from this instance's manager, not from
                // the static VarInfo.
                lConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("InterceptionReductionAtFullLodging")));


                // Verify Preconditions
                string lMsgPre = lPreconditions.VerifyPreconditions(lConditions, callID);
                if (!String.IsNullOrEmpty(lMsgPre))
                {
                    lPreconditions.TestsOut(lMsgPre, true, Strings.String_CaneML_PreConditionsViolated + " " + this.GetType().Name);
                }

                return lMsgPre;
		    }
		    catch(Exception e)
		    {
		        string lMessage = Strings.String_CaneML_ErrorEvaluatingPostContions + " " + this.GetType().Name + ".";
		        throw new Exception(lMessage, e);
		    }
		    
		}
		
		/// <summary>
		/// Runs one step through Estimate. Any failure is rethrown as a new exception whose message
		/// carries the class name, the original exception's full type name and its message, with
		/// the original kept as the inner exception.
		/// </summary>
		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			
			try
			{
				
				this.Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
               	
			}
			catch (Exception exc)
			{
				string lMessage = Strings.Exception_CaneML_Updating + " " + GetType().Name + ": " + exc.GetType().FullName + "--" + exc.Message;
				throw new Exception(lMessage, exc);
			}
		}
     #endregion
	}
}
