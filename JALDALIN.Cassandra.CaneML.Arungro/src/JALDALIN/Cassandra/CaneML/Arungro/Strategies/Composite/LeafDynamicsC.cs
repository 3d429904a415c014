/*
 * Bundles four child leaf strategies (leaf expansion, leaves per tiller, maximum green leaves,
 * leaf ontology) into one composite strategy that advances one tiller's leaf dynamics per call.
 * The composite owns two parameters of its own, the base and cut-off temperatures for leaf
 * emission, and re-exposes the children's parameters by forwarding to the child instances it
 * holds. Each step, Estimate loads the current tiller's values into the shared flat fields of the
 * state objects, accumulates thermal time for leaf emission, calls the children in a fixed order
 * and copies their flat outputs back into that tiller's slot. The pre- and post-condition tests
 * run each child's tests and report any messages they return. The pre-condition test also
 * range-checks the two own parameters.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using CRA.AgroManagement;
using System.Windows.Forms;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.LeafAreaIndex;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;
using NumberOfLeavesPerTiller = JALDALIN.Cassandra.CaneML.Arungro.Strategies.LeafAreaIndex.NumberOfLeavesPerTiller;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    public partial class LeafDynamicsC : IStrategyCane
    {
        #region Strategy information
        /// <summary>
        /// Holds the name, date and version entries that SetPublisherData fills once from the
        /// constructor; it stays null until then.
        /// </summary>
        private PublisherData publisherData;
        /// <summary>
        /// Holds the parameter list built in the constructor. The getters and setters of the two
        /// own parameters look their values up here by name on every access, so the names used
        /// there must match the VarInfo names given below.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;

        /// <summary>
        /// Instance field initializers run before this body, so the four child strategies declared
        /// further down already exist when their parameters are wrapped in CompositeStrategyVarInfo
        /// entries.
        /// </summary>
        public LeafDynamicsC()
        {
            ModellingOptions modellingOptions = new ModellingOptions();
            List<VarInfo> varInfoList = new List<VarInfo>();

            // The limits here (5 to 25 deg C, default 10) belong to the entry registered with the
            // manager. The static descriptor filled by SetParametersDescription is a separate
            // VarInfo object that carries matching values.
            VarInfo BaseTemperatureForLeafEmission = new VarInfo();
            BaseTemperatureForLeafEmission.DefaultValue = 10;
            BaseTemperatureForLeafEmission.Description = "Base temperature for leaf emission. [deg C]";
            BaseTemperatureForLeafEmission.Id = 0;
            BaseTemperatureForLeafEmission.MaxValue = 25;
            BaseTemperatureForLeafEmission.MinValue = 5;
            BaseTemperatureForLeafEmission.Name = "BaseTemperatureForLeafEmission";
            BaseTemperatureForLeafEmission.Size = 1;
            BaseTemperatureForLeafEmission.Units = "[deg C]";
            BaseTemperatureForLeafEmission.URL = "";
            BaseTemperatureForLeafEmission.VarType = VarInfo.Type.PARAMETER;
            BaseTemperatureForLeafEmission.ValueType = VarInfoValueTypes.GetInstanceForName("double");
            varInfoList.Add(BaseTemperatureForLeafEmission);

            // Cut-off limits are 25 to 50 deg C with a default of 30. The minimum equals the base
            // temperature's maximum, so two in-range values can never put the cut-off below the
            // base.
            VarInfo CutOffTemperatureForLeafEmission = new VarInfo();
            CutOffTemperatureForLeafEmission.DefaultValue = 30;
            CutOffTemperatureForLeafEmission.Description = "Cut-off temperature for leaf emission. [deg C]";
            CutOffTemperatureForLeafEmission.Id = 0;
            CutOffTemperatureForLeafEmission.MaxValue = 50;
            CutOffTemperatureForLeafEmission.MinValue = 25;
            CutOffTemperatureForLeafEmission.Name = "CutOffTemperatureForLeafEmission";
            CutOffTemperatureForLeafEmission.Size = 1;
            CutOffTemperatureForLeafEmission.Units = "[deg C]";
            CutOffTemperatureForLeafEmission.URL = "";
            CutOffTemperatureForLeafEmission.VarType = VarInfo.Type.PARAMETER;
            CutOffTemperatureForLeafEmission.ValueType = VarInfoValueTypes.GetInstanceForName("double");
            varInfoList.Add(CutOffTemperatureForLeafEmission);

            // From here each entry is a CompositeStrategyVarInfo built from a child instance and
            // the name of one of its parameters. Eleven entries, down to
            // MaxLeafWidthPerLeafNumber3, come from the leaf expansion child.
            VarInfo MaximumNumberOfExpandingLeaves = new CompositeStrategyVarInfo(leafexpansionC, "MaximumNumberOfExpandingLeaves");
            varInfoList.Add(MaximumNumberOfExpandingLeaves);

            VarInfo LeafIDAboveWhichLeafAreaIsLimited = new CompositeStrategyVarInfo(leafexpansionC, "LeafIDAboveWhichLeafAreaIsLimited");
            varInfoList.Add(LeafIDAboveWhichLeafAreaIsLimited);

            VarInfo MaxLeafArea1 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafArea1");
            varInfoList.Add(MaxLeafArea1);

            VarInfo MaxLeafArea2 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafArea2");
            varInfoList.Add(MaxLeafArea2);

            VarInfo MaxLeafArea3 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafArea3");
            varInfoList.Add(MaxLeafArea3);

            VarInfo MaxLeafLengthPerLeafNumber1 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafLengthPerLeafNumber1");
            varInfoList.Add(MaxLeafLengthPerLeafNumber1);

            VarInfo MaxLeafLengthPerLeafNumber2 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafLengthPerLeafNumber2");
            varInfoList.Add(MaxLeafLengthPerLeafNumber2);

            VarInfo MaxLeafLengthPerLeafNumber3 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafLengthPerLeafNumber3");
            varInfoList.Add(MaxLeafLengthPerLeafNumber3);

            VarInfo MaxLeafWidthPerLeafNumber1 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafWidthPerLeafNumber1");
            varInfoList.Add(MaxLeafWidthPerLeafNumber1);

            VarInfo MaxLeafWidthPerLeafNumber2 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafWidthPerLeafNumber2");
            varInfoList.Add(MaxLeafWidthPerLeafNumber2);

            VarInfo MaxLeafWidthPerLeafNumber3 = new CompositeStrategyVarInfo(leafexpansionC, "MaxLeafWidthPerLeafNumber3");
            varInfoList.Add(MaxLeafWidthPerLeafNumber3);

            // Three phyllochron entries here, plus MaximumNumberOfLeavesPerTiller at the end of
            // the list, make four entries taken from the leaves-per-tiller child.
            VarInfo PhyllocronIntervalBelowSwitchNumber = new CompositeStrategyVarInfo(numberOfleavesPerTiller, "PhyllocronIntervalBelowSwitchNumber");
            varInfoList.Add(PhyllocronIntervalBelowSwitchNumber);

            VarInfo PhyllocronIntervalAboveSwitchNumber = new CompositeStrategyVarInfo(numberOfleavesPerTiller, "PhyllocronIntervalAboveSwitchNumber");
            varInfoList.Add(PhyllocronIntervalAboveSwitchNumber);

            VarInfo LeafNumberAtPhyllocronSwitch = new CompositeStrategyVarInfo(numberOfleavesPerTiller, "LeafNumberAtPhyllocronSwitch");
            varInfoList.Add(LeafNumberAtPhyllocronSwitch);

            // Two entries come from the maximum green leaves child. The leaf ontology child adds
            // none to this list, though it is still named as an associated strategy and reset by
            // SetParametersDefaultValue.
            VarInfo MaximumNumberOfGreenLeavesUnderWellWaterConditions = new CompositeStrategyVarInfo(maximumnumberofGreenleaves, "MaximumNumberOfGreenLeavesUnderWellWaterConditions");
            varInfoList.Add(MaximumNumberOfGreenLeavesUnderWellWaterConditions);

            VarInfo NumberOfLeavesPerShootSenescedPer100StressDays = new CompositeStrategyVarInfo(maximumnumberofGreenleaves, "NumberOfLeavesPerShootSenescedPer100StressDays");
            varInfoList.Add(NumberOfLeavesPerShootSenescedPer100StressDays);

            VarInfo MaximumNumberOfLeavesPerTiller = new CompositeStrategyVarInfo(numberOfleavesPerTiller, "MaximumNumberOfLeavesPerTiller");
            varInfoList.Add(MaximumNumberOfLeavesPerTiller);

            // Nineteen parameters in all: the two own ones and seventeen forwarded from children.
            modellingOptions.Parameters = varInfoList;

            // Inputs and outputs are left empty, so the composite itself declares no inputs or
            // outputs.
            List<PropertyDescription> inputs = new List<PropertyDescription>();
            modellingOptions.Inputs = inputs;

            List<PropertyDescription> outputs = new List<PropertyDescription>();
            modellingOptions.Outputs = outputs;

            // NumberOfLeavesPerTiller resolves through the using alias to the Arungro
            // LeafAreaIndex type rather than the Canegro one brought in by the other using. Call
            // order is not set by this list but in Estimate: leaves per tiller, leaf expansion,
            // maximum green leaves, then leaf ontology.
            List<string> associatedStrategies = new List<string>();
            associatedStrategies.Add(typeof(LeafExpansionC).FullName);
            associatedStrategies.Add(typeof(NumberOfLeavesPerTiller).FullName);
            associatedStrategies.Add(typeof(MaximumNumberOfGreenLeaves).FullName);
            associatedStrategies.Add(typeof(LeafOntology).FullName);
            modellingOptions.AssociatedStrategies = associatedStrategies;

            // Parameter lookups by name and default resets for the own parameters go through this
            // manager from here on.
            modellingOptionsManager = new ModellingOptionsManager(modellingOptions);

            // SetParametersDescription is static and rewrites the same shared descriptors with the
            // same values on every construction, so creating further instances leaves them
            // unchanged.
            SetParametersDescription();
            SetPublisherData();

        }

        /// <summary>
        /// Each composite owns one set of child instances. Both the forwarding properties and the
        /// CompositeStrategyVarInfo entries reach the parameters stored in these objects.
        /// </summary>
        LeafExpansionC leafexpansionC = new LeafExpansionC();
        NumberOfLeavesPerTiller numberOfleavesPerTiller = new NumberOfLeavesPerTiller();
        MaximumNumberOfGreenLeaves maximumnumberofGreenleaves =new MaximumNumberOfGreenLeaves();
        LeafOntology leafOntology = new LeafOntology();

        /// <summary>
        /// These static descriptors are shared by all instances and filled by
        /// SetParametersDescription. The static ...VarInfo properties expose them, so callers can
        /// read limits without an instance.
        /// </summary>
        private static VarInfo baseTemperatureForLeafEmissionVarInfo = new VarInfo();
        private static VarInfo cutOffTemperatureForLeafEmissionVarInfo = new VarInfo();
             
        public string Description { get { return "Composite strategy that handles Leaf Tillers"; } }

        public string URL { get { return ""; } }

        public string Domain { get { return "Leaf Dynamics"; } }

        public string ModelType { get { return "JALDALIN model type"; } }

        public bool IsContext { get { return false; } }        

        /// <summary>
        /// Returns a new empty list on each call, so a caller that changes it affects nothing held
        /// by the strategy.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }

        /// <summary>
        /// Writes fixed strings and is called once from the constructor.
        /// </summary>
        private void SetPublisherData()
        {
            publisherData = new PublisherData();
            publisherData.Add("name", "Leaf Dynamics");
            publisherData.Add("date", "May 2016");
            publisherData.Add("version", "2.0.1");
        }

        public PublisherData PublisherData
        {
            get { return publisherData; }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptionsManager; }
        }

        #endregion Strategy information

        #region Implementation of the IStrategyCane interface

        /// <summary>
        /// Positions follow the parameter order of Update and Estimate (rates, states, auxiliary,
        /// states1, exogenous, ratesexternal, statesexternal, actevents). That is why States
        /// appears twice: at 1 for the start-of-step values and at 3 for the values being computed.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> availableDomainTypes = new List<Type>();
            
            availableDomainTypes.Add(typeof(Rates));   // 0
            availableDomainTypes.Add(typeof(States));  // 1
            availableDomainTypes.Add(typeof(Auxiliary));  // 2
            availableDomainTypes.Add(typeof(States));  // 3
 	        availableDomainTypes.Add(typeof(Exogenous)); // 4
 	        availableDomainTypes.Add(typeof(RatesExternal)); // 5
   	        availableDomainTypes.Add(typeof(StatesExternal)); // 6
            availableDomainTypes.Add(typeof(ActEvents)); // 7

            return availableDomainTypes;
        }

        #region Get/Set Parameters

        /// <summary>
        /// The value is read and written through the manager by name on each access, not stored in
        /// a field. A missing name throws, and the getter casts CurrentValue to double.
        /// </summary>
        public double BaseTemperatureForLeafEmission
        {
            get
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("BaseTemperatureForLeafEmission");
                if (var != null)
                    return (double)var.CurrentValue;
                else
                    throw new System.Exception("Parameter BaseTemperatureForLeafEmission not found");
            }
            set
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("BaseTemperatureForLeafEmission");
                if (var != null)
                    var.CurrentValue = value;
                else
                    throw new System.Exception("Parameter BaseTemperatureForLeafEmission not found");
            }
        }

        /// <summary>
        /// Same lookup scheme as the base temperature. Estimate passes this value, together with
        /// the base temperature, to the thermal time calculator.
        /// </summary>
        public double CutOffTemperatureForLeafEmission
        {
            get
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("CutOffTemperatureForLeafEmission");
                if (var != null)
                    return (double)var.CurrentValue;
                else
                    throw new System.Exception("Parameter CutOffTemperatureForLeafEmission not found");
            }
            set
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("CutOffTemperatureForLeafEmission");
                if (var != null)
                    var.CurrentValue = value;
                else
                    throw new System.Exception("Parameter CutOffTemperatureForLeafEmission not found");
            }
        }

        /// <summary>
        /// From here the parameter properties hold no value of their own. Each forwards to the
        /// matching property on a child instance, so a set here changes the child directly.
        /// </summary>
        public Int32 MaximumNumberOfExpandingLeaves
        {
            get { return leafexpansionC.MaximumNumberOfExpandingLeaves; }
            set { leafexpansionC.MaximumNumberOfExpandingLeaves = value; }
        }

        public Int32 LeafIDAboveWhichLeafAreaIsLimited
        {
            get { return leafexpansionC.LeafIDAboveWhichLeafAreaIsLimited; }
            set { leafexpansionC.LeafIDAboveWhichLeafAreaIsLimited = value; }
        }

        public double MaxLeafArea1
        {
            get { return leafexpansionC.MaxLeafArea1; }
            set { leafexpansionC.MaxLeafArea1 = value; }
        }

        public double MaxLeafArea2
        {
            get { return leafexpansionC.MaxLeafArea2; }
            set { leafexpansionC.MaxLeafArea2 = value; }
        }

        public double MaxLeafArea3
        {
            get { return leafexpansionC.MaxLeafArea3; }
            set { leafexpansionC.MaxLeafArea3 = value; }
        }

        public double MaxLeafLengthPerLeafNumber1
        {
            get { return leafexpansionC.MaxLeafLengthPerLeafNumber1; }
            set { leafexpansionC.MaxLeafLengthPerLeafNumber1 = value; }
        }

        public double MaxLeafLengthPerLeafNumber2
        {
            get { return leafexpansionC.MaxLeafLengthPerLeafNumber2; }
            set { leafexpansionC.MaxLeafLengthPerLeafNumber2 = value; }
        }

        public double MaxLeafLengthPerLeafNumber3
        {
            get { return leafexpansionC.MaxLeafLengthPerLeafNumber3; }
            set { leafexpansionC.MaxLeafLengthPerLeafNumber3 = value; }
        }

        public double MaxLeafWidthPerLeafNumber1
        {
            get { return leafexpansionC.MaxLeafWidthPerLeafNumber1; }
            set { leafexpansionC.MaxLeafWidthPerLeafNumber1 = value; }
        }

        public double MaxLeafWidthPerLeafNumber2
        {
            get { return leafexpansionC.MaxLeafWidthPerLeafNumber2; }
            set { leafexpansionC.MaxLeafWidthPerLeafNumber2 = value; }
        }

        public double MaxLeafWidthPerLeafNumber3
        {
            get { return leafexpansionC.MaxLeafWidthPerLeafNumber3; }
            set { leafexpansionC.MaxLeafWidthPerLeafNumber3 = value; }
        }

        /// <summary>
        /// The phyllochron and leaves-per-tiller parameters forward to the leaves-per-tiller child.
        /// </summary>
        public double PhyllocronIntervalBelowSwitchNumber
        {
            get { return numberOfleavesPerTiller.PhyllocronIntervalBelowSwitchNumber; }
            set { numberOfleavesPerTiller.PhyllocronIntervalBelowSwitchNumber = value; }
        }

        public double PhyllocronIntervalAboveSwitchNumber
        {
            get { return numberOfleavesPerTiller.PhyllocronIntervalAboveSwitchNumber; }
            set { numberOfleavesPerTiller.PhyllocronIntervalAboveSwitchNumber = value; }
        }

        public Int32 LeafNumberAtPhyllocronSwitch
        {
            get { return numberOfleavesPerTiller.LeafNumberAtPhyllocronSwitch; }
            set { numberOfleavesPerTiller.LeafNumberAtPhyllocronSwitch = value; }
        }

        /// <summary>
        /// The green leaf parameters forward to the maximum green leaves child.
        /// </summary>
        public Int32 MaximumNumberOfGreenLeavesUnderWellWaterConditions
        {
            get { return maximumnumberofGreenleaves.MaximumNumberOfGreenLeavesUnderWellWaterConditions; }
            set { maximumnumberofGreenleaves.MaximumNumberOfGreenLeavesUnderWellWaterConditions = value; }
        }

        public Int32 NumberOfLeavesPerShootSenescedPer100StressDays
        {
            get { return maximumnumberofGreenleaves.NumberOfLeavesPerShootSenescedPer100StressDays; }
            set { maximumnumberofGreenleaves.NumberOfLeavesPerShootSenescedPer100StressDays = value; }
        }

        public Int32 MaximumNumberOfLeavesPerTiller
        {
            get { return numberOfleavesPerTiller.MaximumNumberOfLeavesPerTiller; }
            set { numberOfleavesPerTiller.MaximumNumberOfLeavesPerTiller = value; }
        }

        /// <summary>
        /// Resets the two own parameters through the manager, then asks each of the four children
        /// to reset theirs.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            modellingOptionsManager.SetParametersDefaultValue();
            leafexpansionC.SetParametersDefaultValue();
            numberOfleavesPerTiller.SetParametersDefaultValue();
            maximumnumberofGreenleaves.SetParametersDefaultValue();
            leafOntology.SetParametersDefaultValue();
        }

        /// <summary>
        /// Being static, this touches only the shared descriptors. Its limits and defaults repeat
        /// those written in the constructor, so a change to a limit has to be made in both places
        /// for the two descriptions to keep matching.
        /// </summary>
        private static void SetParametersDescription()
        {
            //Base Temperature For Leaf Emission
            BaseTemperatureForLeafEmissionVarInfo.Name = "BaseTemperatureForLeafEmission";
            BaseTemperatureForLeafEmissionVarInfo.Description = "Base temperature for leaf emission [deg C]";
            BaseTemperatureForLeafEmissionVarInfo.MaxValue = 25;
            BaseTemperatureForLeafEmissionVarInfo.MinValue = 5;
            BaseTemperatureForLeafEmissionVarInfo.DefaultValue = 10;
            BaseTemperatureForLeafEmissionVarInfo.Units = "[deg C]";
            BaseTemperatureForLeafEmissionVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");

            //Cut-off temperature for leaf emission
            CutOffTemperatureForLeafEmissionVarInfo.Name = "CutOffTemperatureForLeafEmission";
            CutOffTemperatureForLeafEmissionVarInfo.Description = "Cut-off temperature for leaf emission [deg C]";
            CutOffTemperatureForLeafEmissionVarInfo.MaxValue = 50;
            CutOffTemperatureForLeafEmissionVarInfo.MinValue = 25;
            CutOffTemperatureForLeafEmissionVarInfo.DefaultValue = 30;
            CutOffTemperatureForLeafEmissionVarInfo.Units = "[deg C]";
            CutOffTemperatureForLeafEmissionVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
        }

        /// <summary>
        /// Returns the static descriptor. The BaseTemperatureForLeafEmission property reads the
        /// manager's entry instead, which is a different VarInfo created in the constructor.
        /// </summary>
        public static VarInfo BaseTemperatureForLeafEmissionVarInfo
        {
            get { return baseTemperatureForLeafEmissionVarInfo; }
        }

        public static VarInfo CutOffTemperatureForLeafEmissionVarInfo
        {
            get { return cutOffTemperatureForLeafEmissionVarInfo; }
        }

        /// <summary>
        /// The remaining static descriptors forward to the children's static descriptors, so the
        /// limits for forwarded parameters are defined only in the child types.
        /// </summary>
        public static VarInfo MaximumNumberOfExpandingLeavesVarInfo
        {
            get { return LeafExpansionC.MaximumNumberOfExpandingLeavesVarInfo; }
        }

        public static VarInfo LeafIDAboveWhichLeafAreaIsLimitedVarInfo
        {
            get { return LeafExpansionC.LeafIDAboveWhichLeafAreaIsLimitedVarInfo; }
        }

        public static VarInfo MaxLeafArea1VarInfo
        {
            get { return LeafExpansionC.MaxLeafArea1VarInfo; }
        }

        public static VarInfo MaxLeafArea2VarInfo
        {
            get { return LeafExpansionC.MaxLeafArea2VarInfo; }
        }

        public static VarInfo MaxLeafArea3VarInfo
        {
            get { return LeafExpansionC.MaxLeafArea3VarInfo; }
        }

        public static VarInfo MaxLeafLengthPerLeafNumber1VarInfo
        {
            get { return LeafExpansionC.MaxLeafLengthPerLeafNumber1VarInfo; }
        }

        public static VarInfo MaxLeafLengthPerLeafNumber2VarInfo
        {
            get { return LeafExpansionC.MaxLeafLengthPerLeafNumber2VarInfo; }
        }

        public static VarInfo MaxLeafLengthPerLeafNumber3VarInfo
        {
            get { return LeafExpansionC.MaxLeafLengthPerLeafNumber3VarInfo; }
        }

        public static VarInfo MaxLeafWidthPerLeafNumber1VarInfo
        {
            get { return LeafExpansionC.MaxLeafWidthPerLeafNumber1VarInfo; }
        }

        public static VarInfo MaxLeafWidthPerLeafNumber2VarInfo
        {
            get { return LeafExpansionC.MaxLeafWidthPerLeafNumber2VarInfo; }
        }

        public static VarInfo MaxLeafWidthPerLeafNumber3VarInfo
        {
            get { return LeafExpansionC.MaxLeafWidthPerLeafNumber3VarInfo; }
        }

        public static VarInfo PhyllocronIntervalBelowSwitchNumberVarInfo
        {
            get { return NumberOfLeavesPerTiller.PhyllocronIntervalBelowSwitchNumberVarInfo; }
        }

        public static VarInfo PhyllocronIntervalAboveSwitchNumberVarInfo
        {
            get { return NumberOfLeavesPerTiller.PhyllocronIntervalAboveSwitchNumberVarInfo; }
        }

        public static VarInfo LeafNumberAtPhyllocronSwitchVarInfo
        {
            get { return NumberOfLeavesPerTiller.LeafNumberAtPhyllocronSwitchVarInfo; }
        }

        public static VarInfo MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo
        {
            get { return MaximumNumberOfGreenLeaves.MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo; }
        }

        public static VarInfo NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo
        {
            get { return MaximumNumberOfGreenLeaves.NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo; }
        }

        public static VarInfo MaximumNumberOfLeavesPerTillerVarInfo
        {
            get { return NumberOfLeavesPerTiller.MaximumNumberOfLeavesPerTillerVarInfo; }
        }

        #endregion Get/Set Parameters

        #region Implementation of Domain Modeling conditions

        /// <summary>
        /// Runs each child's post-condition test and gathers what they return. Each child receives
        /// a fixed label string as its callID argument, not the caller's callID.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // No condition is added to this collection, so the domain check further down has
                // nothing of its own to verify.
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                // Child results are concatenated in the order leaf expansion, leaves per tiller,
                // maximum green leaves, leaf ontology, so any report lists their messages in that
                // order.
                string Result = "";
                Result += leafexpansionC.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                    "---> Calling Leaf Expansion");
                Result += numberOfleavesPerTiller.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                   "---> Calling Number Of Leaves Per Tiller");
                Result += maximumnumberofGreenleaves.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                    "---> Calling Maximum Number Of Green Leaves");
                Result += leafOntology.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                "Calling LeafOntology");
                // Non-empty text from any child is passed to TestsOut. It is not part of the value
                // this method returns.
                if (Result != "")
                {
                    preconditions.TestsOut(Result, true, "\nPost-Condition Error in cropPackageClass InstantaneousLeafAreaIndexRateC ");
                }

                // Test domain conditions.
                string conditionsTest = preconditions.VerifyPostconditions(conditions, callID);
                // Messages from the composite's own domain check are reported separately under the
                // strategy's type name.
                if (!string.IsNullOrEmpty(conditionsTest))
                {
                    preconditions.TestsOut(conditionsTest, true, "Domain Conditions Error in strategy " + GetType().Name);
                }
                // Returns only the composite's own domain check text; an empty or null string
                // means that check reported nothing.
                return conditionsTest;
            }
            catch (System.Exception E)
            {
                // Any exception from a child or from the checks is rethrown with the class name,
                // and the original is kept as the inner exception.
                string aa = "Cannot TestingPostConditions in class" + GetType().Name + ". ";
                throw new System.Exception(aa, E);
            }
        }

        /// <summary>
        /// Same shape as TestPostConditions, except that the composite first registers range
        /// conditions on its two own parameters.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                // The conditions are built from the manager's entries, which carry the limits set
                // in the constructor: 5 to 25 deg C for the base temperature and 25 to 50 deg C
                // for the cut-off.
                conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("BaseTemperatureForLeafEmission")));
                conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("CutOffTemperatureForLeafEmission")));
                string Result = "";

                // The child tests run before the composite's own range conditions are verified, so
                // child messages reach TestsOut first.
                Result += leafexpansionC.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                    "---> Calling Leaf Expansion");
                Result += numberOfleavesPerTiller.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                    "---> Calling Number Of Leaves Per Tiller");
                Result += maximumnumberofGreenleaves.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                   "---> Calling Maximum Number Of Green Leaves");
                 Result += leafOntology.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                    "Calling LeafOntology");
                // The children's combined pre-condition text is reported here. As in the
                // post-condition test, it is not returned to the caller.
                if (Result != "")
                {
                    preconditions.TestsOut(Result, true, "\nPre-Condition Error in cropPackageClass InstantaneousLeafAreaIndexRateC ");
                }

                // Test domain conditions.		
                string conditionsTest = preconditions.VerifyPreconditions(conditions, callID);
                if (!string.IsNullOrEmpty(conditionsTest))
                {
                    preconditions.TestsOut(conditionsTest, true, "Domain Conditions Error in strategy " + GetType().Name);
                }
                // Only the result of the own range checks is returned.
                return conditionsTest;
            }
            catch (System.Exception E)
            {
                string aa = "Cannot TestingPreConditions in class" + GetType().Name + ". ";
                throw new System.Exception(aa, E);
            }
        }

        #endregion Implementation of Domain Modeling conditions

        #region Implementation execution methods
        /// <summary>
        /// Per-step entry point. It delegates all work to Estimate.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                this.Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }

            catch (System.Exception E)
            {
                // The wrapper message carries the class name plus the original exception's type
                // and message, and the original stays as the inner exception.
                string aa = "Cannot UpdateEstimation in class" + this.GetType().Name + ". " + E.GetType().FullName + ". " + E.Message;
                throw new System.Exception(aa, E);
            }
        }

        /// <summary>
        /// Works on one tiller per call, chosen by auxiliary.TillerID, which is 1-based: TillerID 1
        /// maps to TillerStates[0]. states holds the start-of-step values and states1 the values
        /// being computed. Their flat fields act as shared scratch space that the children read and
        /// write, so this method loads the tiller's values into them, calls the children, then
        /// copies the results back into the tiller's slot.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            int tillerID = auxiliary.TillerID;
            
            // First the step resets states1.TotalNumOfLeaves and
            // states1.NumOfNoMoreExpandingLeaves to 0 and copies the tiller's previous leaf count
            // and thermal time into the flat fields of states. The increment then comes from the
            // day's maximum and minimum air temperature and the two own parameters. The new
            // thermal time is the previous total plus that increment, and it is also stored on the
            // tiller: for example, 150 previous plus 12 gives 162.
            ThermalTime thermaltimecalculator = new ThermalTime();

            // [caneml] InitFunc 
            states1.TotalNumOfLeaves = 0;
            // [caneml] Assign 
            states.TotalNumOfLeaves = states.TillerStates[tillerID - 1].TotalNumOfLeaves;
            // [caneml] Assign 
            states1.NumOfNoMoreExpandingLeaves = 0;
            // [caneml] Assign 
            states.ThermalTimeForLeavesEmission = states.TillerStates[tillerID - 1].ThermalTimeForLeavesEmission;
            // [caneml] NormFunc 
            double calclincrThermaltimeforleafEmission = thermaltimecalculator.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum, exogenous.AirTemperatureMinimum, this.BaseTemperatureForLeafEmission, this.CutOffTemperatureForLeafEmission);
            // [caneml] ApplyFunc 
            states1.ThermalTimeForLeavesEmission = states.ThermalTimeForLeavesEmission + calclincrThermaltimeforleafEmission;
            // [caneml] ApplyFunc 
            states1.TillerStates[tillerID - 1].ThermalTimeForLeavesEmission = states1.ThermalTimeForLeavesEmission;
            // [caneml] CallAndIf 
             numberOfleavesPerTiller.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].TotalNumOfLeaves = states1.TotalNumOfLeaves;

            // By here the leaves-per-tiller child has run, and its states1.TotalNumOfLeaves has
            // been copied to this tiller (or the 0 set at the start, if the child wrote none). The
            // primary tiller is TillerStates[0], so its count is republished whichever tiller is
            // being processed.
            if (states1.TillerStates.Count >= 1)
            {
                states1.TotalNumberOfLeavesOnPrimaryTiller = states1.TillerStates[0].TotalNumOfLeaves;
            }
            else
            {
                states1.TotalNumberOfLeavesOnPrimaryTiller = 0;
            }

            #region [caneml] Ifta 
            // Compares this tiller's new count with the previous count loaded into
            // states.TotalNumOfLeaves. Only a rise adds a leaf, and just one per call, so a rise
            // from 5 to 7 in one step still appends a single entry. This block comes before the
            // leaf expansion call, so the new leaf already exists when that child runs.
            if (states1.TillerStates[tillerID - 1].TotalNumOfLeaves > states.TotalNumOfLeaves)
            {
                // [caneml] ApplyFunc 
                LeafStates leafstates3j01 = new LeafStates();
                // The new leaf's state record goes into states, the start-of-step object, not
                // states1. Its auxiliary record goes into the same tiller's auxiliary list, and
                // each list gets one entry here.
                LeafAuxiliary leafauxiliary3j01 = new LeafAuxiliary();
                states.TillerStates[tillerID - 1].LeafStates.Add(leafstates3j01);
                auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary.Add(leafauxiliary3j01);
                // LeafID is the auxiliary list's count after the Add, so leaf IDs are 1-based
                // positions: a tiller that already had 4 leaves gives the new leaf ID 5.
                auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary[auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary.Count - 1].LeafID = auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary.Count;
                // A new leaf starts out able to expand and alive. After this block the leaf
                // expansion, maximum green leaves and leaf ontology children run in that order.
                // The composite then copies their flat results (maximum green leaves, leaves no
                // longer expanding, dead leaves, green leaf counts, expanding leaves) into this
                // tiller's slot in states1.
                auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary[auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary.Count - 1].CanTheLeafFurtherExpand = true;
                // Those copy-backs must finish before another tiller is processed, because the
                // next call resets and reloads the same flat fields.
                auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary[auxiliary.TillerAuxiliary[tillerID - 1].LeafAuxiliary.Count - 1].IsTheLeafAlive = true;
            }
            #endregion
            
            // [caneml] CallAndIf 
             leafexpansionC.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // [caneml] CallAndIf 
             maximumnumberofGreenleaves.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].MaxNumOfGreenLeaves = states1.MaxNumOfGreenLeaves;
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].NumOfNoMoreExpandingLeaves = states1.NumOfNoMoreExpandingLeaves;
            // [caneml] CallAndIf 
             leafOntology.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].NumOfDeadLeaves = states1.NumOfDeadLeaves;
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].NumOfNoMoreExpandingGreenLeaves = states1.NumOfNoMoreExpandingGreenLeaves;
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].TotalNumOfGreenLeaves = states1.TotalNumOfGreenLeaves;
            // [caneml] Assign 
            states1.TillerStates[tillerID - 1].NumOfExpandingLeaves = states1.NumOfExpandingLeaves;
        }

        #endregion
        #endregion
    }
}
