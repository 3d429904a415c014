/*
 * Bundles root growth and plant height into one strategy that runs the two child strategies one
 * after the other on the same rate, state, auxiliary, exogenous, external and event objects. It
 * owns one instance of each child. Its seven parameters are properties that read and write the
 * children's values directly, and its parameter metadata and static VarInfos come from the
 * children. The constructor builds the parameter list from the already-created children, then the
 * options manager, then the publisher data. Condition checks run the children's checks first, log
 * their messages, and return only the composite's own result; errors are rethrown with the class
 * name added.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
	/// <summary>
	/// Growth in size of the crop: root growth (depth and length density per soil layer) followed
	/// by plant height (stalk heights per tiller and canopy height).
	/// </summary>
	public class SizeGrowthC : IStrategyCane
	{
		/// <summary>
		/// Set once by InitializeLogs at the end of the constructor; the PublisherData property
		/// hands out this same object.
		/// </summary>
		PublisherData _publisherData;
		/// <summary>
		/// Created once in the constructor from the options built there; SetParametersDefaultValue
		/// resets through it before the children reset themselves.
		/// </summary>
		ModellingOptionsManager _modellingOptionsManager;
		/// <summary>
		/// Field initializers run before the constructor body, so the children already exist when
		/// the composite parameter VarInfos are built from them.
		/// </summary>
		RootGrowthC _childStrategy1 = new RootGrowthC();
		/// <summary>
		/// Each composite instance owns its own pair of children, and every exposed property,
		/// reset, check and Update call goes to these two objects.
		/// </summary>
		PlantHeightC _childStrategy2 = new PlantHeightC();

		public SizeGrowthC()
		{
			//Create Modelling Options
			ModellingOptions newModellingOptions = new ModellingOptions();

			#region << Set the VarInfo parameters >>
			// This strategy has no parameters of its own. Every entry points at a child's
			// parameter.
			newModellingOptions.Parameters = new List<VarInfo>()
					{
						new CompositeStrategyVarInfo(_childStrategy1, "RootDepthIncreasePerGrowingDegreeDay"),
						new CompositeStrategyVarInfo(_childStrategy1, "BaseTemperatureForRootExtension"),
						new CompositeStrategyVarInfo(_childStrategy1, "CutOffTemperatureForRootExtension"),
						new CompositeStrategyVarInfo(_childStrategy1, "MaxRootLengthDensity"),
						new CompositeStrategyVarInfo(_childStrategy1, "MinRootLengthDensity"),
						new CompositeStrategyVarInfo(_childStrategy2, "FractionOfPlantElongationAttributableToStalkElongation"),
						new CompositeStrategyVarInfo(_childStrategy2, "LeafAngle")
					};
			#endregion

			#region << Assign the modelling options >>
			// Inputs and outputs are those of the children.
			newModellingOptions.Inputs = new List<PropertyDescription>();
			newModellingOptions.Outputs = new List<PropertyDescription>();
			// Names the two children by full type name, in the same order that Estimate runs them.
			newModellingOptions.AssociatedStrategies = new List<string>() { typeof(RootGrowthC).FullName, typeof(PlantHeightC).FullName };

			// The manager receives the list above, so its parameters are the composite entries
			// rather than values held by this class.
			_modellingOptionsManager = new ModellingOptionsManager(newModellingOptions);
			#endregion

			// Runs last and reads only Description and Domain, which are fixed strings, so it does
			// not depend on the children.
			InitializeLogs();
		}

		#region IStrategy Members

		public string Description
		{
			// Also copied into PublisherData under the key "Description" when the object is built.
			get { return "Root growth and plant height"; }
		}

		public string URL
		{
			get { return ""; }
		}

		public string Domain
		{
			get { return "Canegro"; }
		}

		public string ModelType
		{
			get { return ""; }
		}

		public bool IsContext
		{
			get { return false; }
		}

		public IList<int> TimeStep
		{
			get
			{
				// A new empty list on each call, so a caller that changes it does not change what
				// the next caller gets.
				IList<int> Months = new List<int>();
				return Months;
			}
		}
		#endregion

		#region IAnnotatable Members

		/// <summary>
		/// Called only from the constructor; it records the two fixed strings under the keys
		/// "Description" and "Domain".
		/// </summary>
		private void InitializeLogs()
		{
			_publisherData = new PublisherData();
			_publisherData.Add("Description", this.Description);
			_publisherData.Add("Domain", this.Domain);
		}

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

		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			// The list has eight entries with States twice. They follow the argument order of
			// Update: Rates, States, Auxiliary, States, Exogenous, RatesExternal, StatesExternal,
			// ActEvents.
			List<Type> _DomainClasses = new List<Type>();
			_DomainClasses.Add(typeof(Rates));
			_DomainClasses.Add(typeof(States));
			_DomainClasses.Add(typeof(Auxiliary));
			_DomainClasses.Add(typeof(States));
			_DomainClasses.Add(typeof(Exogenous));
			_DomainClasses.Add(typeof(RatesExternal));
			_DomainClasses.Add(typeof(StatesExternal));
			_DomainClasses.Add(typeof(ActEvents));
			return _DomainClasses;
		}

		#endregion

		#region << Exposed Variables >>

		/// <summary>
		/// The values are stored only in the children. Setting one here changes the child's
		/// parameter directly.
		/// </summary>
		public double RootDepthIncreasePerGrowingDegreeDay
		{
			get { return _childStrategy1.RootDepthIncreasePerGrowingDegreeDay; }
			set { _childStrategy1.RootDepthIncreasePerGrowingDegreeDay = value; }
		}

		public double BaseTemperatureForRootExtension
		{
			get { return _childStrategy1.BaseTemperatureForRootExtension; }
			set { _childStrategy1.BaseTemperatureForRootExtension = value; }
		}

		public double CutOffTemperatureForRootExtension
		{
			get { return _childStrategy1.CutOffTemperatureForRootExtension; }
			set { _childStrategy1.CutOffTemperatureForRootExtension = value; }
		}

		public double MaxRootLengthDensity
		{
			get { return _childStrategy1.MaxRootLengthDensity; }
			set { _childStrategy1.MaxRootLengthDensity = value; }
		}

		public double MinRootLengthDensity
		{
			get { return _childStrategy1.MinRootLengthDensity; }
			set { _childStrategy1.MinRootLengthDensity = value; }
		}

		public double FractionOfPlantElongationAttributableToStalkElongation
		{
			get { return _childStrategy2.FractionOfPlantElongationAttributableToStalkElongation; }
			set { _childStrategy2.FractionOfPlantElongationAttributableToStalkElongation = value; }
		}

		public double LeafAngle
		{
			get { return _childStrategy2.LeafAngle; }
			set { _childStrategy2.LeafAngle = value; }
		}

		#endregion

		#region << Set Parameters Default value >>

		public void SetParametersDefaultValue()
		{
			// The children's own resets run after the composite's manager, so wherever both write
			// the same value, the child's result is the one that remains.
			_modellingOptionsManager.SetParametersDefaultValue();
			_childStrategy1.SetParametersDefaultValue();
			_childStrategy2.SetParametersDefaultValue();
		}

		#endregion

		#region Set Exposed Variable Info

		/// <summary>
		/// These return the children's static VarInfos, whose Name is the property name, so the
		/// composites above can bind through them.
		/// </summary>
		public static VarInfo RootDepthIncreasePerGrowingDegreeDayVarInfo { get { return RootGrowthC.RootDepthIncreasePerGrowingDegreeDayVarInfo; } }
		public static VarInfo BaseTemperatureForRootExtensionVarInfo { get { return RootGrowthC.BaseTemperatureForRootExtensionVarInfo; } }
		public static VarInfo CutOffTemperatureForRootExtensionVarInfo { get { return RootGrowthC.CutOffTemperatureForRootExtensionVarInfo; } }
		public static VarInfo MaxRootLengthDensityVarInfo { get { return RootGrowthC.MaxRootLengthDensityVarInfo; } }
		public static VarInfo MinRootLengthDensityVarInfo { get { return RootGrowthC.MinRootLengthDensityVarInfo; } }
		public static VarInfo FractionOfPlantElongationAttributableToStalkElongationVarInfo { get { return PlantHeightC.FractionOfPlantElongationAttributableToStalkElongationVarInfo; } }
		public static VarInfo LeafAngleVarInfo { get { return PlantHeightC.LeafAngleVarInfo; } }

		#endregion

		#region << Test Post Pre Conditions>>

		/// <summary>
		/// The children's messages are reported through TestsOut; only this strategy's own check,
		/// which has no conditions, is returned.
		/// </summary>
		public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				// Nothing is ever added to this collection, so the verify call below has no
				// condition of this strategy to test.
				ConditionsCollection localConditions = new ConditionsCollection();
				Preconditions localPre = new Preconditions();
				string mystring = "";
				// Each child gets its own class name as callID instead of the caller's, so its
				// messages name the child. The two texts are joined with no separator.
				mystring += _childStrategy1.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootGrowthC");
				mystring += _childStrategy2.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "PlantHeightC");
				// Reported only when some child produced text; when both children return empty
				// strings, nothing is logged here.
				if (mystring != "")
				{
					localPre.TestsOut(mystring, true, "Check postconditions of child strategies: ");
				}
				string mycondition = localPre.VerifyPostconditions(localConditions, callID);
				// A non-empty result from this strategy's own check is logged under a title with
				// the class name, separately from the children's block.
				if (!String.IsNullOrEmpty(mycondition))
				{
					localPre.TestsOut(mycondition, true, "Check postconditions of strategy: " + GetType().Name);
				}
				return mycondition;
			}
			catch (Exception ex)
			{
				// Any failure, whether from a child or from logging, is rethrown as a plain
				// Exception naming this class, with the original kept as InnerException.
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + ", PostConditions might not be working properly.";
				throw new Exception(mystringerror, ex);
			}
		}

		/// <summary>
		/// Same steps as TestPostConditions but with the precondition checks: children first, each
		/// under its class name as callID. Their joined text is logged, and only this strategy's
		/// own result, from an empty condition collection, is returned.
		/// </summary>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
		{
			try
			{
				ConditionsCollection localConditions = new ConditionsCollection();
				Preconditions localPre = new Preconditions();
				string mystring = "";
				mystring += _childStrategy1.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootGrowthC");
				mystring += _childStrategy2.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "PlantHeightC");
				if (mystring != "")
				{
					localPre.TestsOut(mystring, true, "Check preconditions of child strategies: ");
				}
				string mycondition = localPre.VerifyPreconditions(localConditions, callID);
				if (!String.IsNullOrEmpty(mycondition))
				{
					localPre.TestsOut(mycondition, true, "Check preconditions of strategy: " + GetType().Name);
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

		/// <summary>
		/// Delegates everything to Estimate. The rethrown message adds the caught exception's type
		/// name and message to this class name and keeps the exception as InnerException.
		/// </summary>
		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			try
			{
				Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			}
			catch (Exception ex)
			{
				string mystringerror = "An exception is occured during the execution of an operation in the transformation " + GetType().Name + " in the method Update, possible cause (" + ex.GetType().FullName + "): " + ex.Message;
				throw new Exception(mystringerror, ex);
			}
		}

		/// <summary>
		/// The two children share no data; root growth runs first only to follow the parameter
		/// order. Both need the day's partitioning, stresses, elongation rate and tiller/leaf lists,
		/// so this strategy runs after those sub-models.
		/// </summary>
		public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
			// Each child's Update, not its Estimate, is called. Both children are given the same
			// eight objects this method received, in the same argument order.
			_childStrategy1.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
			_childStrategy2.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
		}

		#endregion
	}
}
