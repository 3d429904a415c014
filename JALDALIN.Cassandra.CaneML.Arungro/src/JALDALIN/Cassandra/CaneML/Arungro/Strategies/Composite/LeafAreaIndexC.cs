/*
 * Combines one PlantElongation instance and one LeafAreaPerTillerC instance into one strategy that
 * updates plant elongation, runs the per-tiller leaf area model for every tiller, and sums the
 * tiller results into canopy-level green and total leaf area index plus a cohort count in states1.
 * The constructor registers the two inner instances' parameters as this strategy's own and
 * declares three outputs on States. Update calls Estimate, which runs elongation first and then
 * the tiller loop. Auxiliary.TillerID is shared state: each loop here sets it before calling the
 * tiller model, which reads it to pick the tiller to work on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;
using App.Attributes;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
	public class LeafAreaIndexC : IStrategyCane
	{
		public string Description
		{
			get
			{
                return "GreenLeafAreaIndex and TotalLeafAreaIndex all belonging to a single tiller; "
					 + "to be used in the Container Strategy.";
			}
		}

		public string URL
		{
			get
			{
						return "http://repository.example/arungro/commits/master";
			}
		}

		public string Domain
		{
			get
			{
                return "General;Initial;Canegro;Dry Leaf Fraction";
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
		/// Returns a new, empty list on every call, so callers can change it without affecting this
		/// strategy.
		/// </summary>
		public IList<int> TimeStep
		{
			get
			{
				IList<int> retValue = new List<int>();

				return retValue;
			}
		}

		#region Attributes

		/// <summary>
		/// Stays null until SetPublisherData runs at the end of the constructor; the PublisherData
		/// property returns this field as is.
		/// </summary>
		private PublisherData publisherData;

		/// <summary>
		/// Replaces any earlier publisher data with a new object holding three key/value pairs
		/// taken from the string pool.
		/// </summary>
		private void SetPublisherData()
		{
			publisherData = new PublisherData();
			publisherData.Add(StringPool.GetString(275), StringPool.GetString(3439));
			publisherData.Add(StringPool.GetString(345), StringPool.GetString(3558));
			publisherData.Add(StringPool.GetString(354), StringPool.GetString(3577));
		}

		#endregion

		#region Properties

		public PublisherData PublisherData
		{
			get 
			{ 
				return publisherData; 
			}
		}

		/// <summary>
		/// Exposes the manager built in the constructor from the parameter, input, output and
		/// associated-strategy lists declared there.
		/// </summary>
		public ModellingOptionsManager ModellingOptionsManager
		{get{return modellingOptionsManager;}}

		#endregion

		#region CustomAttributes

		private ModellingOptionsManager modellingOptionsManager;
        /// <summary>
        /// The two inner strategies this class owns. Each wrapped parameter property, each
        /// CompositeStrategyVarInfo and each update call goes through these same instances. Field
        /// initializers run before the constructor body, so both already exist when the parameter
        /// list binds to them.
        /// </summary>
        PlantElongation plantElongationB = new PlantElongation();
        LeafAreaPerTillerC leafAreaPerTillerB = new LeafAreaPerTillerC();
        
		#endregion

		#region Constructors

		public LeafAreaIndexC()
		{
			ModellingOptions modellingOptions = new ModellingOptions();
			// Each entry binds a parameter name to the inner instance that owns it. Two names go
			// to plantElongationB and the other nineteen go to leafAreaPerTillerB. Each name
			// matches a pass-through property declared below.
			List<VarInfo> paramList = new List<VarInfo>();
            VarInfo parameterVarInfo;
            parameterVarInfo = new CompositeStrategyVarInfo(plantElongationB, "UnstressedPlantExtensionRate");
			paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(plantElongationB, "BaseTemperatureForPlantExtension");
			paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "BaseTemperatureForLeafEmission");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "CutOffTemperatureForLeafEmission");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaximumNumberOfExpandingLeaves");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "LeafIDAboveWhichLeafAreaIsLimited");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafArea1");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafArea2");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafArea3");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafLengthPerLeafNumber1");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafLengthPerLeafNumber2");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafLengthPerLeafNumber3");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafWidthPerLeafNumber1");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafWidthPerLeafNumber2");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaxLeafWidthPerLeafNumber3");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "PhyllocronIntervalBelowSwitchNumber");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "PhyllocronIntervalAboveSwitchNumber");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "LeafNumberAtPhyllocronSwitch");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaximumNumberOfGreenLeavesUnderWellWaterConditions");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "NumberOfLeavesPerShootSenescedPer100StressDays");
            paramList.Add(parameterVarInfo);
            parameterVarInfo = new CompositeStrategyVarInfo(leafAreaPerTillerB, "MaximumNumberOfLeavesPerTiller");
            paramList.Add(parameterVarInfo);
			modellingOptions.Parameters = paramList;
			// The input list stays empty; the inner strategies read their own inputs when they are
			// called.
			List<PropertyDescription> inputsList = new List<PropertyDescription>();
			modellingOptions.Inputs = inputsList;
			// The three outputs are the aggregates that Estimate writes to states1. Each takes its
			// type and metadata from the matching StatesVarInfo entry, so the declared type
			// follows that entry's value type.
			List<PropertyDescription> outputsList = new List<PropertyDescription>();
			PropertyDescription propertyDescription;
			propertyDescription = new PropertyDescription();
			propertyDescription.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
			propertyDescription.PropertyName = "GreenLeafAreaIndex";
			propertyDescription.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.GreenLeafAreaIndex.ValueType.TypeForCurrentValue;
            propertyDescription.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.GreenLeafAreaIndex;
			outputsList.Add(propertyDescription);
			propertyDescription = new PropertyDescription();
			propertyDescription.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
			propertyDescription.PropertyName = "TotalLeafAreaIndex";
			propertyDescription.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalLeafAreaIndex.ValueType.TypeForCurrentValue;
			propertyDescription.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalLeafAreaIndex;
			outputsList.Add(propertyDescription);
			propertyDescription = new PropertyDescription();
            propertyDescription.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
			propertyDescription.PropertyName = "TotalNumberOfCohorts";
			propertyDescription.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalNumberOfCohorts.ValueType.TypeForCurrentValue;
			propertyDescription.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.TotalNumberOfCohorts;
			outputsList.Add(propertyDescription);
			modellingOptions.Outputs = outputsList;
			// Records the full type names of both inner strategies so the manager knows which
			// strategies this composite contains.
			List<string> associatedStrategies = new List<string>();
			associatedStrategies.Add(typeof(PlantElongation).FullName);
			associatedStrategies.Add(typeof(LeafAreaPerTillerC).FullName);
			modellingOptions.AssociatedStrategies = associatedStrategies;
            // Built after every list has been assigned, so the manager sees the complete options.
            modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
			InitializeLogging();

			// Runs last in the constructor, so PublisherData is null while the earlier steps run.
			SetPublisherData();
		}

		#endregion

		#region Domain classes

		/// <summary>
		/// Returns the domain types in the same order as the parameters of Update and Estimate.
		/// States appears in both the second and the fourth position because those methods take a
		/// current states object and a states1 object.
		/// </summary>
		public IEnumerable<Type> GetStrategyDomainClassesTypes()
		{
			List<Type> domainClasses = new List<Type>();
			domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
			domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
			domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
			domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
            domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
            domainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
            domainClasses.Add(typeof(ActEvents));
			
			return domainClasses;
		}

		#endregion

		#region Model parameters

        /// <summary>
        /// From here on, each parameter property only reads or writes the matching property on the
        /// owning inner instance and has no storage of its own. A value set here is therefore
        /// exactly what that inner strategy uses in its next update.
        /// </summary>
        public double UnstressedPlantExtensionRate
        {
            get { return plantElongationB.UnstressedPlantExtensionRate; }
            set { plantElongationB.UnstressedPlantExtensionRate = value; }
        }
        public double BaseTemperatureForPlantExtension
        {
            get { return plantElongationB.BaseTemperatureForPlantExtension; }
            set { plantElongationB.BaseTemperatureForPlantExtension = value; }
        }
        public double BaseTemperatureForLeafEmission
        {
            get { return leafAreaPerTillerB.BaseTemperatureForLeafEmission; }
            set { leafAreaPerTillerB.BaseTemperatureForLeafEmission = value; }
        }
        public double CutOffTemperatureForLeafEmission
        {
            get { return leafAreaPerTillerB.CutOffTemperatureForLeafEmission; }
            set { leafAreaPerTillerB.CutOffTemperatureForLeafEmission = value; }
        }
        public int MaximumNumberOfExpandingLeaves
        {
            get { return leafAreaPerTillerB.MaximumNumberOfExpandingLeaves; }
            set { leafAreaPerTillerB.MaximumNumberOfExpandingLeaves = value; }
        }
        public int LeafIDAboveWhichLeafAreaIsLimited
        {
            get { return leafAreaPerTillerB.LeafIDAboveWhichLeafAreaIsLimited; }
            set { leafAreaPerTillerB.LeafIDAboveWhichLeafAreaIsLimited = value; }
        }
        public double MaxLeafArea1
        {
            get { return leafAreaPerTillerB.MaxLeafArea1; }
            set { leafAreaPerTillerB.MaxLeafArea1 = value; }
        }
        public double MaxLeafArea2
        {
            get { return leafAreaPerTillerB.MaxLeafArea2; }
            set { leafAreaPerTillerB.MaxLeafArea2 = value; }
        }
        public double MaxLeafArea3
        {
            get { return leafAreaPerTillerB.MaxLeafArea3; }
            set { leafAreaPerTillerB.MaxLeafArea3 = value; }
        }
        public double MaxLeafLengthPerLeafNumber1
        {
            get { return leafAreaPerTillerB.MaxLeafLengthPerLeafNumber1; }
            set { leafAreaPerTillerB.MaxLeafLengthPerLeafNumber1 = value; }
        }
        public double MaxLeafLengthPerLeafNumber2
        {
            get { return leafAreaPerTillerB.MaxLeafLengthPerLeafNumber2; }
            set { leafAreaPerTillerB.MaxLeafLengthPerLeafNumber2 = value; }
        }
        public double MaxLeafLengthPerLeafNumber3
        {
            get { return leafAreaPerTillerB.MaxLeafLengthPerLeafNumber3; }
            set { leafAreaPerTillerB.MaxLeafLengthPerLeafNumber3 = value; }
        }
        public double MaxLeafWidthPerLeafNumber1
        {
            get { return leafAreaPerTillerB.MaxLeafWidthPerLeafNumber1; }
            set { leafAreaPerTillerB.MaxLeafWidthPerLeafNumber1 = value; }
        }
        public double MaxLeafWidthPerLeafNumber2
        {
            get { return leafAreaPerTillerB.MaxLeafWidthPerLeafNumber2; }
            set { leafAreaPerTillerB.MaxLeafWidthPerLeafNumber2 = value; }
        }
        public double MaxLeafWidthPerLeafNumber3
        {
            get { return leafAreaPerTillerB.MaxLeafWidthPerLeafNumber3; }
            set { leafAreaPerTillerB.MaxLeafWidthPerLeafNumber3 = value; }
        }
        public double PhyllocronIntervalBelowSwitchNumber
        {
            get { return leafAreaPerTillerB.PhyllocronIntervalBelowSwitchNumber; }
            set { leafAreaPerTillerB.PhyllocronIntervalBelowSwitchNumber = value; }
        }
        public double PhyllocronIntervalAboveSwitchNumber
        {
            get { return leafAreaPerTillerB.PhyllocronIntervalAboveSwitchNumber; }
            set { leafAreaPerTillerB.PhyllocronIntervalAboveSwitchNumber = value; }
        }
        public int LeafNumberAtPhyllocronSwitch
        {
            get { return leafAreaPerTillerB.LeafNumberAtPhyllocronSwitch; }
            set { leafAreaPerTillerB.LeafNumberAtPhyllocronSwitch = value; }
        }
        public int MaximumNumberOfGreenLeavesUnderWellWaterConditions
        {
            get { return leafAreaPerTillerB.MaximumNumberOfGreenLeavesUnderWellWaterConditions; }
            set { leafAreaPerTillerB.MaximumNumberOfGreenLeavesUnderWellWaterConditions = value; }
        }
        public int NumberOfLeavesPerShootSenescedPer100StressDays
        {
            get { return leafAreaPerTillerB.NumberOfLeavesPerShootSenescedPer100StressDays; }
            set { leafAreaPerTillerB.NumberOfLeavesPerShootSenescedPer100StressDays = value; }
        }
        public int MaximumNumberOfLeavesPerTiller
        {
            get { return leafAreaPerTillerB.MaximumNumberOfLeavesPerTiller; }
            set { leafAreaPerTillerB.MaximumNumberOfLeavesPerTiller = value; }
        }

		#endregion
		
		#region Methods

        /// <summary>
        /// Resets defaults in three places: first through the manager for the parameters registered
        /// on this composite, then directly on each inner strategy. Both inner instances end up
        /// with their own defaults.
        /// </summary>
        public void SetParametersDefaultValue()
		{
            modellingOptionsManager.SetParametersDefaultValue();
           plantElongationB.SetParametersDefaultValue();
           leafAreaPerTillerB.SetParametersDefaultValue();
		}

        private static void InitializeLogging()
        {
        }
        #endregion

        #region VarInfos
        /// <summary>
        /// These static properties return the inner classes' static VarInfo objects directly. This
        /// composite's metadata is therefore the very same objects PlantElongation and
        /// LeafAreaPerTillerC use, not copies.
        /// </summary>
        public static VarInfo UnstressedPlantExtensionRateVarInfo
        {
            get { return PlantElongation.UnstressedPlantExtensionRateVarInfo; }
        }
        public static VarInfo BaseTemperatureForPlantExtensionVarInfo
        {
            get { return PlantElongation.BaseTemperatureForPlantExtensionVarInfo; }
        }
        public static VarInfo BaseTemperatureForLeafEmissionVarInfo
        {
            get { return LeafAreaPerTillerC.BaseTemperatureForLeafEmissionVarInfo; }
        }
        public static VarInfo CutOffTemperatureForLeafEmissionVarInfo
        {
            get { return LeafAreaPerTillerC.CutOffTemperatureForLeafEmissionVarInfo; }
        }
        public static VarInfo MaximumNumberOfExpandingLeavesVarInfo
        {
            get { return LeafAreaPerTillerC.MaximumNumberOfExpandingLeavesVarInfo; }
        }
        public static VarInfo LeafIDAboveWhichLeafAreaIsLimitedVarInfo
        {
            get { return LeafAreaPerTillerC.LeafIDAboveWhichLeafAreaIsLimitedVarInfo; }
        }
        public static VarInfo MaxLeafArea1VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafArea1VarInfo; }
        }
        public static VarInfo MaxLeafArea2VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafArea2VarInfo; }
        }
        public static VarInfo MaxLeafArea3VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafArea3VarInfo; }
        }
        public static VarInfo MaxLeafLengthPerLeafNumber1VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafLengthPerLeafNumber1VarInfo; }
        }
        public static VarInfo MaxLeafLengthPerLeafNumber2VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafLengthPerLeafNumber2VarInfo; }
        }
        public static VarInfo MaxLeafLengthPerLeafNumber3VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafLengthPerLeafNumber3VarInfo; }
        }
        public static VarInfo MaxLeafWidthPerLeafNumber1VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafWidthPerLeafNumber1VarInfo; }
        }
        public static VarInfo MaxLeafWidthPerLeafNumber2VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafWidthPerLeafNumber2VarInfo; }
        }
        public static VarInfo MaxLeafWidthPerLeafNumber3VarInfo
        {
            get { return LeafAreaPerTillerC.MaxLeafWidthPerLeafNumber3VarInfo; }
        }
        public static VarInfo PhyllocronIntervalBelowSwitchNumberVarInfo
        {
            get { return LeafAreaPerTillerC.PhyllocronIntervalBelowSwitchNumberVarInfo; }
        }
        public static VarInfo PhyllocronIntervalAboveSwitchNumberVarInfo
        {
            get { return LeafAreaPerTillerC.PhyllocronIntervalAboveSwitchNumberVarInfo; }
        }
        public static VarInfo LeafNumberAtPhyllocronSwitchVarInfo
        {
            get { return LeafAreaPerTillerC.LeafNumberAtPhyllocronSwitchVarInfo; }
        }
        public static VarInfo MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo
        {
            get { return LeafAreaPerTillerC.MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo; }
        }
        public static VarInfo NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo
        {
            get { return LeafAreaPerTillerC.NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo; }
        }
        public static VarInfo MaximumNumberOfLeavesPerTillerVarInfo
        {
            get { return LeafAreaPerTillerC.MaximumNumberOfLeavesPerTillerVarInfo; }
        }
        
        #endregion VarInfos

		//-------------Reconciled code----------		
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The new output values from states1 are copied into the static VarInfo objects
                // before the conditions are built. The range checks run by VerifyPostconditions
                // then test these values rather than whatever an earlier call left there.
                StatesVarInfo.GreenLeafAreaIndex.CurrentValue = states1.GreenLeafAreaIndex;
                StatesVarInfo.TotalLeafAreaIndex.CurrentValue = states1.TotalLeafAreaIndex;
                StatesVarInfo.TotalNumberOfCohorts.CurrentValue = states1.TotalNumberOfCohorts;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                // A range check is added for an output only when RangeBasedCondition supports that
                // output's value type. Outputs of other types are left unchecked here.
                RangeBasedCondition rbc = new RangeBasedCondition(StatesVarInfo.GreenLeafAreaIndex);
                if( rbc.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.GreenLeafAreaIndex.ValueType) )
                {
                    conditions.AddCondition(rbc);
                }
                rbc = new RangeBasedCondition(StatesVarInfo.TotalLeafAreaIndex);
                if(rbc.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalLeafAreaIndex.ValueType))
                {
                    conditions.AddCondition(rbc);
                }
                rbc = new RangeBasedCondition(StatesVarInfo.TotalNumberOfCohorts);
                if(rbc.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalNumberOfCohorts.ValueType))
                {
                    conditions.AddCondition(rbc);
                }
                // Collects the messages returned by the inner strategies. They are reported
                // separately as warnings and do not change the return value, which comes only from
                // the range checks built above.
                string testMessage = "";
                // Loops over states.TillerStates, not states1, and numbers tillers 1, 2, 3 from
                // the loop position. Estimate instead takes each ID from TillerAuxiliary. After
                // the loop, TillerID is left at the last tiller's number.
                for (int tillerIndex = 0; tillerIndex < states.TillerStates.Count; tillerIndex++)
                {
                    auxiliary.TillerID = tillerIndex + 1; 
                    // Tillers are checked before elongation here, the reverse of the order in
                    // TestPreConditions. Each result string is appended with no separator.
                    testMessage+=this.leafAreaPerTillerB.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(21001));
                }
                testMessage+=this.plantElongationB.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(21161));
                // Inner messages are written out only when at least one inner check returned text.
                if (testMessage != "") preconditions.TestsOut(testMessage, true, "Post condition warimgs-");
                // The result reflects only the three output range conditions; the inner
                // strategies' results have already gone out as warnings.
                string retVal = preconditions.VerifyPostconditions(conditions, callID);
                if (!(string.IsNullOrEmpty(retVal))) preconditions.TestsOut(retVal, true, "Post condition errors :" + this.GetType().Name);
                return(retVal);
            }
            catch (Exception e)
            { 
                // Any failure, including one from an inner strategy, is rethrown as a new
                // exception naming this class and method, with the original kept as the inner
                // exception.
                string errMess = "Method " + this.GetType().Name + ".TestPostConditions exited with exception";
                throw new Exception(errMess, e);
            }
        }
		
		/// <summary>
		/// Checks inputs before an update by running both inner strategies' precondition tests.
		/// Plant elongation goes first, then each tiller in turn. The conditions collection passed
		/// to VerifyPreconditions is always empty, so this class adds no range checks of its own.
		/// </summary>
		public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                string testMessage = "";
                testMessage += this.plantElongationB.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(21161));
                for (int tillerIndex = 0; tillerIndex < states.TillerStates.Count ; tillerIndex++)
                {
                    // Same 1-based numbering as the post-condition loop, driven by
                    // states.TillerStates.Count; TillerID stays at the last tiller's number
                    // afterwards.
                    auxiliary.TillerID = tillerIndex+1;
                    testMessage += this.leafAreaPerTillerB.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(21001));
                }
                // Inner results are concatenated and written out together as warnings, only when
                // there is at least one.
                if (testMessage != "") preconditions.TestsOut(testMessage, true, "Pre condition warnings ");
                string retVal = preconditions.VerifyPreconditions(conditions, callID);
                if (!(string.IsNullOrEmpty(retVal))) preconditions.TestsOut(retVal, true, "Pre condition errors " + this.GetType().Name);
                return(retVal);
            }
            catch (Exception e)
            { 
                string newmessage = "Method " + this.GetType().Name + ".TestPreConditions" + " exited with exception";
                throw new Exception(newmessage, e);
            }			
		}
		
		/// <summary>
		/// Entry point for a time step. It runs Estimate and rethrows any failure as a new
		/// exception whose message carries this class's name plus the original exception's type and
		/// message; the original is kept as the inner exception.
		/// </summary>
		public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
		{
            try
            {
                this.Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch(Exception e)
            {
                throw new Exception("Exception in Strategy " + this.GetType().Name + " Inner Exception: " + e.GetType().FullName + " - message: " + e.Message, e);
            }
        }

        /// <summary>
        /// Elongation is updated before the tiller loop, so leaf area per tiller is computed after
        /// elongation has written its values for this step.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            this.plantElongationB.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);

            // Set values for aggregated state vars
            for (int tillerIndex = 1; tillerIndex < states1.TillerStates.Count + 1; tillerIndex++)
            {
                // The ID comes from the cohort's own TillerAuxiliary entry, not from the loop
                // position. TillerAuxiliary is indexed at the same positions as
                // states1.TillerStates, so it needs at least as many entries. If states1 has no
                // tillers, the loop body never runs and only the cohort count is written.
                auxiliary.TillerID = auxiliary.TillerAuxiliary[tillerIndex-1].TillerID;
                // The tiller model runs on the tiller selected through auxiliary.TillerID, which
                // is why the ID has to be set just before this call.
                this.leafAreaPerTillerB.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                // Only living cohorts add to green leaf area index. Every cohort, alive or not,
                // adds to total leaf area index below.
                if (auxiliary.TillerAuxiliary[tillerIndex - 1].IsTillerAlive)
                {
                    // Per-tiller area is divided by 10000 and multiplied by the number of tillers
                    // the cohort stands for. For example, a green area of 5000 and a cohort of 12
                    // tillers add 5000 / 10000 × 12 = 6.0. The sum builds on whatever value
                    // states1 held when Estimate was entered; this method does not set it to zero
                    // first.
                    states1.GreenLeafAreaIndex += states1.TillerStates[tillerIndex - 1].GreenLeafAreaPerTiller / 10000d
                        * auxiliary.TillerAuxiliary[tillerIndex - 1].NumOfTillersRepresentedInTheCohort;
                }
                // Added for every cohort, including dead ones, using the same division by 10000
                // and cohort multiplier as the green sum. For example, a total area of 8000 in a
                // cohort of 12 tillers adds 9.6.
                states1.TotalLeafAreaIndex += states1.TillerStates[tillerIndex - 1].TotalLeafAreaPerTiller / 10000d
                    * auxiliary.TillerAuxiliary[tillerIndex - 1].NumOfTillersRepresentedInTheCohort;
            }

            // Each TillerStates entry counts as one cohort, so the count is the list length. For
            // example, three entries give 3, even if some of those cohorts are dead.
            states1.TotalNumberOfCohorts = states1.TillerStates.Count;
        }
	}
}
