/*
 * Computes a soil layer's root length density coefficient from how much of the layer lies above
 * the current root depth, scaled by a weight factor and the smaller of two stress factors. The
 * constructor describes the inputs, root depth and single output in a ModellingOptionsManager,
 * which callers reach through the ModellingOptionsManager property. Update delegates to Estimate
 * and rewraps any failure. TestPreConditions and TestPostConditions copy each entry of SoilLayers
 * into shared static VarInfo objects and build one range check per value, covering the inputs and
 * the output respectively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth
{
    public class RootLengthDensityCoefficient : IStrategyCane
    {
        /// <summary>
        /// Filled once by InitializePublisherData during construction and only read afterwards
        /// through the PublisherData property.
        /// </summary>
        private PublisherData _publisherData;
        /// <summary>
        /// Readonly, so the constructor is the only place it can be assigned;
        /// SetParametersDefaultValue and the ModellingOptionsManager property both depend on it
        /// being set there.
        /// </summary>
        private readonly ModellingOptionsManager modellingOptions;

        /// <summary>
        /// Builds the strategy description first, then the options manager from it, then the
        /// publisher data. The manager has to exist before SetParametersDefaultValue is called,
        /// because that method forwards to it.
        /// </summary>
        public RootLengthDensityCoefficient()
        {
            // The parameter list is empty, so every value this strategy uses arrives through the
            // inputs below.
            var stratDescriptor = new ModellingOptions
            {
                Parameters = new List<VarInfo>
                {
                },
                Inputs = new List<PropertyDescription>
                {
                    new PropertyDescription
                    {
                        // Each input names its owning domain class, a property name made of the
                        // class name plus the variable name, the value type from the shared
                        // VarInfo, and the VarInfo itself. The five StatesExternal entries match
                        // the layer fields that Estimate reads.
                        DomainClassType = typeof (StatesExternal),
                        PropertyName = "StatesExternalWeightFactorForRootDistribution",
                        PropertyType = StatesExternalVarInfo.WeightFactorForRootDistribution.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesExternalVarInfo.WeightFactorForRootDistribution
                    },
                    new PropertyDescription
                    {
                        DomainClassType = typeof (StatesExternal),
                        PropertyName = "StatesExternalLayerBottomDepth",
                        PropertyType = StatesExternalVarInfo.LayerBottomDepth.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesExternalVarInfo.LayerBottomDepth
                    },
                    new PropertyDescription
                    {
                        DomainClassType = typeof (StatesExternal),
                        PropertyName = "StatesExternalLayerThickness",
                        PropertyType = StatesExternalVarInfo.LayerThickness.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesExternalVarInfo.LayerThickness
                    },
                    new PropertyDescription
                    {
                        DomainClassType = typeof (StatesExternal),
                        PropertyName = "StatesExternalAnaerobicStressForRootGrowth",
                        PropertyType =
                            StatesExternalVarInfo.AnaerobicStressForRootGrowth.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesExternalVarInfo.AnaerobicStressForRootGrowth
                    },
                    new PropertyDescription
                    {
                        DomainClassType = typeof (StatesExternal),
                        PropertyName = "StatesExternalWaterStressFactorForRootDevelopment",
                        PropertyType =
                            StatesExternalVarInfo.WaterStressFactorForRootDevelopment.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesExternalVarInfo.WaterStressFactorForRootDevelopment
                    },
                    new PropertyDescription
                    {
                        DomainClassType = typeof (States),
                        PropertyName = "StatesRootDepth",
                        PropertyType = StatesVarInfo.RootDepth.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesVarInfo.RootDepth
                    }
                },
                Outputs = new List<PropertyDescription>
                {
                    new PropertyDescription
                    {
                        // RootLengthDensityCoefficient is the only output, and it is the one field
                        // Estimate writes.
                        DomainClassType = typeof (StatesExternal),
                        PropertyName = "StatesExternalRootLengthDensityCoefficient",
                        PropertyType =
                            StatesExternalVarInfo.RootLengthDensityCoefficient.ValueType.TypeForCurrentValue,
                        PropertyVarInfo = StatesExternalVarInfo.RootLengthDensityCoefficient
                    }
                },
                AssociatedStrategies = new List<string>()
            };

            // The manager keeps the descriptor built above, so any input or output added to the
            // strategy must also be listed there.
            modellingOptions = new ModellingOptionsManager(stratDescriptor);

            InitStrategyAssociatedParameters();
            InitializePublisherData();
        }

        public string Description
        {
            get { return "Consistency of root system."; }
        }

        public string URL
        {
            get { return "http://www.modelproject.example/MetaStrategies/RootGrowth/RootLengthDensity"; }
        }

        public string Domain
        {
            get { return "Growth"; }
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
        /// A new empty list is returned on every read, so a caller that changes it does not change
        /// what later reads return.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> timeSteps = new List<int>();
                return timeSteps;
            }
        }

        private void InitializePublisherData()
        {
            _publisherData = new PublisherData();
            _publisherData.Add("Affiliation", "Metapp");
            _publisherData.Add("Copyright", "Example University 2012-2013");
            _publisherData.Add("CopyrightNotice",
                               "This file has been automatically generated by Meta-Strategy-Plus");
        }

        public PublisherData PublisherData
        {
            get { return _publisherData; }
        }

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptions; }
        }

        /// <summary>
        /// The types follow the parameter order of Update and Estimate: rates, states, auxiliary,
        /// states1, exogenous, ratesexternal, statesexternal, actevents. That is why States appears
        /// twice, once for states and once for states1.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            var classTypesOfLinkedObjects = new List<System.Type>();
            classTypesOfLinkedObjects.Add(typeof (Rates));
            classTypesOfLinkedObjects.Add(typeof (States));
            classTypesOfLinkedObjects.Add(typeof (Auxiliary));
            classTypesOfLinkedObjects.Add(typeof (States));
            classTypesOfLinkedObjects.Add(typeof (Exogenous));
            classTypesOfLinkedObjects.Add(typeof (RatesExternal));
            classTypesOfLinkedObjects.Add(typeof (StatesExternal));
            classTypesOfLinkedObjects.Add(typeof (CRA.AgroManagement.ActEvents)); return classTypesOfLinkedObjects;
        }

        /// <summary>
        /// Forwards to the options manager, which holds the descriptor that has no parameters.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            this.modellingOptions.SetParametersDefaultValue();
        }

        private static void InitStrategyAssociatedParameters()
        {
        }

        /// <summary>
        /// Checks the computed coefficient of every soil layer against the range of its VarInfo and
        /// returns the verification text.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary,
                                         States states1, Exogenous exogenous, RatesExternal ratesexternal,
                                         StatesExternal statesexternal, string callID)
        {
            try
            {
                var postConditions = new ConditionsCollection();

                var preConditionManager = new Preconditions();

                // Each pass overwrites the CurrentValue of the one static VarInfo with this
                // layer's coefficient, and a condition is built right after. Keeping the
                // assignment and the construction together in this order ties each condition to
                // its own layer. With no layers the collection stays empty.
                for (var i = 0; i < statesexternal.SoilLayers.Count; i++)
                {
                    StatesExternalVarInfo.RootLengthDensityCoefficient.CurrentValue = statesexternal.SoilLayers[i]
                                                                                                    .
                                                                                                    RootLengthDensityCoefficient;
                    var statesExternalRootLengthDensityCoefficientCondition =
                        new RangeBasedCondition(StatesExternalVarInfo.RootLengthDensityCoefficient);
                    // A condition is added only when RangeBasedCondition supports the variable's
                    // value type; otherwise the value for that layer goes unchecked.
                    if (statesExternalRootLengthDensityCoefficientCondition.ApplicableVarInfoValueTypes.Contains(
                        StatesExternalVarInfo.RootLengthDensityCoefficient.ValueType))
                        postConditions.AddCondition(statesExternalRootLengthDensityCoefficientCondition);
                }

                var postConditionsOutput = preConditionManager.VerifyPostconditions(postConditions, callID);

                // Output is reported through TestsOut only when verification produced text; the
                // same text is returned either way.
                if (!String.IsNullOrEmpty(postConditionsOutput))
                    preConditionManager.TestsOut(postConditionsOutput, true, "Post-conditions " + GetType().Name);

                return postConditionsOutput;
            }
            catch (Exception exc)
            {
                var msg = "Error during PostCondition Method test on strategy - " + GetType().Name +
                          " of Strategy class! ";
                throw new Exception(msg, exc);
            }
        }

        /// <summary>
        /// Checks root depth once and the five layer inputs for every soil layer against their
        /// VarInfo ranges.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary,
                                        States states1, Exogenous exogenous, RatesExternal ratesexternal,
                                        StatesExternal statesexternal, string callID)
        {
            try
            {
                // Root depth is read from states here, while Estimate reads it from states1.
                StatesVarInfo.RootDepth.CurrentValue = states.RootDepth;

                var preConditions = new ConditionsCollection();

                var preConditionManager = new Preconditions();

                // As in the post-condition check, every layer reuses the same static VarInfo
                // objects. Each value is assigned before its condition is built, so one set of
                // five conditions is added per layer.
                for (var i = 0; i < statesexternal.SoilLayers.Count; i++)
                {
                    StatesExternalVarInfo.WeightFactorForRootDistribution.CurrentValue = statesexternal.SoilLayers[i]
                                                                                                       .
                                                                                                       WeightFactorForRootDistribution;
                    StatesExternalVarInfo.LayerBottomDepth.CurrentValue = statesexternal.SoilLayers[i].
                                                                                         LayerBottomDepth;
                    StatesExternalVarInfo.LayerThickness.CurrentValue = statesexternal.SoilLayers[i].
                                                                                       LayerThickness;
                    StatesExternalVarInfo.AnaerobicStressForRootGrowth.CurrentValue = statesexternal.SoilLayers[i].
                                                                                                     AnaerobicStressForRootGrowth;
                    StatesExternalVarInfo.WaterStressFactorForRootDevelopment.CurrentValue = statesexternal.SoilLayers[i].
                                                                                                           WaterStressFactorForRootDevelopment;

                    var statesExternalWeightFactorForRootDistributionCondition =
                        new RangeBasedCondition(StatesExternalVarInfo.WeightFactorForRootDistribution);
                    if (statesExternalWeightFactorForRootDistributionCondition.ApplicableVarInfoValueTypes.Contains(
                        StatesExternalVarInfo.WeightFactorForRootDistribution.ValueType))
                        preConditions.AddCondition(statesExternalWeightFactorForRootDistributionCondition);

                    var statesExternalLayerBottomDepthCondition =
                        new RangeBasedCondition(StatesExternalVarInfo.LayerBottomDepth);
                    if (statesExternalLayerBottomDepthCondition.ApplicableVarInfoValueTypes.Contains(
                        StatesExternalVarInfo.LayerBottomDepth.ValueType))
                        preConditions.AddCondition(statesExternalLayerBottomDepthCondition);

                    var statesExternalLayerThicknessCondition =
                        new RangeBasedCondition(StatesExternalVarInfo.LayerThickness);
                    if (statesExternalLayerThicknessCondition.ApplicableVarInfoValueTypes.Contains(
                        StatesExternalVarInfo.LayerThickness.ValueType))
                        preConditions.AddCondition(statesExternalLayerThicknessCondition);

                    var statesExternalAnaerobicStressForRootGrowthCondition =
                        new RangeBasedCondition(StatesExternalVarInfo.AnaerobicStressForRootGrowth);
                    if (statesExternalAnaerobicStressForRootGrowthCondition.ApplicableVarInfoValueTypes.Contains(
                        StatesExternalVarInfo.AnaerobicStressForRootGrowth.ValueType))
                        preConditions.AddCondition(statesExternalAnaerobicStressForRootGrowthCondition);

                    var statesExternalWaterStressFactorForRootDevelopmentCondition =
                        new RangeBasedCondition(
                            StatesExternalVarInfo.WaterStressFactorForRootDevelopment);
                    if (statesExternalWaterStressFactorForRootDevelopmentCondition.ApplicableVarInfoValueTypes.Contains(
                        StatesExternalVarInfo.WaterStressFactorForRootDevelopment.ValueType))
                        preConditions.AddCondition(statesExternalWaterStressFactorForRootDevelopmentCondition);
                }

                // Root depth is not stored per layer, so its condition is built once, after the
                // loop.
                var statesRootDepthCondition = new RangeBasedCondition(StatesVarInfo.RootDepth);
                if (statesRootDepthCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.RootDepth.ValueType))
                    preConditions.AddCondition(statesRootDepthCondition);

                // All gathered conditions are verified in one call under the given callID.
                var preConditionsOutput = preConditionManager.VerifyPreconditions(preConditions, callID);

                if (!String.IsNullOrEmpty(preConditionsOutput))
                    preConditionManager.TestsOut(preConditionsOutput, true, "Pre-conditions " + GetType().Name);

                return preConditionsOutput;
            }
            catch (Exception exc)
            {
                var msg = "Error during PreCondition Method test on strategy - " + GetType().Name +
                          " of Strategy class! ";
                throw new Exception(msg, exc);
            }
        }

        /// <summary>
        /// Runs the estimate. Any exception is rethrown with a message that names this strategy and
        /// the original exception's type and message, and the original is kept as the inner
        /// exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary,
                           States states1, Exogenous exogenous, RatesExternal ratesexternal,
                           StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous,
                         ratesexternal, statesexternal, actevents);
            }
            catch (Exception exc)
            {
                var msg = "Error during Update " + GetType().Name + " of Strategy class! " +
                          "Exception type: " + exc.GetType().FullName + "; " +
                          "Message: " + exc.Message;
                throw new Exception(msg, exc);
            }
        }

        /// <summary>
        /// Works on the single-layer fields of statesexternal, not on SoilLayers. The layer spans
        /// from LayerBottomDepth minus LayerThickness (its top) down to LayerBottomDepth, and root
        /// depth falls below, inside or above that span.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary,
                             States states1, Exogenous exogenous, RatesExternal ratesexternal,
                             StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
        {
            // Ends up as the weight factor times the depth of this layer that roots occupy.
            double lengd;

            // Roots reach the bottom or deeper, so the whole thickness counts. Example: weight
            // 0.5, thickness 10, bottom 30, root depth 40 gives 0.5 × 10 = 5.
            if (statesexternal.LayerBottomDepth <= states1.RootDepth)
            {
                lengd = statesexternal.WeightFactorForRootDistribution * statesexternal.LayerThickness;
            }
            else if ((statesexternal.LayerBottomDepth > states1.RootDepth) &&
                     (states1.RootDepth > (statesexternal.LayerBottomDepth - statesexternal.LayerThickness)))
            {
                // The expression thickness × (1 − (bottom − root) / thickness) equals root depth
                // minus the layer top, the rooted part of the layer. Example: weight 0.5,
                // thickness 10, bottom 30, root 25 gives 0.5 × 10 × (1 − 5/10) = 2.5.
                lengd = statesexternal.WeightFactorForRootDistribution * statesexternal.LayerThickness *
                       (1.0 - (statesexternal.LayerBottomDepth - states1.RootDepth)/statesexternal.LayerThickness);
            }
            else
            {
                // Roots end at or above the layer top, so the layer has no root length. Example:
                // bottom 30, thickness 10, root 20 lands here and gives 0.
                lengd = 0.0f;
            }

            // Scales by the more limiting of the two stress factors. Example: lengd 2.5 with
            // anaerobic 0.8 and water 0.6 gives 2.5 × 0.6 = 1.5. If either factor is 0, the
            // coefficient is 0.
            statesexternal.RootLengthDensityCoefficient = lengd * Math.Min(statesexternal.AnaerobicStressForRootGrowth,
                                                                            statesexternal.
                                                                                WaterStressFactorForRootDevelopment);
        }
    }
}
