/*
 * Computes, for one tiller per call, the total and green leaf area per tiller. It does this by
 * running an inner LeafDynamicsC strategy and then retiring leaves by the thermal time they have
 * accumulated. The constructor builds the framework metadata and the modelling options, whose
 * parameters wrap the inner strategy's parameters, so every parameter accessor here reads or
 * writes that inner instance. Update wraps Estimate, which selects the tiller through the 1-based
 * auxiliary.TillerID, reads the previous step from states, and writes the new step into states1
 * and the auxiliary leaf flags. TestPreConditions and TestPostConditions first test the inner
 * strategy, then this strategy's own range conditions on its declared input and outputs.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Linq;

using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.MetadataTypes;
using CRA.AgroManagement;

using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Canegro;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    public partial class LeafAreaPerTillerC : IStrategyCane
    {
        /// <summary>
        /// Instance of the LeafDynamicsC strategy composing this strategy.
        /// </summary>
        private LeafDynamicsC LeafDynamicsCStrategy = new LeafDynamicsC();

        #region Constructor

        /// <summary>
        /// Standard constructor of the LeafAreaPerTillerC strategy
        /// </summary>
        public LeafAreaPerTillerC()
        {
            // Modelling options are built first, and both setup calls only fill private fields.
            // SetupModellingOptions reads LeafDynamicsCStrategy, which the field initializer has
            // already created before this constructor body runs, so the composite parameter
            // wrappers are bound to a real inner instance rather than to null.
            SetupModellingOptions();
            
            // Fills __PublisherData, the field the PublisherData property returns; before this
            // call that property would return null.
            this.SetupPublisherData(); 
        }//

        #endregion

        #region Properties

        /// <summary>
        /// Purpose: description of the LeafAreaPerTillerC strategy.
        /// Values: string
        /// Units: -
        /// Use: Set
        /// </summary>     
        public string Description
        {
            get { return "Computes leaf area development per tiller"; }
        }//

        /// <summary>
        /// Purpose: link to the source of this strategy
        /// Values: string
        /// Units: -
        /// Use: Set
        /// </summary>
        public string URL
        {
            get { return "www.research.example"; }
        }//

        /// <summary>
        /// Purpose: domain of this strategy
        /// Values: string
        /// Units: -
        /// Use: Set
        /// </summary>
        public string Domain
        {
            get { return "agricolture"; }
        }//

        /// <summary>
        /// Purpose: information about model type of this strategy
        /// Values: string
        /// Units: -
        /// Use: Set
        /// </summary>
        public string ModelType
        {
            get 
            {
                // Returns an empty string on every read, so no model type is declared for this
                // strategy.
                return "";
            }
        }//
      
        /// <summary>
        /// Purpose: informs whether this strategy provides a context for model runs.
        /// Values: bool
        /// Units: -
        /// Use: Set
        /// </summary>
        public bool IsContext
        {
            get 
            {
                // Always returns false, as the summary above describes: this strategy computes
                // values for a run and is not itself a context.
                return false;
            }
        }//

        /// <summary>
        /// Purpose: accessor of time steps of this strategy.
        /// Values: list of integers (empty)
        /// Units: Days
        /// Use: Set
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                // Builds a new empty list on every read, so callers always receive no time steps,
                // and any items they add to the returned list are not kept by this strategy.
                var timestep = new List<int>();
                return timestep;
            }
        }//
        #endregion

        #region PublisherData and ModellingOptionsManager

        /// <summary>
        /// Stores metadata of this strategy.
        /// </summary>
        private PublisherData __PublisherData;

        /// <summary>
        /// Informs the MARS framework about object containing metadata about this strategy.
        /// </summary>
        public PublisherData PublisherData { get { return __PublisherData; } }

        /// <summary>
        /// Initialize PublisherData object with metadata of this strategy.
        /// </summary>
        private void SetupPublisherData()
        {
            // Adds three key/value pairs, the strategy name, its URL and its author, each taken
            // from constants of this class, to a new PublisherData object.
            this.__PublisherData = new EC.DORDALIA.MARS.MetadataTypes.PublisherData();
            this.__PublisherData.Add(LeafAreaPerTillerC.strMETADATA_STRATEGY_NAME, LeafAreaPerTillerC.strMETADATA_STRATEGY_VALUE);
            this.__PublisherData.Add(LeafAreaPerTillerC.strMETADATA_STRATEGY_URL, LeafAreaPerTillerC.strMETADATA_STRATEGY_URL_VALUE);
            this.__PublisherData.Add(LeafAreaPerTillerC.strMETADATA_AUTHOR, LeafAreaPerTillerC.strMETADATA_AUTHOR_VALUE);
        }//

        /// <summary>
        /// Stores ModellingOptionsManager.
        /// </summary>
        private ModellingOptionsManager __ModellingOptionsManager;

        /// <summary>
        ///  Informs the MARS framework about object containing information about ModellingOptions of this strategy.
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get { return this.__ModellingOptionsManager; } }
        
        /// <summary>
        /// Initializes ModellingOptions of this strategy.
        /// </summary>
        private void SetupModellingOptions() 
        {
            // One ModellingOptions object collects the parameters, inputs, outputs and associated
            // strategies. It is handed to the ModellingOptionsManager only at the end of this
            // method, so every list must be assigned before that final line.
            ModellingOptions options = new ModellingOptions();

            //````Setting-up ModellingOptions' Parameters
            /// Create a List, as required for the ModellingOptions classe's Parameters attribute
            List<VarInfo> modellingOptionsParameters = new List<VarInfo>();
            /// Instantiate all parameters to be entered in the ModellingOptions   
            VarInfo BaseTemperatureForLeafEmission1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strBaseTemperatureForLeafEmission);
            // Each parameter is a CompositeStrategyVarInfo that pairs the inner LeafDynamicsC
            // instance with one of that strategy's name constants, so the parameter values are
            // held by the inner object and not by this class. Nineteen parameters are registered
            // this way, and the order of the Add calls is the order of options.Parameters.
            modellingOptionsParameters.Add(BaseTemperatureForLeafEmission1);
            VarInfo CutOffTemperatureForLeafEmission1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strCutOffTemperatureForLeafEmission);
            modellingOptionsParameters.Add(CutOffTemperatureForLeafEmission1);
            VarInfo MaximumNumberOfExpandingLeaves1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaximumNumberOfExpandingLeaves);
            modellingOptionsParameters.Add(MaximumNumberOfExpandingLeaves1);
            VarInfo LeafIDAboveWhichLeafAreaIsLimited1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strLeafIDAboveWhichLeafAreaIsLimited);
            modellingOptionsParameters.Add(LeafIDAboveWhichLeafAreaIsLimited1);
            VarInfo MaxLeafArea11 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafArea1);
            modellingOptionsParameters.Add(MaxLeafArea11);
            VarInfo MaxLeafArea21 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafArea2);
            modellingOptionsParameters.Add(MaxLeafArea21);
            VarInfo MaxLeafArea31 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafArea3);
            modellingOptionsParameters.Add(MaxLeafArea31);
            VarInfo MaxLeafLengthPerLeafNumber11 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafLengthPerLeafNumber1);
            modellingOptionsParameters.Add(MaxLeafLengthPerLeafNumber11);
            VarInfo MaxLeafLengthPerLeafNumber21 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafLengthPerLeafNumber2);
            modellingOptionsParameters.Add(MaxLeafLengthPerLeafNumber21);
            VarInfo MaxLeafLengthPerLeafNumber31 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafLengthPerLeafNumber3);
            modellingOptionsParameters.Add(MaxLeafLengthPerLeafNumber31);
            VarInfo MaxLeafWidthPerLeafNumber11 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafWidthPerLeafNumber1);
            modellingOptionsParameters.Add(MaxLeafWidthPerLeafNumber11);
            VarInfo MaxLeafWidthPerLeafNumber21 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafWidthPerLeafNumber2);
            modellingOptionsParameters.Add(MaxLeafWidthPerLeafNumber21);
            VarInfo MaxLeafWidthPerLeafNumber31 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaxLeafWidthPerLeafNumber3);
            modellingOptionsParameters.Add(MaxLeafWidthPerLeafNumber31);
            VarInfo PhyllocronIntervalBelowSwitchNumber1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strPhyllocronIntervalBelowSwitchNumber);
            modellingOptionsParameters.Add(PhyllocronIntervalBelowSwitchNumber1);
            VarInfo PhyllocronIntervalAboveSwitchNumber1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strPhyllocronIntervalAboveSwitchNumber);
            modellingOptionsParameters.Add(PhyllocronIntervalAboveSwitchNumber1);
            VarInfo LeafNumberAtPhyllocronSwitch1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strLeafNumberAtPhyllocronSwitch);
            modellingOptionsParameters.Add(LeafNumberAtPhyllocronSwitch1);
            VarInfo MaximumNumberOfGreenLeavesUnderWellWaterCondit2 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaximumNumberOfGreenLeavesUnderWellWaterConditions);
            modellingOptionsParameters.Add(MaximumNumberOfGreenLeavesUnderWellWaterCondit2);
            VarInfo NumberOfLeavesPerShootSenescedPer100StressDays1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strNumberOfLeavesPerShootSenescedPer100StressDays);
            modellingOptionsParameters.Add(NumberOfLeavesPerShootSenescedPer100StressDays1);
            VarInfo MaximumNumberOfLeavesPerTiller1 = new CompositeStrategyVarInfo(this.LeafDynamicsCStrategy, LeafDynamicsC.strMaximumNumberOfLeavesPerTiller);
            modellingOptionsParameters.Add(MaximumNumberOfLeavesPerTiller1);
            /// Store the strategy's parameters in the ModellingOptions
            options.Parameters = modellingOptionsParameters;

            //````Setting-up ModellingOptions' Inputs
            List<PropertyDescription> modellingOptionsInputs = new List<PropertyDescription>();
            // The only declared input is CriticalNumOfCohortsForLightInterception on the Auxiliary
            // class. Estimate reads it to decide whether the inner leaf dynamics run, and
            // TestPreConditions range-checks it.
            PropertyDescription CriticalNumOfCohortsForLightInterception = new PropertyDescription();
            CriticalNumOfCohortsForLightInterception.DomainClassType = typeof(Auxiliary);
            CriticalNumOfCohortsForLightInterception.PropertyName = "CriticalNumOfCohortsForLightInterception";
            // The property type is taken from the VarInfo's value type, so the declared type
            // follows the VarInfo definition instead of being written out a second time.
            CriticalNumOfCohortsForLightInterception.PropertyType = AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception.ValueType.TypeForCurrentValue;
            CriticalNumOfCohortsForLightInterception.PropertyVarInfo = AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception;
            modellingOptionsInputs.Add(CriticalNumOfCohortsForLightInterception);
            /// Store the strategy's inputs in the ModellingOptions
            options.Inputs = modellingOptionsInputs;

            //````Setting-up ModellingOptions' Outputs
            List<PropertyDescription> modellingOptionsOutputs = new List<PropertyDescription>();
            // Two outputs are declared on States, the total and the green leaf area per tiller.
            // Estimate writes both into the top-level states1 fields and into the current tiller's
            // TillerStates entry.
            PropertyDescription TotalLeafAreaPerTiller = new PropertyDescription();
            TotalLeafAreaPerTiller.DomainClassType = typeof(States);
            TotalLeafAreaPerTiller.PropertyName = "TotalLeafAreaPerTiller";
            TotalLeafAreaPerTiller.PropertyType = StatesVarInfo.TotalLeafAreaPerTiller.ValueType.TypeForCurrentValue;
            TotalLeafAreaPerTiller.PropertyVarInfo = StatesVarInfo.TotalLeafAreaPerTiller;
            modellingOptionsOutputs.Add(TotalLeafAreaPerTiller);
            PropertyDescription GreenLeafAreaPerTiller = new PropertyDescription();
            GreenLeafAreaPerTiller.DomainClassType = typeof(States);
            GreenLeafAreaPerTiller.PropertyName = "GreenLeafAreaPerTiller";
            GreenLeafAreaPerTiller.PropertyType = StatesVarInfo.GreenLeafAreaPerTiller.ValueType.TypeForCurrentValue;
            GreenLeafAreaPerTiller.PropertyVarInfo = StatesVarInfo.GreenLeafAreaPerTiller;
            modellingOptionsOutputs.Add(GreenLeafAreaPerTiller);
            /// Store the strategy's outputs in the ModellingOptions
            options.Outputs = modellingOptionsOutputs;

            //````Setting-up ModellingOptions' AssociatedStrategies
            List<String> modellingOptionsAssociatedStrategies = new List<String>();
            // The inner strategy is registered by its full type name; it is the same type as the
            // LeafDynamicsCStrategy instance that Estimate runs and whose parameters are wrapped
            // above.
            modellingOptionsAssociatedStrategies.Add(typeof(LeafDynamicsC).FullName);
            options.AssociatedStrategies = modellingOptionsAssociatedStrategies;

            //````Instantiating this strategy's ModellingOptionsManager with the created ModellingOptions object
            this.__ModellingOptionsManager = new ModellingOptionsManager(options);
        }//

        #endregion

        /// <summary>
        /// Informs the Framework about the Types of all C# model's classes.
        /// </summary>
        /// <returns>IList<System.Type></returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The types follow the order of the domain parameters of Update and Estimate: rates,
            // states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents.
            // States appears twice because both states and states1 are of that type.
            List<Type> typesForDomainClasses = new List<Type>();
            typesForDomainClasses.Add(typeof(Rates));
            typesForDomainClasses.Add(typeof(States));
            typesForDomainClasses.Add(typeof(Auxiliary));
            typesForDomainClasses.Add(typeof(States));
            typesForDomainClasses.Add(typeof(Exogenous));
            typesForDomainClasses.Add(typeof(RatesExternal));
            typesForDomainClasses.Add(typeof(StatesExternal));
            typesForDomainClasses.Add(typeof(ActEvents));

            return typesForDomainClasses;
        }//

        #region Parameters - Accessors
            /// <summary>
            /// Every parameter accessor in this region forwards to the inner LeafDynamicsC
            /// instance, so a value set here changes what that strategy uses during its own Update,
            /// and nothing is stored in this class. Estimate also reads this value and the cut-off
            /// temperature through these accessors to compute the step's thermal time.
            /// </summary>
            public double BaseTemperatureForLeafEmission
            {
                get
                {
                    return LeafDynamicsCStrategy.BaseTemperatureForLeafEmission;
                }
                set
                {
                    LeafDynamicsCStrategy.BaseTemperatureForLeafEmission = (double)value;
                }
            }//
            /// <summary>
            /// The second temperature bound passed, after the base temperature, to
            /// ThermalTimeLinearCalculator in Estimate.
            /// </summary>
            public double CutOffTemperatureForLeafEmission
            {
                get
                {
                    return LeafDynamicsCStrategy.CutOffTemperatureForLeafEmission;
                }
                set
                {
                    LeafDynamicsCStrategy.CutOffTemperatureForLeafEmission = (double)value;
                }
            }//
            /// <summary>
            /// Integer parameters are forwarded without conversion; the double ones go through a
            /// cast that leaves the value unchanged.
            /// </summary>
            public int MaximumNumberOfExpandingLeaves
            {
                get
                {
                    return LeafDynamicsCStrategy.MaximumNumberOfExpandingLeaves;
                }
                set
                {
                    LeafDynamicsCStrategy.MaximumNumberOfExpandingLeaves = value;
                }
            }//
            /// <summary>
            /// Like every accessor here, this one has no range check of its own; whatever range
            /// applies is set by the inner strategy and its VarInfo.
            /// </summary>
            public int LeafIDAboveWhichLeafAreaIsLimited
            {
                get
                {
                    return LeafDynamicsCStrategy.LeafIDAboveWhichLeafAreaIsLimited;
                }
                set
                {
                    LeafDynamicsCStrategy.LeafIDAboveWhichLeafAreaIsLimited = value;
                }
            }//
            /// <summary>
            /// MaxLeafArea1 to MaxLeafArea3, together with the length and width groups below, are
            /// held only by the inner strategy. How that strategy uses them is decided in its own
            /// code, not here.
            /// </summary>
            public double MaxLeafArea1
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafArea1;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafArea1 = (double)value;
                }
            }//
            public double MaxLeafArea2
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafArea2;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafArea2 = (double)value;
                }
            }//
            public double MaxLeafArea3
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafArea3;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafArea3 = (double)value;
                }
            }//
            public double MaxLeafLengthPerLeafNumber1
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafLengthPerLeafNumber1;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafLengthPerLeafNumber1 = (double)value;
                }
            }//
            public double MaxLeafLengthPerLeafNumber2
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafLengthPerLeafNumber2;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafLengthPerLeafNumber2 = (double)value;
                }
            }//
            public double MaxLeafLengthPerLeafNumber3
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafLengthPerLeafNumber3;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafLengthPerLeafNumber3 = (double)value;
                }
            }//
            public double MaxLeafWidthPerLeafNumber1
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafWidthPerLeafNumber1;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafWidthPerLeafNumber1 = (double)value;
                }
            }//
            public double MaxLeafWidthPerLeafNumber2
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafWidthPerLeafNumber2;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafWidthPerLeafNumber2 = (double)value;
                }
            }//
            public double MaxLeafWidthPerLeafNumber3
            {
                get
                {
                    return LeafDynamicsCStrategy.MaxLeafWidthPerLeafNumber3;
                }
                set
                {
                    LeafDynamicsCStrategy.MaxLeafWidthPerLeafNumber3 = (double)value;
                }
            }//
            /// <summary>
            /// The two phyllochron intervals are doubles, while the switch leaf number below is an
            /// int. All three are forwarded unchanged to the inner strategy.
            /// </summary>
            public double PhyllocronIntervalBelowSwitchNumber
            {
                get
                {
                    return LeafDynamicsCStrategy.PhyllocronIntervalBelowSwitchNumber;
                }
                set
                {
                    LeafDynamicsCStrategy.PhyllocronIntervalBelowSwitchNumber = (double)value;
                }
            }//
            public double PhyllocronIntervalAboveSwitchNumber
            {
                get
                {
                    return LeafDynamicsCStrategy.PhyllocronIntervalAboveSwitchNumber;
                }
                set
                {
                    LeafDynamicsCStrategy.PhyllocronIntervalAboveSwitchNumber = (double)value;
                }
            }//
            public int LeafNumberAtPhyllocronSwitch
            {
                get
                {
                    return LeafDynamicsCStrategy.LeafNumberAtPhyllocronSwitch;
                }
                set
                {
                    LeafDynamicsCStrategy.LeafNumberAtPhyllocronSwitch = value;
                }
            }//
            /// <summary>
            /// The leaf-count parameters from here to the end of the region are all ints, stored by
            /// the inner strategy.
            /// </summary>
            public int MaximumNumberOfGreenLeavesUnderWellWaterConditions
            {
                get
                {
                    return LeafDynamicsCStrategy.MaximumNumberOfGreenLeavesUnderWellWaterConditions;
                }
                set
                {
                    LeafDynamicsCStrategy.MaximumNumberOfGreenLeavesUnderWellWaterConditions = value;
                }
            }//
            public int NumberOfLeavesPerShootSenescedPer100StressDays
            {
                get
                {
                    return LeafDynamicsCStrategy.NumberOfLeavesPerShootSenescedPer100StressDays;
                }
                set
                {
                    LeafDynamicsCStrategy.NumberOfLeavesPerShootSenescedPer100StressDays = value;
                }
            }//
            /// <summary>
            /// Estimate does not read this value; it is used only through the inner strategy.
            /// </summary>
            public int MaximumNumberOfLeavesPerTiller
            {
                get
                {
                    return LeafDynamicsCStrategy.MaximumNumberOfLeavesPerTiller;
                }
                set
                {
                    LeafDynamicsCStrategy.MaximumNumberOfLeavesPerTiller = value;
                }
            }//
        #endregion

        /// <summary>
        /// Replaces parameters of the strategy with default values.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            // Resets defaults through the manager, whose registered parameters wrap the inner
            // instance, and then directly on the inner strategy. Both calls therefore aim at
            // LeafDynamicsC's values, with the inner strategy's own reset running last.
            this.__ModellingOptionsManager.SetParametersDefaultValue();
            LeafDynamicsCStrategy.SetParametersDefaultValue();
        }//

        /// <summary>
        /// These static properties return the inner strategy's VarInfo descriptors unchanged, so
        /// each descriptor is defined once, in LeafDynamicsC, and shared by both strategies.
        /// </summary>
        public static VarInfo BaseTemperatureForLeafEmissionVarInfo
        {
            get
            {
                return LeafDynamicsC.BaseTemperatureForLeafEmissionVarInfo;
            }
        }//
        public static VarInfo CutOffTemperatureForLeafEmissionVarInfo
        {
            get
            {
                return LeafDynamicsC.CutOffTemperatureForLeafEmissionVarInfo;
            }
        }//
        public static VarInfo MaximumNumberOfExpandingLeavesVarInfo
        {
            get
            {
                return LeafDynamicsC.MaximumNumberOfExpandingLeavesVarInfo;
            }
        }//
        public static VarInfo LeafIDAboveWhichLeafAreaIsLimitedVarInfo
        {
            get
            {
                return LeafDynamicsC.LeafIDAboveWhichLeafAreaIsLimitedVarInfo;
            }
        }//
        public static VarInfo MaxLeafArea1VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafArea1VarInfo;
            }
        }//
        public static VarInfo MaxLeafArea2VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafArea2VarInfo;
            }
        }//
        public static VarInfo MaxLeafArea3VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafArea3VarInfo;
            }
        }//
        public static VarInfo MaxLeafLengthPerLeafNumber1VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafLengthPerLeafNumber1VarInfo;
            }
        }//
        public static VarInfo MaxLeafLengthPerLeafNumber2VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafLengthPerLeafNumber2VarInfo;
            }
        }//
        public static VarInfo MaxLeafLengthPerLeafNumber3VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafLengthPerLeafNumber3VarInfo;
            }
        }//
        public static VarInfo MaxLeafWidthPerLeafNumber1VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafWidthPerLeafNumber1VarInfo;
            }
        }//
        public static VarInfo MaxLeafWidthPerLeafNumber2VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafWidthPerLeafNumber2VarInfo;
            }
        }//
        public static VarInfo MaxLeafWidthPerLeafNumber3VarInfo
        {
            get
            {
                return LeafDynamicsC.MaxLeafWidthPerLeafNumber3VarInfo;
            }
        }//
        /// <summary>
        /// The same descriptor as LeafDynamicsC's is returned, so changing it there changes what
        /// this strategy exposes.
        /// </summary>
        public static VarInfo PhyllocronIntervalBelowSwitchNumberVarInfo
        {
            get
            {
                return LeafDynamicsC.PhyllocronIntervalBelowSwitchNumberVarInfo;
            }
        }//
        public static VarInfo PhyllocronIntervalAboveSwitchNumberVarInfo
        {
            get
            {
                return LeafDynamicsC.PhyllocronIntervalAboveSwitchNumberVarInfo;
            }
        }//
        public static VarInfo LeafNumberAtPhyllocronSwitchVarInfo
        {
            get
            {
                return LeafDynamicsC.LeafNumberAtPhyllocronSwitchVarInfo;
            }
        }//
        public static VarInfo MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo
        {
            get
            {
                return LeafDynamicsC.MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo;
            }
        }// 
        public static VarInfo NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo
        {
            get
            {
                return LeafDynamicsC.NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo;
            }
        }//
        /// <summary>
        /// The last forwarded descriptor, matching the last parameter registered in
        /// SetupModellingOptions.
        /// </summary>
        public static VarInfo MaximumNumberOfLeavesPerTillerVarInfo
        {
            get
            {
                return LeafDynamicsC.MaximumNumberOfLeavesPerTillerVarInfo;
            }
        }//

        #region Strategy's Declared Post Conditions

        /// <summary>
        /// Verifies correctness of the strategy's declared post conditions.
        /// </summary>
        /// <returns>An empty string in case the strategy's declared post conditions are correct, an error message otherwise</returns>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The range conditions below are built on the VarInfo objects, so both outputs are
                // first copied into their CurrentValue from the tiller selected by
                // auxiliary.TillerID. The ID is 1-based, so TillerID 3 reads TillerStates[2]. The
                // values come from the states argument, not from states1.
                StatesVarInfo.TotalLeafAreaPerTiller.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].TotalLeafAreaPerTiller;
                StatesVarInfo.GreenLeafAreaPerTiller.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].GreenLeafAreaPerTiller;
                //````Instantiating a ConditionsCollection that will later on be passed to the Preconditions object most adequated to verifying this strategy's Postconditions
                ConditionsCollection postconditionsConditionsCollection = new ConditionsCollection();

                //````Instantiating Preconditions
                Preconditions postconditions = new Preconditions();

                //````Instantiating a RangeBasedCondition to verify the consistency of TotalLeafAreaPerTiller
                RangeBasedCondition TotalLeafAreaPerTillerRangeBasedCondition = new RangeBasedCondition(StatesVarInfo.TotalLeafAreaPerTiller);
                // A condition is added only when RangeBasedCondition supports the VarInfo's value
                // type. Otherwise that output goes unchecked, and if neither is supported the
                // collection stays empty.
                if (TotalLeafAreaPerTillerRangeBasedCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TotalLeafAreaPerTiller.ValueType))
                {
                    postconditionsConditionsCollection.AddCondition(TotalLeafAreaPerTillerRangeBasedCondition);
                }

                //````Instantiating a RangeBasedCondition to verify the consistency of GreenLeafAreaPerTiller
                RangeBasedCondition GreenLeafAreaPerTillerRangeBasedCondition = new RangeBasedCondition(StatesVarInfo.GreenLeafAreaPerTiller);
                if (GreenLeafAreaPerTillerRangeBasedCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.GreenLeafAreaPerTiller.ValueType))
                {
                    postconditionsConditionsCollection.AddCondition(GreenLeafAreaPerTillerRangeBasedCondition);
                }

                //````Setting up the object of the LeafDynamicsC strategy for testing its postconditions

                string strTestPostConditionsResultsForComposite = "";
                // The inner strategy is tested first, with an empty callID whatever callID this
                // method received. A non-empty result is passed to TestsOut together with an
                // inner-strategy message, but it is not part of the string this method returns.
                strTestPostConditionsResultsForComposite += this.LeafDynamicsCStrategy.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, ""); 
                // Here, as in the check below, only a non-empty result string counts as a failure.
                if (strTestPostConditionsResultsForComposite != "")
                {
                    string errorMessageForCompositeStrategyTest = "Error detected while testing the postconditions of Strategy LeafDynamicsCStrategy";
                    postconditions.TestsOut(strTestPostConditionsResultsForComposite, true, errorMessageForCompositeStrategyTest);
                }

                //````Calling the method that will compare the postconditions defined in this strategy with their imposed value as defined/calculated during the model run
                string testPostConditionsResults = postconditions.VerifyPostconditions(postconditionsConditionsCollection, callID);

                //```Verifying whether a TestResult has been obtained during the analysis of LeafAreaPerTillerC's postconditions
                if (string.IsNullOrEmpty(testPostConditionsResults) != true)
                {
                    // The message names the runtime type of this object, so a subclass would be
                    // reported under its own name.
                    string errorMessage = "Error detected while testing the postconditions of Strategy " + this.GetType().Name;
                    postconditions.TestsOut(testPostConditionsResults, true, errorMessage);
                }
                // Returns only this strategy's own verification text; an empty string means its
                // declared postconditions held.
                return testPostConditionsResults;
            }
            catch (Exception error)
            {
                // Any exception, including one raised inside TestsOut or by the inner strategy's
                // test, is wrapped with this strategy's type name and rethrown, keeping the
                // original as the inner exception.
                string exceptionMessage = "Error detected while testing the Postconditions of Strategy " + this.GetType().Name + ", containing the following class:";
                throw new Exception(exceptionMessage, error);
            }//
        }//
        #endregion

        #region Strategy's Declared Preconditions

        /// <summary>
        /// Verifies correctness of the strategy's declared pre conditions.
        /// </summary>
        /// <returns>An empty string in case the strategy's declared pre conditions are correct, an error message otherwise</returns>
        /// /// callID: the execution context. Possible values can be StrategyMethodExecutionCall: during local Tests; ModelCoreCompositionContract: during ModelCore execution; CompositeStrategy: during composite tests
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // Copies this step's input into the VarInfo before the range condition is built on
                // it, so the check sees the current auxiliary value.
                AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception.CurrentValue = auxiliary.CriticalNumOfCohortsForLightInterception;
                //````Instantiating a ConditionsCollection that will later on be passed to the Preconditions object most adequated to verifying this strategy's Preconditions
                ConditionsCollection preconditionsConditionsCollection = new ConditionsCollection();

                //````Instantiating Preconditions
                Preconditions preconditions = new Preconditions();

                //````Instantiating a RangeBasedCondition to verify the consistency of CriticalNumOfCohortsForLightInterception
                RangeBasedCondition CriticalNumOfCohortsForLightInterceptionRangeBasedCondition = new RangeBasedCondition(AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception);
                // As with the outputs, the input is checked only when RangeBasedCondition supports
                // its value type.
                if (CriticalNumOfCohortsForLightInterceptionRangeBasedCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CriticalNumOfCohortsForLightInterception.ValueType))
                {
                    preconditionsConditionsCollection.AddCondition(CriticalNumOfCohortsForLightInterceptionRangeBasedCondition);
                }
                    
                //````Setting up the object of the LeafDynamicsC strategy for testing its preconditions
                string strTestPreConditionsResultsForComposite = "";
                // The inner preconditions run with an empty callID, and a failure there is
                // reported only through TestsOut. It does not stop the check of this strategy's
                // own input below.
                strTestPreConditionsResultsForComposite += this.LeafDynamicsCStrategy.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "");
                
                if (strTestPreConditionsResultsForComposite != "")
                {
                    string errorMessageForCompositeStrategyTest = "Error detected while testing the preconditions of Strategy LeafDynamicsCStrategy";
                    preconditions.TestsOut(strTestPreConditionsResultsForComposite, true, errorMessageForCompositeStrategyTest);
                }

                //````Calling the method that will compare the preconditions defined in this strategy with their imposed value as defined/calculated during the model run
                string testPreConditionsResults = preconditions.VerifyPreconditions(preconditionsConditionsCollection, callID);
                //```Verifying whether a TestResult has been obtained during the analysis of LeafAreaPerTillerC's preconditions
                if (string.IsNullOrEmpty(testPreConditionsResults) != true)
                {
                    string errorMessage = "Error detected while testing the preconditions of Strategy " + this.GetType().Name;
                    // Hands the failure text and this strategy's error message to TestsOut, and
                    // then still returns the text to the caller.
                    preconditions.TestsOut(testPreConditionsResults, true, errorMessage);
                }
                // An empty string means the one declared input passed.
                return testPreConditionsResults;
            }
            catch (Exception error)
            {
                // Any exception raised during the checks is wrapped with this strategy's type name
                // and rethrown, with the original kept as the inner exception.
                string exceptionMessage = "Error detected while testing the Postconditions of Strategy " + this.GetType().Name + ", containing the following class:";
                throw new Exception(exceptionMessage, error);
            }//
        }// 
        #endregion

        /// <summary>
        /// Executes the strategy after ensuring that all declared inputs satisfy the required pre conditions.
        /// </summary>
        /// <param name="rates">instance of the Rates domain class</param>
        /// <param name="states">instance of the States domain class</param>
        /// <param name="auxiliary">instance of the Auxiliary domain class</param>
        /// <param name="states1">instance of the States domain class</param>
        /// <param name="exogenous">instance of the Exogenous domain class</param>
        /// <param name="ratesexternal">instance of the RatesExternal domain class</param>
        /// <param name="statesexternal">instance of the StatesExternal domain class</param>
        /// <param name="actevents">instance of the ActEvents domain class from the AgroManagement model</param>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                // Update does no work beyond Estimate. It only turns any failure into an exception
                // whose message names this strategy and the original exception's type and message.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception error)
            {
                string exceptionMessage = "Error calculating rate in model " + this.GetType().Name + ", containing the following class:\n" + error.GetType().FullName + "\n" + "with message:\n" + error.Message;
                throw new Exception(exceptionMessage, error);
            }//
        }//

        /// <summary>
        /// Stores the strategy's model.
        /// </summary>
        /// <param name="rates">instance of the Rates domain class</param>
        /// <param name="states">instance of the States domain class</param>
        /// <param name="auxiliary">instance of the Auxiliary domain class</param>
        /// <param name="states1">instance of the States domain class</param>
        /// <param name="exogenous">instance of the Exogenous domain class</param>
        /// <param name="ratesexternal">instance of the RatesExternal domain class</param>
        /// <param name="statesexternal">instance of the StatesExternal domain class</param>
        /// <param name="actevents">instance of the ActEvents domain class from the AgroManagement model</param>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // Thermal time for this step comes from the day's maximum and minimum air temperature
            // and the base and cut-off temperatures forwarded from the inner strategy. It is added
            // further down to the age of each leaf that stays green.
            ThermalTime tempC = new ThermalTime();
            double thermaltime = tempC.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum, exogenous.AirTemperatureMinimum, BaseTemperatureForLeafEmission, CutOffTemperatureForLeafEmission);

            // TillerID is 1-based, and every access below subtracts one, so an ID of 0 or one
            // above the tiller count fails with an index error, which Update catches and wraps.
            int TillerID = auxiliary.TillerID;

            // A live tiller gets its leaves updated, retired and summed; a dead tiller takes the
            // else branch.
            if (auxiliary.TillerAuxiliary[TillerID - 1].IsTillerAlive)
            {
                // The inner leaf dynamics are skipped only when all three hold: a non-zero
                // critical cohort number, this tiller's own ID above it, and lodging-corrected
                // light interception above 0.7. Example: critical 4, tiller ID 6 and interception
                // 0.8 skip the update, while interception 0.6 or critical 0 let it run. Leaf
                // retirement and area summing below happen either way.
                if (!(auxiliary.CriticalNumOfCohortsForLightInterception != 0 && auxiliary.TillerAuxiliary[TillerID - 1].TillerID > auxiliary.CriticalNumOfCohortsForLightInterception && auxiliary.LightInterceptionCorrectedForLodging > 0.7))
                {
                    LeafDynamicsCStrategy.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                }
                // Both top-level totals are reset here and then used as accumulators for this
                // tiller, so after the loops they hold only the tiller of this call.
                states1.TotalLeafAreaPerTiller = 0.0;
                states1.GreenLeafAreaPerTiller = 0.0;
                // A leaf whose age, meaning thermal time since appearance as read from states, is
                // above 1650 is retired in the first loop.
                double maxThermalTimeForLeafSenescence = 1650.0;

                // Up to leaf index 10 the first loop never stops early. Beyond it, the first leaf
                // already flagged not alive ends the scan, and later leaves are left unchecked.
                int totalLeavesPerTiller = 10;
                int NumberOfGreenLeaves = 10;

                int LeafIndex;
                // The first loop walks leaves in index order, flags old leaves dead and unable to
                // expand, and raises the tiller's dead-leaf count in states1 by one for each newly
                // retired leaf.
                for (LeafIndex = 1; LeafIndex <= states1.TillerStates[TillerID - 1].LeafStates.Count; LeafIndex++)
                {
                    if (LeafIndex > totalLeavesPerTiller && auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].IsTheLeafAlive == false)
                    {
                        break;
                    }
                    else
                    {
                        // Age is read from the previous step in states, while the dead count and
                        // flags are written to states1 and auxiliary. A leaf that passes 1650 only
                        // through this call's thermal time is therefore not retired in this call.
                        if (states.TillerStates[TillerID - 1].LeafStates[LeafIndex - 1].ThermalTimeFromLeafAppearence > maxThermalTimeForLeafSenescence)
                        {
                            NumberOfGreenLeaves += 1;
                            // A leaf is counted only if its index is above the current dead count,
                            // so leaves already inside the count are not counted twice. Example:
                            // with NumOfDeadLeaves 2 and leaf 3 at age 1700, the count becomes 3
                            // and leaf 3 is flagged dead; leaf 2 at 1800 changes nothing.
                            if (LeafIndex > states1.TillerStates[TillerID - 1].NumOfDeadLeaves)
                            {
                                states1.TillerStates[TillerID - 1].NumOfDeadLeaves += 1;
                                auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].CanTheLeafFurtherExpand = false;
                                auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].IsTheLeafAlive = false;
                            }
                        }
                    }
                }

                // The second loop sums areas. Every leaf adds to the total, while only leaves
                // still alive after the dead-count check add to the green area and have this
                // step's thermal time added to their age.
                for (LeafIndex = 1; LeafIndex <= states1.TillerStates[TillerID - 1].LeafStates.Count; LeafIndex++)
                {
                    if (auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].IsTheLeafAlive)
                    {
                        // The dead count acts as a cutoff by LeafID. A live leaf whose ID is at or
                        // below it is retired here even if its own age is under 1650; for example,
                        // a count of 3 retires a live leaf with ID 2.
                        if (auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].LeafID <= states1.TillerStates[TillerID - 1].NumOfDeadLeaves)
                        {
                            auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].IsTheLeafAlive = false;
                            auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].CanTheLeafFurtherExpand = false;
                        }
                        else
                        {
                            // A surviving leaf stays flagged alive, adds its states1 area to the
                            // green total, and gets a states1 age equal to its states age plus
                            // this step's thermal time. The states1 age of a retired leaf is not
                            // written.
                            auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].IsTheLeafAlive = true;
                            states1.GreenLeafAreaPerTiller += states1.TillerStates[TillerID - 1].LeafStates[LeafIndex - 1].LeafArea;
                            states1.TillerStates[TillerID - 1].LeafStates[LeafIndex - 1].ThermalTimeFromLeafAppearence = states.TillerStates[TillerID - 1].LeafStates[LeafIndex - 1].ThermalTimeFromLeafAppearence + thermaltime;
                        }
                    }
                    // Dead leaves still count toward the total, so with non-negative leaf areas
                    // the total is never below the green area.
                    states1.TotalLeafAreaPerTiller += states1.TillerStates[TillerID - 1].LeafStates[LeafIndex - 1].LeafArea;
                }
                // The sums are copied into the tiller's own entry, so the per-tiller values
                // survive when the top-level fields are reset on a later call.
                states1.TillerStates[TillerID - 1].TotalLeafAreaPerTiller = states1.TotalLeafAreaPerTiller;
                states1.TillerStates[TillerID - 1].GreenLeafAreaPerTiller = states1.GreenLeafAreaPerTiller;
            }
            else
            {
                // For a dead tiller, the leaves are shut down only while the previous green area
                // is non-zero. Once that area is zero nothing at all is written, and states1 keeps
                // whatever values it already held.
                if (states.TillerStates[TillerID - 1].GreenLeafAreaPerTiller != 0d)
                {

                    // Every leaf of the tiller is flagged dead and unable to expand, whatever its
                    // age.
                    for (int LeafIndex = 1; LeafIndex <= states1.TillerStates[TillerID - 1].LeafStates.Count; LeafIndex++)
                    {
                        auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].IsTheLeafAlive = false;
                        auxiliary.TillerAuxiliary[TillerID - 1].LeafAuxiliary[LeafIndex - 1].CanTheLeafFurtherExpand = false;
                    }
                    // The total area carries over from the previous step and the green area drops
                    // to zero. The top-level states1 totals are not written in this branch.
                    states1.TillerStates[TillerID - 1].TotalLeafAreaPerTiller = states.TillerStates[TillerID - 1].TotalLeafAreaPerTiller;
                    states1.TillerStates[TillerID - 1].GreenLeafAreaPerTiller = 0d;
                }
            }
        }//
    }//
}
