/*
 * Runs four biomass partitioning sub-strategies as a single strategy: above/below-ground dry mass,
 * stalk/non-stalk dry mass, trash/tops dry mass and stalk fresh mass. The constructor registers
 * the first two sub-strategies' parameters as composite parameters, declares two auxiliary outputs
 * and lists all four sub-strategies as associated strategies. Parameter properties read and write
 * straight through to the sub-strategy instances held in fields, so those instances are the shared
 * state. Update calls Estimate, which runs the sub-strategies in a fixed order and computes
 * tiller-weighted leaf averages before the trash/tops step. The pre- and postcondition tests
 * collect the sub-strategies' own test results and then check this class's outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;
using App.Attributes;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    /// <summary>
    /// Strategy that holds no model state of its own; every parameter value lives in one of the
    /// sub-strategy instances below.
    /// </summary>
    public class BiomassPartitioningC : IStrategyCane
    {
        #region Private Fields
        /// <summary>
        /// Created by InitializaStrategyData during construction, so the PublisherData property is
        /// non-null once the constructor returns.
        /// </summary>
        private PublisherData publisherData;
        /// <summary>
        /// Built at the end of the constructor from the finished modelling options;
        /// SetParametersDefaultValue resets defaults through it before resetting the
        /// sub-strategies.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;

        //Module parameters
        private Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning aboveBelowGroundDryMassPartitioning = new JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning();
        /// <summary>
        /// The four sub-strategy instances are created by field initializers, which run before the
        /// constructor body, so the composite var infos built there refer to these same live
        /// objects. Each field is the only instance that the parameter properties, the tests and
        /// Estimate use.
        /// </summary>
        private Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning stalkNonStalkDryMassPartitioning = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning();
        /// <summary>
        /// None of this sub-strategy's parameters are registered in the constructor; it takes part
        /// only through default values, tests and Update.
        /// </summary>
        private JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning.StalkFreshMass stalkFreshMass = new JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning.StalkFreshMass();
        /// <summary>
        /// As with stalkFreshMass, no parameters are registered for this sub-strategy; it is only
        /// reset, tested and updated.
        /// </summary>
        private Canegro.Strategies.BiomassPartitioning.TrashTopsDryMassPartitioning trashTopsDryPartitioning = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning.TrashTopsDryMassPartitioning();
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the modelling options in order (parameters, inputs, outputs, associated
        /// strategies), wraps them in the options manager, then fills the publisher data.
        /// </summary>
        public BiomassPartitioningC()
        {
            #region ModellingOptions
            ModellingOptions modellingOptions = new ModellingOptions();


            #region Parameters
            List<VarInfo> parameters = new List<VarInfo>();

            #region Above&BelowGround

            // Each CompositeStrategyVarInfo ties a parameter name to the sub-strategy instance
            // that owns it, so parameters set on the composite reach the inner object.
            VarInfo varInfo = new CompositeStrategyVarInfo(aboveBelowGroundDryMassPartitioning, Biomass.MaximumPartitionFractionToAerialDryMassName);
            parameters.Add(varInfo);

            varInfo = new CompositeStrategyVarInfo(aboveBelowGroundDryMassPartitioning, Biomass.PartitioningCoefficientName);
            parameters.Add(varInfo);

            varInfo = new CompositeStrategyVarInfo(aboveBelowGroundDryMassPartitioning, Biomass.MinimumPartitionFractionToAerialDryMassName);
            parameters.Add(varInfo);

            varInfo = new CompositeStrategyVarInfo(aboveBelowGroundDryMassPartitioning, Biomass.RootLengthPerMassOfRootName);
            parameters.Add(varInfo);
            #endregion

            #region StalkNonStalk
            // Stalk elongation parameters are taken from the stalk/non-stalk instance, in the same
            // way as the above/below-ground group.
            varInfo = new CompositeStrategyVarInfo(stalkNonStalkDryMassPartitioning, Biomass.BaseTemperatureForStalkElongationName);
            parameters.Add(varInfo);

            varInfo = new CompositeStrategyVarInfo(stalkNonStalkDryMassPartitioning, Biomass.CutOffTemperatureForStalkElongationName);
            parameters.Add(varInfo);

            varInfo = new CompositeStrategyVarInfo(stalkNonStalkDryMassPartitioning, Biomass.ThermalTimeForStalkElongationName);
            parameters.Add(varInfo);

            varInfo = new CompositeStrategyVarInfo(stalkNonStalkDryMassPartitioning, Biomass.PartitionFractionAtHighTemperatureName);
            parameters.Add(varInfo);
            #endregion

            // The list is assigned only after all eight parameters have been added.
            modellingOptions.Parameters = parameters;

            #endregion

            #region Inputs
            // An empty list is assigned rather than null, so the options always carry an inputs
            // collection.
            List<PropertyDescription> inputs = new List<PropertyDescription>();
            modellingOptions.Inputs = inputs;
            #endregion

            #region Outputs
            List<PropertyDescription> outputs = new List<PropertyDescription>();

            // Outputs are the two averages that Estimate writes on Auxiliary; the property names
            // must match the Auxiliary members for the description to point at them.
            PropertyDescription propertyDescription = new PropertyDescription();
            propertyDescription.DomainClassType = typeof(Auxiliary);
            propertyDescription.PropertyName = "AverageNumberOfDeadLeavesPerTiller";
            // The property type is read from the var info's value type, so the declared output
            // type follows whatever type that var info carries.
            propertyDescription.PropertyType = AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller.ValueType.TypeForCurrentValue;
            propertyDescription.PropertyVarInfo = AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller;
            outputs.Add(propertyDescription);

            propertyDescription = new PropertyDescription();
            propertyDescription.DomainClassType = typeof(Auxiliary);
            propertyDescription.PropertyName = "AverageNumberOfLeavesPerTiller";
            propertyDescription.PropertyType = AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller.ValueType.TypeForCurrentValue;
            propertyDescription.PropertyVarInfo = AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller;
            outputs.Add(propertyDescription);
            
            modellingOptions.Outputs = outputs;
            #endregion
            
            #region AssociatedStrategies
            // Sub-strategies are listed by full type name, including the two whose parameters are
            // not exposed here.
            List<string> associatedStrategies = new List<string>();
            associatedStrategies.Add(typeof(Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning).FullName);
            associatedStrategies.Add(typeof(Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning).FullName);
            associatedStrategies.Add(typeof(Arungro.Strategies.BiomassPartitioning.StalkFreshMass).FullName);
            associatedStrategies.Add(typeof(Canegro.Strategies.BiomassPartitioning.TrashTopsDryMassPartitioning).FullName);
            modellingOptions.AssociatedStrategies = associatedStrategies;
            #endregion

            #endregion

            #region ModellingOptionManager
            // Created only after every section of modellingOptions is set.
            modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            #endregion

            #region MetaData management

            SetMetaData();
            // Publisher data is filled last, after the options manager exists.
            InitializaStrategyData();
            #endregion
        }
        #endregion

        #region Meta management
        public string Description
        {
            get { return "Composite module for above- and below-ground biomass partitioning"; }
        }

        public string URL
        {
            get { return StringPool.GetString(124); }
        }

        public string Domain
        {
            get { return "Biomass Partitioning"; }
        }

        public string ModelType
        {
            get { return "";}
        }

        public bool IsContext
        {
            get { return false; }
        }

        /// <summary>
        /// Returns a new empty list on every call.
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
        /// Initializes the publisher data.
        /// </summary>
        private void InitializaStrategyData()
        {
            publisherData = new PublisherData();
            publisherData.Add("Publisher", "Sample Modelling Group");
            publisherData.Add("URL", "http://www.modelling-group.example");
            publisherData.Add("Copyright", "Sample Modelling Group - http://www.modelling-group.example");
        }
        public PublisherData PublisherData
        {
            get
            {
                return publisherData;
            }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptionsManager; }
        }

        /// <summary>
        /// Returns a new list on each call, naming the domain classes whose instances are passed to
        /// the test and update methods.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> domainClassesTypes = new List<Type>();
            domainClassesTypes.Add(typeof(Rates));
            domainClassesTypes.Add(typeof(States));
            domainClassesTypes.Add(typeof(Auxiliary));
            domainClassesTypes.Add(typeof(States));
            domainClassesTypes.Add(typeof(Exogenous));
            domainClassesTypes.Add(typeof(RatesExternal));
            domainClassesTypes.Add(typeof(StatesExternal));
            domainClassesTypes.Add(typeof(ActEvents));
            return domainClassesTypes;
        }
        #endregion

        #region Public Properties definitions(Parameters)
        //Module parameters
        public double MaximumPartitionFractionToAerialDryMass
        {
            // Each parameter property below has no backing field; get and set go directly to the
            // sub-strategy instance, so a value set here is the value that sub-strategy uses in
            // Update.
            get { return aboveBelowGroundDryMassPartitioning.MaximumPartitionFractionToAerialDryMass; }
            set { aboveBelowGroundDryMassPartitioning.MaximumPartitionFractionToAerialDryMass = value; }
        }
        public double PartitioningCoefficient
        {
            get { return aboveBelowGroundDryMassPartitioning.PartitioningCoefficient; }
            set { aboveBelowGroundDryMassPartitioning.PartitioningCoefficient = value; }
        }
        public double MinimumPartitionFractionToAerialDryMass
        {
            get { return aboveBelowGroundDryMassPartitioning.MinimumPartitionFractionToAerialDryMass; }
            set { aboveBelowGroundDryMassPartitioning.MinimumPartitionFractionToAerialDryMass = value; }
        }
        public double RootLengthPerMassOfRoot
        {
            get { return aboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRoot; }
            set {aboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRoot = value; }
        }
        public double BaseTemperatureForStalkElongation
        {
            get { return stalkNonStalkDryMassPartitioning.BaseTemperatureForStalkElongation; }
            set { stalkNonStalkDryMassPartitioning.BaseTemperatureForStalkElongation = value; }
        }
        public double CutOffTemperatureForStalkElongation
        {
            get { return stalkNonStalkDryMassPartitioning.CutOffTemperatureForStalkElongation; }
            set { stalkNonStalkDryMassPartitioning.CutOffTemperatureForStalkElongation = value; }
        }
        public double ThermalTimeForStalkElongation
        {
            get { return stalkNonStalkDryMassPartitioning.ThermalTimeForStalkElongation; }
            set { stalkNonStalkDryMassPartitioning.ThermalTimeForStalkElongation = value; }
        }
        public double PartitionFractionAtHighTemperature
        {
            get { return stalkNonStalkDryMassPartitioning.PartitionFractionAtHighTemperature; }
            set { stalkNonStalkDryMassPartitioning.PartitionFractionAtHighTemperature = value; }
        }

        //Method for set default values
        public void SetParametersDefaultValue()
        {
            // Resets the composite's registered parameters first, then each sub-strategy in turn,
            // including the two that expose no parameters here.
            modellingOptionsManager.SetParametersDefaultValue();
            aboveBelowGroundDryMassPartitioning.SetParametersDefaultValue();
            stalkNonStalkDryMassPartitioning.SetParametersDefaultValue();
            stalkFreshMass.SetParametersDefaultValue();
            trashTopsDryPartitioning.SetParametersDefaultValue();
        }

        private static void SetMetaData()
        {
        }
        #endregion
        #region Varinfos definitions
        //Module VarInfos


        public static VarInfo MaximumPartitionFractionToAerialDryMassVarInfo
        {
            // Each static var info property returns the owning sub-strategy's own var info object,
            // so metadata is shared with that sub-strategy rather than defined again.
            get { return Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning.MaximumPartitionFractionToAerialDryMassVarInfo; }
        }
        public static VarInfo PartitioningCoefficientVarInfo
        {
            get { return Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning.PartitioningCoefficientVarInfo; }
        }
        public static VarInfo MinimumPartitionFractionToAerialDryMassVarInfo
        {
            get { return Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning.MinimumPartitionFractionToAerialDryMassVarInfo; }
        }
        public static VarInfo RootLengthPerMassOfRootVarInfo
        {
            get { return Arungro.Strategies.BiomassPartitioning.AboveBelowGroundDryMassPartitioning.RootLengthPerMassOfRootVarInfo; }
        }
        public static VarInfo BaseTemperatureForStalkElongationVarInfo
        {
            get { return Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning.BaseTemperatureForStalkElongationVarInfo; }
        }
        public static VarInfo CutOffTemperatureForStalkElongationVarInfo
        {
            get { return Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning.CutOffTemperatureForStalkElongationVarInfo; }
        }
        public static VarInfo ThermalTimeForStalkElongationVarInfo
        {
            get { return Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning.ThermalTimeForStalkElongationVarInfo; }
        }
        public static VarInfo PartitionFractionAtHighTemperatureVarInfo
        {
            get { return Canegro.Strategies.BiomassPartitioning.StalkNonStalkDryMassPartitioning.PartitionFractionAtHighTemperatureVarInfo; }
        }
        #endregion
        #region Methods for Exchange Data

        /// <summary>
        /// Sub-strategy results are passed to TestsOut but are not part of the returned string;
        /// only the outcome of verifying this class's own output conditions is returned.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {

                // Current output values are copied into the static var infos so that the range
                // conditions built below check the values just computed.
                AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller.CurrentValue = auxiliary.AverageNumberOfDeadLeavesPerTiller;
                AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller.CurrentValue = auxiliary.AverageNumberOfLeavesPerTiller;

                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions preConditions = new Preconditions();
                RangeBasedCondition AverageNumberOfDeadLeavesPerTillerRangeCondition = new RangeBasedCondition(AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller);
                // A range condition is added only when it supports the var info's value type;
                // otherwise that output is not range-checked.
                if (AverageNumberOfDeadLeavesPerTillerRangeCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.AverageNumberOfDeadLeavesPerTiller.ValueType))
                {
                    conditionsCollection.AddCondition(AverageNumberOfDeadLeavesPerTillerRangeCondition);
                }
                RangeBasedCondition AverageNumberOfLeavesPerTillerRangeCondition = new RangeBasedCondition(AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller);
                if (AverageNumberOfLeavesPerTillerRangeCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.AverageNumberOfLeavesPerTiller.ValueType))
                {
                    conditionsCollection.AddCondition(AverageNumberOfLeavesPerTillerRangeCondition);
                }

                // Concatenates each sub-strategy's postcondition outcome, each tagged with its own
                // call identifier from the string pool.
                string outcomeAggregationTest = "";
                outcomeAggregationTest += aboveBelowGroundDryMassPartitioning.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(18995));
                outcomeAggregationTest += stalkNonStalkDryMassPartitioning.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(19209));
                outcomeAggregationTest += stalkFreshMass.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(19417));
                outcomeAggregationTest += trashTopsDryPartitioning.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(19589));
                // Aggregated sub-strategy messages are reported only when at least one
                // sub-strategy returned text.
                if (outcomeAggregationTest != "")
                {
                    preConditions.TestsOut(outcomeAggregationTest, true, StringPool.GetString(3912));
                }

                // Checks the two auxiliary range conditions against the values copied above,
                // labelled with the caller's callID.
                string outcome = preConditions.VerifyPostconditions(conditionsCollection, callID);
                if (!string.IsNullOrEmpty(outcome))
                {
                    preConditions.TestsOut(outcome, true, "Test of properties' verification when updating " + GetType().Name);
                }
                return outcome;
            }
            catch (Exception ex)
            {
                // Any failure, including one from a sub-strategy, is rethrown with the class name,
                // keeping the original exception as the inner exception.
                string message = "Error in the execution of " + GetType().Name + " postcondition test.";
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// No conditions are added to conditionsCollection here, so the checks of this method come
        /// only from the four sub-strategies' precondition results.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {              
                ConditionsCollection conditionsCollection = new ConditionsCollection();
                Preconditions preConditions = new Preconditions();
                string outcomeAggregationTest = "";
                // Sub-strategy outcomes are concatenated in the same order as in
                // TestPostConditions; each call passes its own string-pool identifier.
                outcomeAggregationTest += aboveBelowGroundDryMassPartitioning.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(18995));
                outcomeAggregationTest += stalkNonStalkDryMassPartitioning.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(19789));
                outcomeAggregationTest += stalkFreshMass.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(19417));
                outcomeAggregationTest += trashTopsDryPartitioning.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, StringPool.GetString(19589));
                // Reported only when some sub-strategy returned text; the returned value is the
                // outcome of this class's own verification below.
                if (outcomeAggregationTest != "")
                {
                    preConditions.TestsOut(outcomeAggregationTest, true, StringPool.GetString(4474));
                }

                string outcome = preConditions.VerifyPreconditions(conditionsCollection, callID);
                if (!string.IsNullOrEmpty(outcome))
                {
                    preConditions.TestsOut(outcome, true, "Test of properties' verification when updating " + GetType().Name);
                }
                return outcome;
            }
            catch (Exception ex)
            {
                // Rethrows with the class name and keeps the original exception as the inner
                // exception.
                string message = "Error in the execution of " + GetType().Name + " precondition test.";
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Entry point for the framework; it delegates to Estimate and adds the inner exception's
        /// type name and message to the rethrown message.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string message = "Error in the execution of " + GetType().Name + "." + ex.GetType().FullName + " " + ex.Message;
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// The order matters: dry mass is split above/below ground and into stalk/non-stalk first.
        /// The leaf averages are then set, before trash/tops runs, in the same branch. Stalk fresh
        /// mass runs last, when stalk dry mass exists.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
        
            // These two sub-strategies run on every call, whatever the tiller population or stalk
            // mass.
            aboveBelowGroundDryMassPartitioning.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            stalkNonStalkDryMassPartitioning.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            int i;
            // When the tiller population is zero or negative, the averages are not recomputed, so
            // Auxiliary keeps its earlier values, and trash/tops is not updated on that step.
            if (states1.TillerPopulation > 0)
            {
                double totalTillerNumber = 0;
                double totalTillerNumberOfLeaves = 0;
                double totalDeadLeaves = 0;
                int nrTillerAlive=0;
                // First pass only counts cohorts flagged alive; the count sets how many entries
                // the weighted sums below read.
                foreach (TillerAuxiliary currentTillAux in auxiliary.TillerAuxiliary)
                {
                    if (currentTillAux.IsTillerAlive)
                    {
                        nrTillerAlive++;
                    }
                }
                // Reads the first nrTillerAlive entries of TillerAuxiliary and TillerStates,
                // pairing them by the same index, so both lists must stay aligned cohort by
                // cohort.
                for (i = 0; i < nrTillerAlive; i++)
                {
                    totalTillerNumber += auxiliary.TillerAuxiliary[i].NumOfTillersRepresentedInTheCohort;
                    // Leaf counts are weighted by how many tillers each cohort stands for.
                    // Example: a cohort of 3 tillers with 10 leaves and 2 dead, and a cohort of 1
                    // tiller with 6 leaves and 0 dead, give 4 tillers, 36 leaves and 6 dead
                    // leaves.
                    totalTillerNumberOfLeaves += states1.TillerStates[i].TotalNumOfLeaves * auxiliary.TillerAuxiliary[i].NumOfTillersRepresentedInTheCohort;
                    totalDeadLeaves += states1.TillerStates[i].NumOfDeadLeaves * auxiliary.TillerAuxiliary[i].NumOfTillersRepresentedInTheCohort;
                }
                // Weighted means over all represented tillers; the example above gives 36 / 4 = 9
                // leaves and 6 / 4 = 1.5 dead leaves per tiller.
                auxiliary.AverageNumberOfLeavesPerTiller = totalTillerNumberOfLeaves / totalTillerNumber;
                auxiliary.AverageNumberOfDeadLeavesPerTiller = totalDeadLeaves / totalTillerNumber;
                // Runs only inside this branch, after both averages have been written for this
                // step.
                trashTopsDryPartitioning.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            // Stalk fresh mass is updated only when there is positive stalk dry mass; otherwise
            // its outputs are left as they were.
            if (states1.StalkDryMass > 0)
            {
                stalkFreshMass.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }   
          
        }
        #endregion
    }
}
