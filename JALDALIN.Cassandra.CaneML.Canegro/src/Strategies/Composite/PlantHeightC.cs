/*
 * Computes canopy height and the length of the highest fully expanded leaf by running the
 * stalk-height strategy once for each living tiller. Estimate puts each tiller's stalk height and
 * top expanded leaf length into plant-level fields, calls the child's Update, and copies the
 * child's stalk heights back into that tiller. The tiller whose ID is 1 supplies the canopy
 * height. One child instance is shared by the parameter pass-throughs, the modelling options and
 * the condition checks, and the condition checks run the child's checks before their own.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Canegro;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{

	/// <summary>
	/// 	Computes the height of the crop. This property is used by the UpSc cassava model.
	/// </summary>
	public class PlantHeightC : IStrategyCane
	{

		/// <summary>
		/// Stays null until InitializeLogs runs in the constructor.
		/// </summary>
		PublisherData _publisherData;
		ModellingOptionsManager _modellingOptionsManager;
		/// <summary>
		/// Created at field initialization, so it already exists when the constructor body wraps
		/// its parameters. This one instance receives every parameter value and every per-tiller
		/// Update call.
		/// </summary>
		StalkHeight _childStrategy1 = new StalkHeight();

		public PlantHeightC()
		{
			//Create Modelling Options
			ModellingOptions newModellingOptions = new ModellingOptions();

			#region << Set the VarInfo parameters >>
			// This strategy keeps no parameters of its own. Each entry points at the child by
			// parameter name, so the options manager reads and writes the child's values.
			newModellingOptions.Parameters = new List<VarInfo>()
					{
						new CompositeStrategyVarInfo(_childStrategy1, "FractionOfPlantElongationAttributableToStalkElongation"),
						new CompositeStrategyVarInfo(_childStrategy1, "LeafAngle")
					};
			#endregion

			#region << Set the properties description >>
			// Both inputs are per-tiller values: Estimate reads them and TestPreConditions
			// range-checks them.
			List<PropertyDescription> Inputs = new List<PropertyDescription>()
					{
						//Inputs
						new PropertyDescription() {DomainClassType = typeof(States), PropertyName = "NumOfNoMoreExpandingLeaves", PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.NumOfNoMoreExpandingLeaves.ValueType.TypeForCurrentValue, PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.NumOfNoMoreExpandingLeaves},
						new PropertyDescription() {DomainClassType = typeof(States), PropertyName = "LeafLength", PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength.ValueType.TypeForCurrentValue, PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength}
					};

			// CanopyHeight is written only for the tiller with ID 1.
			// LengthOfHighestTotalExpandedLeaf is rewritten for every living tiller.
			List<PropertyDescription> Outputs = new List<PropertyDescription>()
					{
						//Outputs
						new PropertyDescription() {DomainClassType = typeof(States), PropertyName = "LengthOfHighestTotalExpandedLeaf", PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LengthOfHighestTotalExpandedLeaf.ValueType.TypeForCurrentValue, PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LengthOfHighestTotalExpandedLeaf},
						new PropertyDescription() {DomainClassType = typeof(States), PropertyName = "CanopyHeight", PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.CanopyHeight.ValueType.TypeForCurrentValue, PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.CanopyHeight}
					};

			// Names the child by full type name so dependency management knows this composite
			// needs it.
			List<string> AssociatedStrategies = new List<string>() { typeof(StalkHeight).FullName };
			#endregion

			#region << Assign the modelling options >>
			newModellingOptions.Inputs = Inputs;
			newModellingOptions.Outputs = Outputs;
			newModellingOptions.AssociatedStrategies = AssociatedStrategies;

			//Assign them to the modelling options managet, so they can be retrieved by the MEF which will be reponsible for the dependency management
			_modellingOptionsManager = new ModellingOptionsManager(newModellingOptions);
			#endregion

			//Perform initializations..
			InitializeComponent();
			// Must run in the constructor because PublisherData returns the field as is.
			InitializeLogs();
		}

		#region IStrategy Members

			public string Description
			{
                get
                {
                    return "This property is used by the UpSc cassava model.";
                }
            }

			public string URL
			{
                get
                {
                    return "undefined";
                }
            }

			public string Domain
			{
                get
                {
                    return "cassandracasenew";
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
			/// A new empty list is built on each call, so no caller shares or changes another's
			/// list.
			/// </summary>
			public IList<int> TimeStep
			{
				get
				{
					//Daily day time step
					IList<int> Months = new List<int>();
					return Months;
				}
			}
		#endregion

		#region IAnnotatable Members

		private void InitializeLogs()
		{
			// All three entries carry the same link.
			_publisherData = new PublisherData();
			_publisherData.Add("Reference", "http://models.example/Wiki_Scenari");
			_publisherData.Add("Changelog", "http://models.example/Wiki_Scenari");
			_publisherData.Add("Source", "http://models.example/Wiki_Scenari");
		}

		#endregion

		#region IStrategyCane Members

		/// <summary>
		/// PublisherData contains all informations associated with version control
		/// </summary>
		public PublisherData PublisherData
		{
			get { return _publisherData; }
		}

		public ModellingOptionsManager ModellingOptionsManager
		{
			get { return _modellingOptionsManager; }
		}

		#endregion

		#region Get Strategy Domain Classes Types

		/// <summary>
		/// The order follows the parameter order of Update. States is listed twice, once for states
		/// and once for states1.
		/// </summary>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			//INPUTS
			List<Type> _DomainClasses = new List<Type>();
			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));

			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
			_DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));

			_DomainClasses.Add(typeof(ActEvents));
			return _DomainClasses;
		}

		#endregion

		#region << Exposed Variables >>

		/// <summary>
		/// A pure pass-through with no copy here: the value lives in the child, so setting it here
		/// changes the child directly.
		/// </summary>
		public double FractionOfPlantElongationAttributableToStalkElongation
		{
			get
			{
				return _childStrategy1.FractionOfPlantElongationAttributableToStalkElongation;
			}
			set
			{
				_childStrategy1.FractionOfPlantElongationAttributableToStalkElongation = value;
			}
		}

		public double LeafAngle
		{
			get
			{
				return _childStrategy1.LeafAngle;
			}
			set
			{
				_childStrategy1.LeafAngle = value;
			}
		}

		#endregion

		#region << Set Parameters Default value >>

		/// <summary>
		/// Resets the manager's parameters first, then the child's.
		/// </summary>
		public void SetParametersDefaultValue()
		{
			_modellingOptionsManager.SetParametersDefaultValue();
			_childStrategy1.SetParametersDefaultValue();
		}


		#endregion

		#region << Initialize Component >>

		private static void InitializeComponent()
		{
		}

		#endregion

		#region Set Exposed Variable Info

		/// <summary>
		/// Static and returns the child's VarInfo, so both strategies describe this parameter with
		/// the same object.
		/// </summary>
		public static VarInfo FractionOfPlantElongationAttributableToStalkElongationVarInfo
		{
			get
			{
				return StalkHeight.FractionOfPlantElongationAttributableToStalkElongationVarInfo;
			}
		}

		public static VarInfo LeafAngleVarInfo
		{
			get
			{
				return StalkHeight.LeafAngleVarInfo;
			}
		}

		#endregion

		#region << Test Post Pre Conditions>>

		/// <summary>
		/// Test Post Conditions
		/// </summary>
		/// <param name="rates"></param>
		/// <param name="states"></param>
		/// <param name="auxiliary"></param>
		/// <param name="states1"></param>
		/// <param name="exogenous"></param>
		/// <param name="ratesexternal"></param>
		/// <param name="statesexternal"></param>
		/// <param name="callID"></param>
		/// <returns></returns>
		public string TestPostConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
		{
			// Output values are first copied into the shared static VarInfo objects, because the
			// range conditions below are built from those VarInfo objects and not from states1.
			// Any exception is rethrown with the original kept as the inner exception.
			try
			{
				// update varinfo values
				JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LengthOfHighestTotalExpandedLeaf.CurrentValue = states1.LengthOfHighestTotalExpandedLeaf;
				JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.CanopyHeight.CurrentValue = states1.CanopyHeight;

				ConditionsCollection localConditions = new ConditionsCollection();
				Preconditions localPre = new Preconditions();

				RangeBasedCondition r0 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LengthOfHighestTotalExpandedLeaf);
				// A variable is checked only when its value type is one the range condition
				// supports. Otherwise it is left out of the collection without notice.
				if (r0.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LengthOfHighestTotalExpandedLeaf.ValueType))
				{
					localConditions.AddCondition(r0);
				}
				RangeBasedCondition r1 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.CanopyHeight);
				if (r1.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.CanopyHeight.ValueType))
				{
					localConditions.AddCondition(r1);
				}

				string mystring="";
				// The child gets this class's name as its callID, not the caller's callID. An
				// empty string from the child means it reported nothing.
				mystring += "" + _childStrategy1.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, this.GetType().Name) + "";
				if (mystring != "")
				{
					localPre.TestsOut(mystring, true, "Check postconditions of child strategy n 1: ");
				}

				// Only this strategy's own verification text is returned. The child's text is
				// reported through TestsOut but not included in the result.
				string mycondition = localPre.VerifyPostconditions(localConditions, callID);
				if (!String.IsNullOrEmpty(mycondition))
				{
					localPre.TestsOut(mycondition, true, "Check postconditions of strategy: " + GetType().Name);
				}
				return mycondition;
			}
			catch (Exception ex)
			{
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + ", PostConditions might not be working properly.";
				throw new Exception(mystringerror, ex);
			}
		}

		/// <summary>
		/// Test Pre Conditions
		/// </summary>
		/// <param name="rates"></param>
		/// <param name="states"></param>
		/// <param name="auxiliary"></param>
		/// <param name="states1"></param>
		/// <param name="exogenous"></param>
		/// <param name="ratesexternal"></param>
		/// <param name="statesexternal"></param>
		/// <param name="callID"></param>
		/// <returns></returns>
		public string TestPreConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
		{
			try
			{
			ConditionsCollection localConditions = new ConditionsCollection();
			Preconditions localPre = new Preconditions();

			// Walks the tillers of states, not states1, and adds one condition per tiller. The
			// shared VarInfo current value is overwritten on each pass before its condition is
			// built.
			for (int i = 0;i < states.TillerStates.Count; ++i)
			{
				JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.NumOfNoMoreExpandingLeaves.CurrentValue = states.TillerStates[i].NumOfNoMoreExpandingLeaves;
				RangeBasedCondition r0 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.NumOfNoMoreExpandingLeaves);
				if (r0.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.NumOfNoMoreExpandingLeaves.ValueType))
				{
					localConditions.AddCondition(r0);
				}

				// The guard keeps a zero leaf count from indexing leaf -1.
				if (states.TillerStates[i].NumOfNoMoreExpandingLeaves > 0)
				{
					// The checked leaf is the last one that has stopped expanding. For example, a
					// count of 3 reads LeafStates[2].
					JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength.CurrentValue = states.TillerStates[i].LeafStates[states.TillerStates[i].NumOfNoMoreExpandingLeaves - 1].LeafLength;
					RangeBasedCondition r1 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength);
					if (r1.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.LeafLength.ValueType))
					{
						localConditions.AddCondition(r1);
					}
				}
			}

			string mystring="";
			// As in TestPostConditions, the child runs first and reports on its own, and its
			// result is not part of the return value.
			mystring += "" + _childStrategy1.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, this.GetType().Name) + "";
			if (mystring != "")
			{
				localPre.TestsOut(mystring, true, "Check preconditions of child strategy n 1: ");
			}

			// The result is empty when every added condition holds.
			string mycondition = localPre.VerifyPreconditions(localConditions, callID);
			if (!String.IsNullOrEmpty(mycondition))
			{
				localPre.TestsOut(mycondition, true, "Check preconditions of strategy: "+GetType().Name);
			}
			return mycondition;
			}
			catch (Exception ex)
			{
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + ", PreConditions might not be working properly.";
				throw new Exception(mystringerror, ex);
			}
		}

		#endregion

		#region << Update >>

		public void Update(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
		{
			try
			{
				Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			}
			catch (Exception ex)
			{
				// The message carries the inner exception's type and text, and the original is
				// kept as the inner exception.
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + " in the method Update, possible cause (" + ex.GetType().FullName + "): " + ex.Message;
				throw new Exception(mystringerror, ex);
			}
		}

        public void Estimate(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
		{
			// i runs from 1 to Count and every access uses i - 1. For example, 3 tillers give
			// indexes 0, 1 and 2. auxiliary.TillerAuxiliary and states.TillerStates are read at
			// the same positions, so they need at least as many entries as states1.TillerStates.
			for (int i = 1; i < states1.TillerStates.Count + 1; ++i)
			{
				// Dead tillers are skipped, and their entries in states1 are not touched by this
				// call.
				if	(auxiliary.TillerAuxiliary[i - 1].IsTillerAlive)
				{
					// The child receives only the plant-level objects. Each tiller's values are
					// therefore placed in plant-level fields before the call and read back from
					// them after it. Here the tiller's stalk height from states fills that slot.
					states.StalkHeight = states.TillerStates[i - 1].StalkHeight;
					// With no leaves finished, the highest expanded leaf length is set to zero
					// instead of reading the leaf list.
					if (states1.TillerStates[i - 1].NumOfNoMoreExpandingLeaves > 0)
					{
						// The count converts to a zero-based index. For example, 4 finished leaves
						// gives index 3, the fourth leaf.
						int myindexofleaf = states1.TillerStates[i - 1].NumOfNoMoreExpandingLeaves - 1;
						states1.LengthOfHighestTotalExpandedLeaf = states1.TillerStates[i - 1].LeafStates[myindexofleaf].LeafLength;
					}
					else
					{
						states1.LengthOfHighestTotalExpandedLeaf = 0;
					}

					// Must come after both values above are in place and before the copies below,
					// or the child would work on another tiller's values.
					_childStrategy1.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
					// Stores the child's plant-level results on this tiller before the next tiller
					// overwrites them.
					states1.TillerStates[i - 1].StalkHeight = states1.StalkHeight;
					states1.TillerStates[i - 1].StalkHeightIncludingHighestTotalExpandedLeaf = states1.StalkHeightIncludingHighestTotalExpandedLeaf;
					// Only the tiller with ID 1 sets CanopyHeight. If that tiller is dead, this
					// call leaves CanopyHeight unchanged. After the loop,
					// LengthOfHighestTotalExpandedLeaf holds the value from the last living
					// tiller.
					if	(auxiliary.TillerAuxiliary[i - 1].TillerID == 1)
					{
						states1.CanopyHeight = states1.StalkHeightIncludingHighestTotalExpandedLeaf;
					}
				}
			}
		}

		#endregion
	}
}
