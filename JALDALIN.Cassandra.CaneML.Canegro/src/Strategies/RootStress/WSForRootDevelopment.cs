/*
 * Computes a water stress factor for root development from soil water content, permanent wilting
 * point and field capacity, and describes itself to the modelling framework. The constructor
 * declares three StatesExternal inputs and one StatesExternal output in a ModellingOptions object,
 * wraps it in a ModellingOptionsManager, and then fills the publisher data. Update delegates to
 * Estimate and rewraps any failure with the strategy's type name. TestPreConditions and
 * TestPostConditions loop over the soil layers, write each layer's values into shared static
 * VarInfo objects and build range conditions from them before verifying. Estimate reads the values
 * held directly on statesexternal, while both tests read them from statesexternal.SoilLayers.
 */
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System;
using System.Collections.Generic;
using System.Linq;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootStress
{
    /// <summary>
    /// Strategy with no parameters, no associated strategies and no per-instance state beyond its
    /// descriptive metadata, so all model values flow in and out through the StatesExternal
    /// argument.
    /// </summary>
    public class WSForRootDevelopment : IStrategyCane, IStrategy, IAnnotatable
    {
        /// <summary>
        /// Assigned once in the constructor by SetPublisherData, so the PublisherData property is
        /// never null after construction.
        /// </summary>
        private PublisherData publisherData;
        /// <summary>
        /// Holds the inputs and outputs declared in the constructor; SetParametersDefaultValue
        /// delegates to it.
        /// </summary>
        private ModellingOptionsManager modellingOptionsManager;

        public WSForRootDevelopment()
        {
            // Each input and output below has the same shape: the owning domain class, a property
            // name from the lookup call, the value type taken from the matching
            // StatesExternalVarInfo entry, and that VarInfo itself.
            ModellingOptions modellingOptions = new ModellingOptions();

            List<VarInfo> parameters = new List<VarInfo>();
            // Left empty; the strategy declares no parameters of its own.
            modellingOptions.Parameters = parameters;

            List<PropertyDescription> inputs = new List<PropertyDescription>();

            PropertyDescription soilWaterContent = new PropertyDescription();
            soilWaterContent.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal);
            soilWaterContent.PropertyName = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(14566);
            soilWaterContent.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.SoilWaterContent.ValueType.TypeForCurrentValue;
            soilWaterContent.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.SoilWaterContent;
            inputs.Add(soilWaterContent);

            PropertyDescription permanentWiltingPoint = new PropertyDescription();
            permanentWiltingPoint.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal);
            permanentWiltingPoint.PropertyName = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(14599);
            permanentWiltingPoint.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.PermanentWiltingPoint.ValueType.TypeForCurrentValue;
            permanentWiltingPoint.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.PermanentWiltingPoint;
            inputs.Add(permanentWiltingPoint);

            PropertyDescription fieldCapacity = new PropertyDescription();
            fieldCapacity.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal);
            fieldCapacity.PropertyName = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(14642);
            fieldCapacity.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.FieldCapacity.ValueType.TypeForCurrentValue;
            fieldCapacity.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.FieldCapacity;
            inputs.Add(fieldCapacity);

            // The three inputs are the same quantities Estimate reads and TestPreConditions
            // checks.
            modellingOptions.Inputs = inputs;

            List<PropertyDescription> outputs = new List<PropertyDescription>();

            PropertyDescription waterStressFactor = new PropertyDescription();
            waterStressFactor.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal);
            waterStressFactor.PropertyName = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(32945);
            waterStressFactor.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.WaterStressFactorForRootDevelopment.ValueType.TypeForCurrentValue;
            waterStressFactor.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.WaterStressFactorForRootDevelopment;
            outputs.Add(waterStressFactor);

            // The single output is the value Estimate writes and TestPostConditions checks.
            modellingOptions.Outputs = outputs;

            List<string> associatedStrategies = new List<string>();
            modellingOptions.AssociatedStrategies = associatedStrategies;

            // The manager is created only after Parameters, Inputs, Outputs and
            // AssociatedStrategies are all assigned, so it receives the complete description.
            modellingOptionsManager = new ModellingOptionsManager(modellingOptions);
            SetStaticParametersVarInfoDefinitions();
            SetPublisherData();
        }

        public string Description
        {
            get { return A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(32421); }
        }

        public string URL
        {
            get { return A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(469); }
        }

        public string Domain
        {
            get { return A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(611); }
        }

        public string ModelType
        {
            // Empty string; no model type is declared.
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
                // A new empty list is built on each read, so callers cannot change what later
                // reads return.
                IList<int> timeStep = new List<int>();
                return timeStep;
            }
        }

        private void SetPublisherData()
        {
            // Three key and value pairs, both sides of each taken from the same lookup call as the
            // other strings.
            publisherData = new PublisherData();
            publisherData.Add(A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(620), A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(12926));
            publisherData.Add(A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(676), A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(14547));
            publisherData.Add(A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(704), A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(723));
        }

        public PublisherData PublisherData
        {
            get { return publisherData; }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptionsManager; }
        }

        #region ICore Members

        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // Eight entries whose order matches the argument order of Update, Estimate and the two
            // test methods, which is why States appears twice: once for states and once for
            // states1.
            List<Type> DomainClasses = new List<Type>();
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
            DomainClasses.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
            DomainClasses.Add(typeof(ActEvents));
            return DomainClasses;
        }

        public void SetParametersDefaultValue()
        {
            // Forwards to the manager built in the constructor; with an empty parameter list it
            // has no values of this strategy's own to reset.
            modellingOptionsManager.SetParametersDefaultValue();
        }

        private static void SetStaticParametersVarInfoDefinitions()
        {
        }

        public string TestPostConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {
            try
            {
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                // One range condition is added per layer, so a profile with N layers yields N
                // conditions, and an empty SoilLayers list verifies an empty collection.
                for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
                {
                    // The VarInfo is static and shared, so its current value is overwritten on
                    // every pass and holds the last layer's value once the loop ends.
                    JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.WaterStressFactorForRootDevelopment.CurrentValue = statesexternal.SoilLayers[i].WaterStressFactorForRootDevelopment;
                    RangeBasedCondition rangeBased = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.WaterStressFactorForRootDevelopment);
                    // A condition is added only if range checking applies to the VarInfo's value
                    // type; otherwise that layer goes unchecked.
                    if (rangeBased.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.WaterStressFactorForRootDevelopment.ValueType))
                    {
                        conditions.AddCondition(rangeBased);
                    }
                }

                string result = preconditions.VerifyPostconditions(conditions, callID);
                // Only a non-empty result is reported through TestsOut; the result string is
                // returned either way.
                if (!System.String.IsNullOrEmpty(result))
                {
                    preconditions.TestsOut(result, true, "Canegro-specific call to strategy: " + this.GetType().Name);
                }

                return result;
            }
            catch (Exception exception)
            {
                // Any failure, including a null statesexternal or SoilLayers, is rethrown as a new
                // Exception whose message names this strategy and which keeps the original as its
                // inner exception.
                string msg = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2156) + GetType().Name + A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2263);
                throw new Exception(msg, exception);
            }
        }

        public string TestPreConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {
            try
            {
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();

                // Each pass sets all three shared VarInfo values from one layer before building
                // the three conditions.
                for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
                {
                    JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.SoilWaterContent.CurrentValue = statesexternal.SoilLayers[i].SoilWaterContent;
                    JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.PermanentWiltingPoint.CurrentValue = statesexternal.SoilLayers[i].PermanentWiltingPoint;
                    JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.FieldCapacity.CurrentValue = statesexternal.SoilLayers[i].FieldCapacity;

                    // The three blocks below are alike: a range condition per input VarInfo, added
                    // only when the VarInfo's value type is one the condition can check.
                    RangeBasedCondition rangeBased = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.SoilWaterContent);
                    if (rangeBased.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.SoilWaterContent.ValueType))
                    {
                        conditions.AddCondition(rangeBased);
                    }
                    RangeBasedCondition rangeBased1 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.PermanentWiltingPoint);
                    if (rangeBased1.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.PermanentWiltingPoint.ValueType))
                    {
                        conditions.AddCondition(rangeBased1);
                    }
                    RangeBasedCondition rangeBased2 = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.FieldCapacity);
                    if (rangeBased2.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternalVarInfo.FieldCapacity.ValueType))
                    {
                        conditions.AddCondition(rangeBased2);
                    }
                }

                // Uses VerifyPreconditions, while TestPostConditions uses VerifyPostconditions on
                // its own collection.
                string result = preconditions.VerifyPreconditions(conditions, callID);

                if (!System.String.IsNullOrEmpty(result))
                {
                    preconditions.TestsOut(result, true,
                                              "Canegro-specific call to strategy: " + this.GetType().Name);
                }

                return result;
            }
            catch (Exception exception)
            {
                // Same wrapping as in TestPostConditions, with a different closing message
                // fragment.
                string msg = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2156) + GetType().Name + A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2540);
                throw new Exception(msg, exception);
            }
        }

        public void Update(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                // All arguments pass through unchanged; Estimate reads and writes only
                // statesexternal.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception exception)
            {
                // The message joins lookup strings with this strategy's type name and the failing
                // exception's full type name and message, and the original exception is kept as
                // the inner exception.
                string msg = A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2641) + GetType().Name
                    + A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2787) + exception.GetType().FullName
                    + A.c26528ab1ca895cbf5e02babd2b8bf332.c24ef4a43c6e7f37114dfd966273bd49c(2862) + exception.Message;
                throw new Exception(msg, exception);
            }
        }

        public void Estimate(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
        {
            // The threshold is a quarter of the plant-available range. Example: FC 0.30, PWP 0.10
            // gives a range of 0.20 and a threshold of 0.05; SWC 0.14 gives 0.04, which is below
            // the threshold, so this branch runs.
            if (statesexternal.SoilWaterContent - statesexternal.PermanentWiltingPoint < 0.25 * (statesexternal.FieldCapacity - statesexternal.PermanentWiltingPoint))
            {
                // Scales linearly from 0 at the wilting point to 1 at the threshold, so both
                // branches give 1 at the boundary. Continuing the example: 4 × 0.04 / 0.20 = 0.8.
                // If FC equals PWP, this branch runs only when SWC is below PWP, so the division
                // gives negative infinity, which the clamp below sets to 0.
                statesexternal.WaterStressFactorForRootDevelopment = 4.0D * (statesexternal.SoilWaterContent - statesexternal.PermanentWiltingPoint) / (statesexternal.FieldCapacity - statesexternal.PermanentWiltingPoint);
            }
            else
            {
                // No stress once water above the wilting point reaches a quarter of the range,
                // e.g. SWC 0.15 or higher with FC 0.30 and PWP 0.10.
                statesexternal.WaterStressFactorForRootDevelopment = 1.0D;
            }
            // Soil drier than the wilting point makes the linear formula negative, e.g. SWC 0.08
            // gives 4 × (−0.02) / 0.20 = −0.4, so the factor is floored at 0 and stays within 0 to
            // 1.
            if (statesexternal.WaterStressFactorForRootDevelopment < 0.0D)
            {
                statesexternal.WaterStressFactorForRootDevelopment = 0.0D;
            }
        }

        #endregion
    }
}
