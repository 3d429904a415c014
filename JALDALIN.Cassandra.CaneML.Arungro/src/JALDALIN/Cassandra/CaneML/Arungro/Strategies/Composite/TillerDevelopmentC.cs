/*
 * Wraps a single tiller-development sub-strategy as a composite strategy and adds cohort
 * bookkeeping on top of it. The constructor registers the sub-strategy's seven parameters, names
 * it as the associated strategy, and fills publisher metadata. Every parameter property reads and
 * writes straight through to the wrapped instance. Pre- and post-condition tests forward to the
 * sub-strategy first and then check an empty local condition set. Update runs Estimate, which
 * calls the sub-strategy's Update and then compares the tiller populations in states1 and states:
 * a rise adds one live cohort, and a fall retires tillers from the newest live cohorts backwards.
 */
using JALDALIN.Cassandra.CaneML.Arungro;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System;
using System.Collections.Generic;
using System.Linq;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.MetadataTypes;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
	public class TillerDevelopmentC : IStrategyCane

		
	{

	#region IAnnotatable Members
	 		
   	  /// <summary>
   	  /// Stays null until SetPublisherData runs at the end of the constructor.
   	  /// </summary>
   	  private EC.DORDALIA.MARS.MetadataTypes.PublisherData publisherdata;  		
	 			
	#endregion
	
	
	#region IStrategy Members


	 		
   	  /// <summary>
   	  /// Built once in the constructor from the parameter list and then only read.
   	  /// </summary>
   	  private EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager modellingoptionsmanager;  		
	 			
	

		/// <summary>
		/// The wrapped sub-strategy; the parameter properties, the VarInfo list and the condition
		/// tests all go through this one instance.
		/// </summary>
		TillerDevelopment tillerdevelopment = new TillerDevelopment();
		public TillerDevelopmentC()
		{

	 
				EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptions a_modellingoptions = new EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptions();


				List<EC.DORDALIA.MARS.ModelLayer.Core.VarInfo> a_parameterslist = new List<EC.DORDALIA.MARS.ModelLayer.Core.VarInfo>();

				// Each entry binds a parameter name to the wrapped instance; the seven names match
				// the delegating properties further down.
				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo TTEmergenceToPeakTillerPop_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"TTEmergenceToPeakTillerPop"); 
				a_parameterslist.Add(TTEmergenceToPeakTillerPop_VarInfo);

				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxTillerPop_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"MaxTillerPop"); 
				a_parameterslist.Add(MaxTillerPop_VarInfo);

				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo FractionOfDyingTiller_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"FractionOfDyingTiller"); 
				a_parameterslist.Add(FractionOfDyingTiller_VarInfo);

				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo TillerPopulationAfter1600TT_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"TillerPopulationAfter1600TT"); 
				a_parameterslist.Add(TillerPopulationAfter1600TT_VarInfo);

				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForTillerDevelopment_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"BaseTemperatureForTillerDevelopment"); 
				a_parameterslist.Add(BaseTemperatureForTillerDevelopment_VarInfo);

				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo CutOffTemperatureForTillerDevelopment_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"CutOffTemperatureForTillerDevelopment"); 
				a_parameterslist.Add(CutOffTemperatureForTillerDevelopment_VarInfo);

				EC.DORDALIA.MARS.ModelLayer.Core.VarInfo RowSpacing_VarInfo = new CompositeStrategyVarInfo(tillerdevelopment, 	"RowSpacing"); 
				a_parameterslist.Add(RowSpacing_VarInfo);


				a_modellingoptions.Parameters = a_parameterslist ;

				// The composite declares no inputs or outputs of its own, so both lists stay
				// empty.
				List<PropertyDescription> a_inputsdesclist = new List<PropertyDescription>();

				a_modellingoptions.Inputs = a_inputsdesclist ;

				List<PropertyDescription> a_outputsdesclist = new List<PropertyDescription>();

				a_modellingoptions.Outputs = a_outputsdesclist ;

				List<string> a_associatedstrategiesname = new List<string>();

				// The sub-strategy is identified by its full type name, not by an instance.
				a_associatedstrategiesname.Add(typeof(TillerDevelopment).FullName);

				a_modellingoptions.AssociatedStrategies = a_associatedstrategiesname;

				// The manager takes the options only after all three lists have been assigned.
				modellingoptionsmanager = new ModellingOptionsManager(a_modellingoptions);

				SetVarInfo();

								// Runs last, so PublisherData returns null if it is read before
								// construction finishes.
								SetPublisherData();

		}

	    
		         
       	/// <summary>
       	/// Description, URL, Domain and ModelType all return an empty string.
       	/// </summary>
       	public string Description
		{
	     	get{
	  				return "" ;
	 			}
    	}
		         
       	public string URL
		{
	     	get{
	  				return "" ;
	 			}
    	}		
		         
       	public string Domain
		{
	     	get{
	  				return "" ;
	 			}
    	}		
		
		
        public string ModelType{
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


        public IList<int> TimeStep
        {
            get 
            {
                // A new empty list is built on each read, so callers get no shared instance.
                IList<int> a = new List<int> { };
                return a;
            }
        }


		private void SetPublisherData()
		{
			// Replaces any earlier metadata with a new object holding three Publisher.* keyed
			// entries.
			publisherdata = new PublisherData();
			publisherdata.Add("Publisher.MetadataProvider", "Jane Modeller") ;
			publisherdata.Add("Publisher.Contributor", "JALDALIN") ;
			publisherdata.Add("Publisher.Contact", "jane.modeller@contributor.example") ;

		}
	
	    
	    	         	 
       	public EC.DORDALIA.MARS.MetadataTypes.PublisherData PublisherData
		{
	     	get{
	  				return publisherdata ;
	 			}
    	}
    

        

	         	 
       	public EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager  ModellingOptionsManager
		{
	     	get{
	  				return modellingoptionsmanager ;
	 			}
    	}

    	
	
	
	
            		
   		 	public IEnumerable<Type> GetStrategyDomainClassesTypes()
   		 	{	
   				  // The types follow the parameter order of Update and Estimate, which is why
   				  // States appears twice: once for states and once for states1.
   				  List <Type> al = new List<Type>();
		
	                al.Add(typeof(Rates));
	                al.Add(typeof(States));
	                al.Add(typeof(Auxiliary));
	                al.Add(typeof(States));
	                al.Add(typeof(Exogenous));
	                al.Add(typeof(RatesExternal));
	                al.Add(typeof(StatesExternal));
	                al.Add(typeof(CRA.AgroManagement.ActEvents));
				return al;
			} 
	
	#endregion





		 		   		 			    		 		      		 				
       	/// <summary>
       	/// Getter and setter go to the wrapped instance, so a value set here is the value the
       	/// sub-strategy computes with; the six properties below work the same way.
       	/// </summary>
       	public double TTEmergenceToPeakTillerPop{ 
       		get{ 
       				return tillerdevelopment.TTEmergenceToPeakTillerPop;
				}
			set{ 
					tillerdevelopment.TTEmergenceToPeakTillerPop=value;
				}
		}		   		 			    		 		      		 				
       	public double MaxTillerPop{ 
       		get{ 
       				return tillerdevelopment.MaxTillerPop;
				}
			set{ 
					tillerdevelopment.MaxTillerPop=value;
				}
		}		   		 			    		 		      		 				
       	public double FractionOfDyingTiller{ 
       		get{ 
       				return tillerdevelopment.FractionOfDyingTiller;
				}
			set{ 
					tillerdevelopment.FractionOfDyingTiller=value;
				}
		}		   		 			    		 		      		 				
       	public double TillerPopulationAfter1600TT{ 
       		get{ 
       				return tillerdevelopment.TillerPopulationAfter1600TT;
				}
			set{ 
					tillerdevelopment.TillerPopulationAfter1600TT=value;
				}
		}		   		 			    		 		      		 				
       	public double BaseTemperatureForTillerDevelopment{ 
       		get{ 
       				return tillerdevelopment.BaseTemperatureForTillerDevelopment;
				}
			set{ 
					tillerdevelopment.BaseTemperatureForTillerDevelopment=value;
				}
		}		   		 			    		 		      		 				
       	public double CutOffTemperatureForTillerDevelopment{ 
       		get{ 
       				return tillerdevelopment.CutOffTemperatureForTillerDevelopment;
				}
			set{ 
					tillerdevelopment.CutOffTemperatureForTillerDevelopment=value;
				}
		}		   		 			    		 		      		 				
       	public double RowSpacing{ 
       		get{ 
       				return tillerdevelopment.RowSpacing;
				}
			set{ 
					tillerdevelopment.RowSpacing=value;
				}
		}
			

	    /// <summary>
	    /// Set the default value for parameter		
	    /// </summary>	    

		public void SetParametersDefaultValue()
		{
			// Resets the values behind the registered VarInfo list first, then the sub-strategy's
			// own defaults.
			this.ModellingOptionsManager.SetParametersDefaultValue();
			this.tillerdevelopment.SetParametersDefaultValue();
			
		}
		
		private static void SetVarInfo()
		{		}
		
		#region IVarInfoLibrary Members
		/// <summary>
		/// These static VarInfo properties return the sub-strategy's static descriptors, so the
		/// composite and the sub-strategy share the same metadata.
		/// </summary>
		public static VarInfo TTEmergenceToPeakTillerPopVarInfo
		{
			get
			{
				return TillerDevelopment.TTEmergenceToPeakTillerPopVarInfo;
  			}
		}
		public static VarInfo MaxTillerPopVarInfo
		{
			get
			{
				return TillerDevelopment.MaxTillerPopVarInfo;
  			}
		}
		public static VarInfo FractionOfDyingTillerVarInfo
		{
			get
			{
				return TillerDevelopment.FractionOfDyingTillerVarInfo;
  			}
		}
		public static VarInfo TillerPopulationAfter1600TTVarInfo
		{
			get
			{
				return TillerDevelopment.TillerPopulationAfter1600TTVarInfo;
  			}
		}
		public static VarInfo BaseTemperatureForTillerDevelopmentVarInfo
		{
			get
			{
				return TillerDevelopment.BaseTemperatureForTillerDevelopmentVarInfo;
  			}
		}
		public static VarInfo CutOffTemperatureForTillerDevelopmentVarInfo
		{
			get
			{
				return TillerDevelopment.CutOffTemperatureForTillerDevelopmentVarInfo;
  			}
		}
		public static VarInfo RowSpacingVarInfo
		{
			get
			{
				return TillerDevelopment.RowSpacingVarInfo;
  			}
		}
		#endregion
		
	

		    public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal,string callID)
		    {
			      try
			      {
				        // Left empty, so VerifyPostconditions has no local conditions to check.
				        ConditionsCollection conditions= new ConditionsCollection();
				        Preconditions pre= new Preconditions();// questa classe ha il metodo che consente anche nelle conposite di chiamare tutte le pre e post condizioni delle sub


				        string returnedMessage="";
				        // The sub-strategy receives this class's name as its call ID, not the
				        // callID passed in.
				        returnedMessage+= tillerdevelopment.TestPostConditions( rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, this.GetType().Name);
				        // A non-empty message from the sub-strategy goes to TestsOut, but it is
				        // not part of the returned string.
				        if(returnedMessage !=""){pre.TestsOut(returnedMessage,true ,"Execution failed - Post-conditions not respected");}



				        // Only the result of the local verification is returned to the caller.
				        string errorMessage =pre.VerifyPostconditions( conditions,callID);
				        if(!String.IsNullOrEmpty(errorMessage))
				        {
				           pre.TestsOut(errorMessage,true,"The data values do not meet the Post-conditions of " + this.GetType().Name);
				        }
				        return errorMessage;
			      }
			      catch (Exception exc)
			      {
				        // Any failure, including one raised by TestsOut, is rethrown with the
				        // class name and the original exception kept as the inner exception.
				        string errorMessage = "Error testing Post-Conditions on " + this.GetType().Name;
				        throw new Exception(errorMessage, exc);

			      }

		    }

	  


	    public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal,string callID)
	    {
		    try
		    {
			      ConditionsCollection conditions= new ConditionsCollection();
			      Preconditions pre= new Preconditions();// questa classe ha il metodo che consente anche nelle conposite di chiamare tutte le pre e post condizioni delle sub


			       string returnedMessage="";
			       // Same flow as the post-condition test: the sub-strategy is checked first under
			       // this class's name, then the empty local set.
			       returnedMessage+= tillerdevelopment.TestPreConditions( rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, this.GetType().Name);
			       if(returnedMessage !=""){pre.TestsOut(returnedMessage ,true,"Execution failed - Pre-conditions not respected");}

			       string errorMessage = pre.VerifyPreconditions( conditions,callID);
			       if(!String.IsNullOrEmpty(errorMessage))
			       {
				        pre.TestsOut(errorMessage ,true, "The data values do not meet the Pre-conditions of " + this.GetType().Name);
			       }
			      	return errorMessage;
		    }
		    catch (Exception exc)
		    {
			      string errorMessage = "Error testing Pre-Conditions on " + this.GetType().Name;
			      throw new Exception(errorMessage, exc);

		    }

	    }




	    
 
        
	    public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
	    {
		    try
		    {
			        // All the work is in Estimate; this wrapper only adds context to failures.
			        Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

		    }
		    catch (Exception exc)
		    {
			        // The message joins the class name, the exception type and its message with
			        // "<br/>" separators.
			        string errorMessage = "Error on updating data of the state variables from the dependent strategy: " + this.GetType().Name + "<br/>" + exc.GetType().FullName + "<br/>" + exc.Message;
			        throw new System.Exception(errorMessage,exc);

		    }
	    }


#region IStrategyCane Members

        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // These locals carry the removal state from one pass of the while loop to the next.
            int IndexPreservingDyingTiller = 0;
            double FractionOfVictims;
            double realNumOfDyingTillers = 0;

            // The sub-strategy updates first; the branches below then compare the tiller
            // populations in states1 and states.
            tillerdevelopment.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

            // A rise creates one cohort for the whole increase, e.g. a move from 8 to 11 tillers
            // gives a single live cohort of 3.
            if (states1.TillerPopulation > states.TillerPopulation)
            {
                    TillerStates addNewStates = new TillerStates();
                    TillerAuxiliary addNewAux = new TillerAuxiliary();
                    // Adding to states.TillerStates and auxiliary.TillerAuxiliary together keeps
                    // position i in both lists on the same tiller, which the split branch relies
                    // on when it reads states.TillerStates by an auxiliary index.
                    states.TillerStates.Add(addNewStates);
                    auxiliary.TillerAuxiliary.Add(addNewAux);
                    // Set after the Add, so the ID is the new entry's 1-based position; the cohort
                    // ID starts equal to it.
                    addNewAux.TillerID = auxiliary.TillerAuxiliary.Count;
                    addNewAux.CohortID = addNewAux.TillerID;
                    // The new cohort starts with zero accumulated thermal time for leaf emission.
                    addNewStates.ThermalTimeForLeavesEmission = 0;
                    addNewAux.NumOfTillersRepresentedInTheCohort = states1.TillerPopulation - states.TillerPopulation;
                    addNewAux.IsTillerAlive = true;
            }
            else if(states1.TillerPopulation < states.TillerPopulation)
            {
                //Compute the number of tiller to remove from Tiller population
                FractionOfVictims = states.TillerPopulation - states1.TillerPopulation;
                // Tillers are taken from the newest live cohort first. Example: 10 falls to 7, so
                // 3 must go; with live cohorts of 5 then 2, the 2-cohort dies (1 left), then the
                // 5-cohort is split into a dead entry of 1 and a live cohort of 4.
                realNumOfDyingTillers = FractionOfVictims;
                while (realNumOfDyingTillers > 0)
                {
                    IndexPreservingDyingTiller = 0;
                    // This holds one more than the position of the last live cohort in the list,
                    // whatever dead entries lie before or after it. If no cohort is
                    // alive while tillers remain to be removed, the index is -1 and the indexer
                    // throws.
                    for (int i = 0; i < auxiliary.TillerAuxiliary.Count; i++) { if (auxiliary.TillerAuxiliary[i].IsTillerAlive == true) { IndexPreservingDyingTiller = i + 1; } };
                    // A cohort that fits inside the remaining count dies whole, and the loop moves
                    // on to the next live cohort back.
                    if (auxiliary.TillerAuxiliary[IndexPreservingDyingTiller - 1].NumOfTillersRepresentedInTheCohort <= realNumOfDyingTillers)
                    {
                        auxiliary.TillerAuxiliary[IndexPreservingDyingTiller - 1].IsTillerAlive = false;
                        realNumOfDyingTillers -= auxiliary.TillerAuxiliary[IndexPreservingDyingTiller - 1].NumOfTillersRepresentedInTheCohort;
                    }
                    else
                    {
                        // Otherwise the cohort is split, and the removed tillers become a new dead
                        // entry appended to both lists.
                        TillerStates addNewStates = new TillerStates();
                        TillerAuxiliary addNewAux = new TillerAuxiliary();
                        states.TillerStates.Add(addNewStates);
                        auxiliary.TillerAuxiliary.Add(addNewAux);
                        // The dead part takes the source cohort's leaf area per tiller and stalk
                        // height.
                        addNewStates.TotalLeafAreaPerTiller = states.TillerStates[IndexPreservingDyingTiller - 1].TotalLeafAreaPerTiller;
                        addNewStates.StalkHeight = states.TillerStates[IndexPreservingDyingTiller - 1].StalkHeight;
                        addNewAux.IsTillerAlive = false;
                        addNewAux.TillerID = auxiliary.TillerAuxiliary.Count;
                        // Keeping the source CohortID links the dead part to the cohort it came
                        // from, while TillerID still gives the new entry's own position.
                        addNewAux.CohortID = auxiliary.TillerAuxiliary[IndexPreservingDyingTiller - 1].CohortID;
                        addNewAux.NumOfTillersRepresentedInTheCohort = realNumOfDyingTillers;
                        // This brings the remaining count to zero, so a split always ends the
                        // loop.
                        realNumOfDyingTillers -= addNewAux.NumOfTillersRepresentedInTheCohort;
                        // The source cohort stays alive with the rest, so the two parts together
                        // still hold its former count.
                        auxiliary.TillerAuxiliary[IndexPreservingDyingTiller - 1].NumOfTillersRepresentedInTheCohort = auxiliary.TillerAuxiliary[IndexPreservingDyingTiller - 1].NumOfTillersRepresentedInTheCohort - addNewAux.NumOfTillersRepresentedInTheCohort;

                    }
                }
            }
                // states1 ends up with the TillerStates value of states, which now includes any
                // entries added above.
                states1.TillerStates = states.TillerStates;
        }
          	
        #endregion

	}
	
}
