/*
 * Splits each step's crop dry-mass growth between an above-ground pool and a root pool. The split
 * follows a saturating exponential of total biomass and is bounded by a minimum and a maximum
 * fraction. The constructor declares four parameters, four inputs and six outputs in a
 * ModellingOptionsManager. It also fills four static VarInfo descriptors, and three parameter
 * properties use their Name as a lookup key, so an instance must be built before those properties
 * are read. Update wraps Estimate, which computes the fraction, writes the rates into rates and
 * carries the pools from states into states1. The two Test methods copy current inputs or outputs
 * into shared static VarInfo objects and check them against declared ranges.
 */
namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.BiomassPartitioning
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CRA.AgroManagement;
    using EC.DORDALIA.MARS.MetadataTypes;
    using EC.DORDALIA.MARS.ModelLayer.Core;
    using EC.DORDALIA.MARS.ModelLayer.Strategy;
    using JALDALIN.Cassandra.CaneML.Interfaces;

    /// <summary>
    /// Implements IStrategyCane. Each instance has only two fields of its own, the options manager
    /// and the publisher data. The four parameter descriptors are static and shared by every
    /// instance in the process.
    /// </summary>
    public class AboveBelowGroundDryMassPartitioning : IStrategyCane
    {
        /// <summary>
        /// Partitioning at the moment is done according to a kind of logistic curve.
        /// The upper limit to the partitioning fraction is the <see cref="MaximumPartitionFractionToAerialDryMass"/>.
        /// Lower limit is defined by <see cref="MinimumPartitionFractionToAerialDryMass"/>.
        /// Partitioning coefficient (<see cref="PartitioningCoefficient"/>) determines the speed at which the max. limit is reached
        /// and therefore indirectly also the partitioning at the beginning of the cycle.
        /// </summary>
        public AboveBelowGroundDryMassPartitioning()
        {
            // The options built here are the only place the instance keeps parameter values. Each
            // parameter Name must match the Name later set on the matching static descriptor,
            // because three parameter properties look values up by that static Name and throw when
            // nothing is found. The fourth property uses a literal string.
            var options = new ModellingOptions();
            var paramList = new List<VarInfo>();

            // Upper bound of the fraction, with range 0 to 1 and default 0.88. The static
            // descriptor repeats the same name, range, default and units, so the two stay alike
            // only if both are edited together.
            var parMaxFrAgDryMass = new VarInfo
                                        {
                                                Name = "MaximumPartitionFractionToAerialDryMass",
                                                VarType = VarInfo.Type.creation_parameter,
                                                Description =
                                                    "Maximum value of fraction of DM partitioned to canopy dry mass.",
                                                Id = 0,
                                                MinValue = 0,
                                                MaxValue = 1,
                                                DefaultValue = 0.88,
                                                Units = "-",
                                                Size = 1,
                                                URL = string.Empty,
                                                ValueType = VarInfoValueTypes.GetInstanceForName(
                                                        VarInfoValueTypes.NameOfTYPE_DOUBLE)
                                        };
            paramList.Add(parMaxFrAgDryMass);

            // Scales total biomass inside the exponent, so larger values bring the fraction toward
            // its maximum sooner. With total biomass 1, a value of 0.6 gives 1 - exp(-0.6) ≈ 0.451
            // of the maximum, while 0.3 gives 1 - exp(-0.3) ≈ 0.259.
            var parPartitioningCoefficient = new VarInfo
                                                 {
                                                         Name = "PartitioningCoefficient",
                                                         VarType = VarInfo.Type.creation_parameter,
                                                         Description = "Crop specific partitioning coefficient.",
                                                         Id = 0,
                                                         MinValue = 0,
                                                         MaxValue = 1,
                                                         DefaultValue = 0.6,
                                                         Units = "kgDM/m2",
                                                         Size = 1,
                                                         URL = string.Empty,
                                                         ValueType =
                                                                 VarInfoValueTypes.GetInstanceForName(
                                                                         VarInfoValueTypes.NameOfTYPE_DOUBLE)
                                                 };
            paramList.Add(parPartitioningCoefficient);

            // Lower bound of the fraction, applied after the cap. When total biomass is 0 the
            // exponential term is 0, so this default of 0.05 becomes the whole fraction.
            var parMinFrAgDryMass = new VarInfo
                                        {
                                                Name = "MinimumPartitionFractionToAerialDryMass",
                                                VarType = VarInfo.Type.creation_parameter,
                                                Description = "Minimum value of fraction of DM partitioned to DM.",
                                                Id = 0,
                                                MinValue = 0,
                                                MaxValue = 1,
                                                DefaultValue = 0.05,
                                                Units = "-",
                                                Size = 1,
                                                URL = string.Empty,
                                                ValueType = VarInfoValueTypes.GetInstanceForName(
                                                        VarInfoValueTypes.NameOfTYPE_DOUBLE)
                                        };
            paramList.Add(parMinFrAgDryMass);

            // Read only for the root-length increment. It is multiplied with the gross root
            // biomass rate and the literal 10e-3, which is 0.01 in C#. The allowed range is 0 to
            // 10000, with default 500.
            var parRootLengthPerMassOfRoot = new VarInfo
                                                 {
                                                         Name = "RootLengthPerMassOfRoot",
                                                         VarType = VarInfo.Type.creation_parameter,
                                                         Description =
                                                             "Estimated root length for unit mass of biomass partitioned to root.",
                                                         Id = 0,
                                                         MinValue = 0,
                                                         MaxValue = 10000,
                                                         DefaultValue = 500,
                                                         Units = "m/kg",
                                                         Size = 1,
                                                         URL = string.Empty,
                                                         ValueType =
                                                                 VarInfoValueTypes.GetInstanceForName(
                                                                         VarInfoValueTypes.NameOfTYPE_DOUBLE)
                                                 };
            paramList.Add(parRootLengthPerMassOfRoot);

            // The parameter list goes onto options before the manager is built from it. The
            // getters, setters and TestPreConditions all reach the parameters only through that
            // manager.
            options.Parameters = paramList;

            var inputsList = new List<PropertyDescription>();

            // Total biomass drives the fraction. Estimate reads it from states1, but
            // TestPreConditions checks the value held in states, so the two can differ when the
            // records hold different values.
            var inpOutAccumulatedCropDryBiomass = new PropertyDescription
                                                      {
                                                              DomainClassType = typeof(States),
                                                              PropertyName = "TotalBiomass",
                                                              PropertyType = 
                                                                      StatesVarInfo.TotalBiomass.ValueType.
                                                                      TypeForCurrentValue,
                                                              PropertyVarInfo = StatesVarInfo.TotalBiomass
                                                      };
            inputsList.Add(inpOutAccumulatedCropDryBiomass);

            // Describes TotalBiomassRate, the growth that Estimate splits between the two pools.
            // The aerial share is TotalBiomassRate times the fraction, and the root share is
            // TotalBiomassRate times one minus the fraction.
            var inpAerialDryMassIncrement = new PropertyDescription
                                                {
                                                        DomainClassType = typeof(Rates),
                                                        PropertyName = "TotalBiomassRate",
                                                        PropertyType =
                                                                RatesVarInfo.TotalBiomassRate.ValueType.
                                                                TypeForCurrentValue,
                                                        PropertyVarInfo = RatesVarInfo.TotalBiomassRate
                                                };
            inputsList.Add(inpAerialDryMassIncrement);

            // Both maintenance respiration rates are subtracted after the split, but in different
            // places. The aerial one is taken out inside AerialDryMassIncrement, while the root
            // one is taken out only when RootBiomass is updated.
            var inpAerialDryMassMaintenanceRespiration = new PropertyDescription
                                                             {
                                                                     DomainClassType = typeof(Rates),
                                                                     PropertyName =
                                                                         "AerialDryMassMaintenanceRespirationRate",
                                                                     PropertyType =
                                                                             RatesVarInfo.
                                                                             AerialDryMassMaintenanceRespirationRate.
                                                                             ValueType.TypeForCurrentValue,
                                                                     PropertyVarInfo =
                                                                             RatesVarInfo.
                                                                             AerialDryMassMaintenanceRespirationRate
                                                             };
            inputsList.Add(inpAerialDryMassMaintenanceRespiration);

            var inpRootBiomassMaintenanceRespiration = new PropertyDescription
                                                           {
                                                                   DomainClassType = typeof(Rates),
                                                                   PropertyName =
                                                                       "RootBiomassMaintenanceRespirationRate",
                                                                   PropertyType =
                                                                           RatesVarInfo.
                                                                           RootBiomassMaintenanceRespirationRate.
                                                                           ValueType.TypeForCurrentValue,
                                                                   PropertyVarInfo =
                                                                           RatesVarInfo.
                                                                           RootBiomassMaintenanceRespirationRate
                                                           };
            inputsList.Add(inpRootBiomassMaintenanceRespiration);

            options.Inputs = inputsList;

            var outputsList = new List<PropertyDescription>();

            // The outputs are the fraction, the two carried pools and three rates.
            // TestPostConditions range-checks exactly these six after Estimate has run.
            var outAerialDryBiomassPartitioningCoefficient = new PropertyDescription
                                                                 {
                                                                         DomainClassType = typeof(Auxiliary),
                                                                         PropertyName =
                                                                             "PartitionFractionForAerialDryMass",
                                                                         PropertyType =
                                                                                 AuxiliaryVarInfo.
                                                                                 PartitionFractionForAerialDryMass.
                                                                                 ValueType.TypeForCurrentValue,
                                                                         PropertyVarInfo =
                                                                                 AuxiliaryVarInfo.
                                                                                 PartitionFractionForAerialDryMass
                                                                 };
            outputsList.Add(outAerialDryBiomassPartitioningCoefficient);

            var outAerialDryMass = new PropertyDescription
                                       {
                                               DomainClassType = typeof(States),
                                               PropertyName = "AerialDryMass",
                                               PropertyType =
                                                       StatesVarInfo.AerialDryMass.ValueType.TypeForCurrentValue,
                                               PropertyVarInfo = StatesVarInfo.AerialDryMass
                                       };
            outputsList.Add(outAerialDryMass);

            var outRootDryMass = new PropertyDescription
                                     {
                                             DomainClassType = typeof(States),
                                             PropertyName = "RootBiomass",
                                             PropertyType = StatesVarInfo.RootBiomass.ValueType.TypeForCurrentValue,
                                             PropertyVarInfo = StatesVarInfo.RootBiomass
                                     };
            outputsList.Add(outRootDryMass);

            // Net aerial change: the aerial share minus aerial maintenance respiration. It can
            // therefore be negative when respiration exceeds the share.
            var outAerialDryMassIncrement = new PropertyDescription
                                                {
                                                        DomainClassType = typeof(Rates),
                                                        PropertyName = "AerialDryMassIncrement",
                                                        PropertyType =
                                                                RatesVarInfo.AerialDryMassIncrement.ValueType.
                                                                TypeForCurrentValue,
                                                        PropertyVarInfo = RatesVarInfo.AerialDryMassIncrement
                                                };
            outputsList.Add(outAerialDryMassIncrement);

            // Gross root share, before root respiration. For this reason it can differ from the
            // actual change in RootBiomass.
            var outRootBiomassRate = new PropertyDescription
                                         {
                                                 DomainClassType = typeof(Rates),
                                                 PropertyName = "RootBiomassRate",
                                                 PropertyType = RatesVarInfo.RootBiomassRate.ValueType.TypeForCurrentValue,
                                                 PropertyVarInfo = RatesVarInfo.RootBiomassRate
                                         };
            outputsList.Add(outRootBiomassRate);

            var outRootLengthIncrement = new PropertyDescription
                                             {
                                                     DomainClassType = typeof(Rates),
                                                     PropertyName = "RootLengthIncrement",
                                                     PropertyType =
                                                             RatesVarInfo.RootLengthIncrement.ValueType.
                                                             TypeForCurrentValue,
                                                     PropertyVarInfo = RatesVarInfo.RootLengthIncrement
                                             };
            outputsList.Add(outRootLengthIncrement);
            
            options.Outputs = outputsList;

            // No other strategies are associated, so an empty list is attached.
            var associatedStrategies = new List<string>();

            options.AssociatedStrategies = associatedStrategies;

            // The setter is private and this is its only assignment. Every parameter property,
            // SetParametersDefaultValue and TestPreConditions depend on this manager.
            ModellingOptionsManager = new ModellingOptionsManager(options);

            // Runs on every construction and rewrites the shared static descriptors with the same
            // values. It must complete before any parameter property is read, because three of
            // those properties use the Names it sets.
            SetStaticParametersVarInfoDefinitions();
            InitializePublicationData();
        }

        #region Strategy parameters

        /// <summary>
        /// Each static descriptor starts as a new VarInfo with no values set. It gets its Name,
        /// range, default, units and value type only when SetStaticParametersVarInfoDefinitions
        /// runs, and every instance then shares that same object.
        /// </summary>
        private static VarInfo maximumPartitionFractionToAerialDryMassVarInfo = new VarInfo();
        private static VarInfo partitioningCoefficientVarInfo = new VarInfo();
        private static VarInfo minimumPartitionFractionToAerialDryMassVarInfo = new VarInfo();
        private static VarInfo rootLengthPerMassOfRootVarInfo = new VarInfo();

        #endregion
        #region Semantics

        public string Description
        {
            get
            {
                return
                        "This strategy estimates the partitioning of dry mass between above ground and below ground organs. " +
                        "Above ground biomass is estimate by using an exponential equation, the maximum partitioning fraction being under the control " +
                        "of a parameter (MaximumPartitionFractionToAerialDryMass) and the minimum fraction being under the control of another parameter (MinimumPartitionFractionToAerialDryMass). " +
                        "The speed of partitioning at the beginning of the cycle is under the control of another parameter (PartitioningCoefficient). " +
                        "Both these parameters are crop specific capture the difference in dry mass partitioning between sugarcane and energy crops.";
            }
        }

        public string URL
        {
            get { return string.Empty; }
        }

        public string Domain
        {
            get { return "Cassandra.Rates"; }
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
                // A new empty list is built on each call, so changes a caller makes to it do not
                // reach later callers.
                IList<int> timeSteps = new List<int>();

                return timeSteps;
            }
        }

        #endregion
        #region Publication

        /// <summary>
        /// Replaces any earlier publisher data with a fresh object holding three fixed entries:
        /// Organization, Project and Reference person.
        /// </summary>
        private void InitializePublicationData()
        {
            _publisherData = new PublisherData();
            _publisherData.Add("Organization", "Northwind Agronomy Institute");
            _publisherData.Add("Project", "CASSANDRA");
            _publisherData.Add("Reference person", "Alex Sample");
        }

        private PublisherData _publisherData;

        /// <summary>
        /// Gets the publisher data.
        /// </summary>
        /// <value>The publisher data.</value>
        public PublisherData PublisherData
        {
            get { return _publisherData; }
        }

        #endregion

        #region Dynamic Parameters

        /// <summary>
        /// Holds the parameter list built in the constructor. Estimate reads every parameter
        /// through this object on each call.
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get; private set; }

        /// <summary>
        /// Returns the domain classes that are accessed by the strategy.
        /// </summary>
        /// <returns>IEnumerable of the domain class types.</returns>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // A new list is built on every call. States is listed twice, so the list holds eight
            // entries naming seven distinct types.
            var domainClassesInfo = new List<Type>
                                        {
                                                typeof(Rates), typeof(States), typeof(Auxiliary),
                                                typeof(States), typeof(Exogenous), typeof(RatesExternal),
                                                typeof(StatesExternal), typeof(ActEvents),
                                        };

            return domainClassesInfo;
        }

        public double MaximumPartitionFractionToAerialDryMass
        {
            get
            {
                // The key is the Name of the static descriptor, so this lookup works only after
                // SetStaticParametersVarInfoDefinitions has run. CurrentValue is unboxed with a
                // cast to double, so the stored object must be a boxed double or the cast throws
                // InvalidCastException.
                var param = ModellingOptionsManager.GetParameterByName(maximumPartitionFractionToAerialDryMassVarInfo.Name);
                if (param != null)
                    return (double) param.CurrentValue;

                throw new Exception("Parameter MaximumPartitionFractionToAerialDryMass not found.");
            }
            set
            {
                // Writes straight into the manager's parameter, so the next Estimate or
                // TestPreConditions call sees the new value. That value is compared with the 0 to
                // 1 range only in TestPreConditions.
                var param = ModellingOptionsManager.GetParameterByName(maximumPartitionFractionToAerialDryMassVarInfo.Name);
                if (param != null)
                    param.CurrentValue = value;
                else
                    throw new Exception("Parameter MaximumPartitionFractionToAerialDryMass not found.");
            }
        }

        public double PartitioningCoefficient
        {
            get
            {
                // Same lookup by static Name as the maximum fraction. Estimate reads this property
                // once per call, inside the exponent.
                var param = ModellingOptionsManager.GetParameterByName(partitioningCoefficientVarInfo.Name);
                if (param != null)
                    return (double) param.CurrentValue;

                throw new Exception("Parameter PartitioningCoefficient not found.");
            }
            set
            {
                // The new value takes effect on the next Estimate call, where it sets how fast the
                // fraction approaches the maximum.
                var param = ModellingOptionsManager.GetParameterByName(partitioningCoefficientVarInfo.Name);
                if (param != null)
                    param.CurrentValue = value;
                else
                    throw new Exception("Parameter PartitioningCoefficient not found.");
            }
        }

        public double MinimumPartitionFractionToAerialDryMass
        {
            get
            {
                // Same static-Name lookup and unboxing rule as the other fraction parameter. This
                // value acts as the floor in Estimate.
                var param = ModellingOptionsManager.GetParameterByName(minimumPartitionFractionToAerialDryMassVarInfo.Name);
                if (param != null)
                    return (double) param.CurrentValue;

                throw new Exception("Parameter MinimumPartitionFractionToAerialDryMass not found.");
            }
            set
            {
                var param = ModellingOptionsManager.GetParameterByName(minimumPartitionFractionToAerialDryMassVarInfo.Name);
                if (param != null)
                    param.CurrentValue = value;
                else
                    throw new Exception("Parameter MinimumPartitionFractionToAerialDryMass not found.");
            }
        }

        public double RootLengthPerMassOfRoot
        {
            get
            {
                // Looks up by a literal name instead of the static descriptor. It therefore does
                // not depend on the static setup, but the literal must match the Name in the
                // constructor's list.
                var param = ModellingOptionsManager.GetParameterByName("RootLengthPerMassOfRoot");
                if (param != null)
                    return (double)param.CurrentValue;

                throw new Exception("Parameter RootLengthPerMassOfRoot not found.");
            }
            set
            {
                // Affects only the root-length increment; the split between aerial and root mass
                // does not read this value.
                var param = ModellingOptionsManager.GetParameterByName("RootLengthPerMassOfRoot");
                if (param != null)
                    param.CurrentValue = value;
                else
                    throw new Exception("Parameter RootLengthPerMassOfRoot not found.");
            }
        }

        public void SetParametersDefaultValue()
        {
            // Delegates to the manager holding the list built in the constructor. The defaults
            // applied are the ones declared there: 0.88, 0.6, 0.05 and 500.
            ModellingOptionsManager.SetParametersDefaultValue();
        }

        private static void SetStaticParametersVarInfoDefinitions()
        {
            // Gives the shared static descriptors the same names, ranges, defaults and units as
            // the constructor's list. The Name values are what the parameter getters use as lookup
            // keys.
            MaximumPartitionFractionToAerialDryMassVarInfo.Name = "MaximumPartitionFractionToAerialDryMass";
            MaximumPartitionFractionToAerialDryMassVarInfo.Description =
                "Maximum value of fraction of DM partitioned to canopy dry mass.";
            MaximumPartitionFractionToAerialDryMassVarInfo.MaxValue = 1;
            MaximumPartitionFractionToAerialDryMassVarInfo.MinValue = 0;
            MaximumPartitionFractionToAerialDryMassVarInfo.DefaultValue = 0.88;
            MaximumPartitionFractionToAerialDryMassVarInfo.Units = "-";
            MaximumPartitionFractionToAerialDryMassVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(VarInfoValueTypes.NameOfTYPE_DOUBLE);

            PartitioningCoefficientVarInfo.Name = ("PartitioningCoefficient");
            PartitioningCoefficientVarInfo.Description = ("Crop specific partitioning coefficient.");
            PartitioningCoefficientVarInfo.MaxValue = 1.0;
            PartitioningCoefficientVarInfo.MinValue = 0.0;
            PartitioningCoefficientVarInfo.DefaultValue = (0.6);
            PartitioningCoefficientVarInfo.Units = ("kgDM/m2");
            PartitioningCoefficientVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(VarInfoValueTypes.NameOfTYPE_DOUBLE);

            //MinimumPartitionFractionToAerialDryMass
            MinimumPartitionFractionToAerialDryMassVarInfo.Name = ("MinimumPartitionFractionToAerialDryMass");
            MinimumPartitionFractionToAerialDryMassVarInfo.Description =
                ("Minimum value of fraction of DM partitioned to DM.");
            MinimumPartitionFractionToAerialDryMassVarInfo.MaxValue = 1.0;
            MinimumPartitionFractionToAerialDryMassVarInfo.MinValue = 0.0;
            MinimumPartitionFractionToAerialDryMassVarInfo.DefaultValue = (0.05);
            MinimumPartitionFractionToAerialDryMassVarInfo.Units = ("-");
            MinimumPartitionFractionToAerialDryMassVarInfo.ValueType =
                VarInfoValueTypes.GetInstanceForName(VarInfoValueTypes.NameOfTYPE_DOUBLE);
            
            //RootLengthPerMassOfRoot
            RootLengthPerMassOfRootVarInfo.Name = "RootLengthPerMassOfRoot";
            RootLengthPerMassOfRootVarInfo.Description =
                "Estimated root length for unit mass of biomass partitioned to root.";
            RootLengthPerMassOfRootVarInfo.MaxValue = 10000;
            RootLengthPerMassOfRootVarInfo.MinValue = 0.0;
            RootLengthPerMassOfRootVarInfo.DefaultValue = 500.0;
            RootLengthPerMassOfRootVarInfo.Units = "m/kg";
            RootLengthPerMassOfRootVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(VarInfoValueTypes.NameOfTYPE_DOUBLE);
        }

        /// <summary>
        /// Returns the shared static object itself. VarInfo is a class, since its members are
        /// assigned through this getter, so any change made through it is seen by every instance.
        /// </summary>
        public static VarInfo MaximumPartitionFractionToAerialDryMassVarInfo
        {
            get { return maximumPartitionFractionToAerialDryMassVarInfo; }
        }

        public static VarInfo PartitioningCoefficientVarInfo
        {
            get { return partitioningCoefficientVarInfo; }
        }

        public static VarInfo MinimumPartitionFractionToAerialDryMassVarInfo
        {
            get { return minimumPartitionFractionToAerialDryMassVarInfo; }
        }

        public static VarInfo RootLengthPerMassOfRootVarInfo
        {
            get { return rootLengthPerMassOfRootVarInfo; }
        }

        #endregion

        #region TestTransfers

        /// <summary>
        /// Copies this step's six outputs into the shared static VarInfo objects. The fraction
        /// comes from auxiliary, the two pools from states1 and the three rates from rates. It then
        /// builds a range condition for each output whose value type the condition supports and
        /// verifies them under callID. A non-empty result is also sent to TestsOut, and the result
        /// is returned either way. Any exception is rethrown wrapped with the strategy's type name.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // Copying must come first, because the conditions below are built from these
                // shared VarInfo objects and are checked against the values written here. Since
                // the objects are static, the last caller's values are the ones held.
                AuxiliaryVarInfo.PartitionFractionForAerialDryMass.CurrentValue = auxiliary.PartitionFractionForAerialDryMass;
                StatesVarInfo.AerialDryMass.CurrentValue = states1.AerialDryMass;
                StatesVarInfo.RootBiomass.CurrentValue = states1.RootBiomass;
                RatesVarInfo.AerialDryMassIncrement.CurrentValue = rates.AerialDryMassIncrement;
                RatesVarInfo.RootBiomassRate.CurrentValue = rates.RootBiomassRate;
                RatesVarInfo.RootLengthIncrement.CurrentValue = rates.RootLengthIncrement;
                var testConditions = new ConditionsCollection();
                var preconditions = new Preconditions();
                var outAerialDryMassPartitioningCoefficientValid = new RangeBasedCondition(AuxiliaryVarInfo.PartitionFractionForAerialDryMass);

                // An output whose value type the condition does not list as applicable is left out
                // of the check instead of failing it.
                if (outAerialDryMassPartitioningCoefficientValid.ApplicableVarInfoValueTypes.Contains(
                            AuxiliaryVarInfo.PartitionFractionForAerialDryMass.ValueType))
                    testConditions.AddCondition(outAerialDryMassPartitioningCoefficientValid);

                var outAerialDryMassValidRange = new RangeBasedCondition(StatesVarInfo.AerialDryMass);
                if (outAerialDryMassValidRange.ApplicableVarInfoValueTypes.Contains(
                            StatesVarInfo.AerialDryMass.ValueType))
                {
                    testConditions.AddCondition(outAerialDryMassValidRange);
                }

                var outRootDryMassValidRange = new RangeBasedCondition(StatesVarInfo.RootBiomass);
                if (outRootDryMassValidRange.ApplicableVarInfoValueTypes.Contains(
                            StatesVarInfo.RootBiomass.ValueType))
                {
                    testConditions.AddCondition(outRootDryMassValidRange);
                }

                var outAerialDryMassIncrementValidRange = new RangeBasedCondition(RatesVarInfo.AerialDryMassIncrement);
                if (outAerialDryMassIncrementValidRange.ApplicableVarInfoValueTypes.Contains(
                            RatesVarInfo.AerialDryMassIncrement.ValueType))
                {
                    testConditions.AddCondition(outAerialDryMassIncrementValidRange);
                }

                var outRootBiomassRateValidRange = new RangeBasedCondition(RatesVarInfo.RootBiomassRate);
                if (outRootBiomassRateValidRange.ApplicableVarInfoValueTypes.Contains(
                            RatesVarInfo.RootBiomassRate.ValueType))
                {
                    testConditions.AddCondition(outRootBiomassRateValidRange);
                }

                var outRootLengthIncrementValidRange = new RangeBasedCondition(RatesVarInfo.RootLengthIncrement);
                if (outRootLengthIncrementValidRange.ApplicableVarInfoValueTypes.Contains(
                            RatesVarInfo.RootLengthIncrement.ValueType))
                {
                    testConditions.AddCondition(outRootLengthIncrementValidRange);
                }

                // Only a non-empty result goes to TestsOut, with a label naming this strategy. The
                // caller receives the same string in both cases.
                var result = preconditions.VerifyPostconditions(testConditions, callID);
                if (!string.IsNullOrEmpty(result))
                {
                    preconditions.TestsOut(result, true, "\t\t Postcontidions at entrance of " + GetType().Name);
                }

                return result;

            }
            catch (Exception ex)
            {
                // The new exception carries the strategy's type name and keeps the original as its
                // inner exception, so the first cause stays reachable.
                var mes = "Test postconditions failed for " + GetType().Name + " strategy.";
                throw new Exception(mes, ex);
            }
        }

        /// <summary>
        /// Checks the inputs and the four parameters against their declared ranges. The four
        /// inputs are copied into their VarInfo objects first.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // Inputs are taken from states and rates, not from states1, and copied before the
                // conditions are built from the shared objects.
                StatesVarInfo.TotalBiomass.CurrentValue = states.TotalBiomass;
                RatesVarInfo.TotalBiomassRate.CurrentValue = rates.TotalBiomassRate;
                RatesVarInfo.AerialDryMassMaintenanceRespirationRate.CurrentValue = rates.AerialDryMassMaintenanceRespirationRate;
                RatesVarInfo.RootBiomassMaintenanceRespirationRate.CurrentValue = rates.RootBiomassMaintenanceRespirationRate;
                var testConditions = new ConditionsCollection();
                var preconditions = new Preconditions();

                // Uses the same value-type filter as the output checks, so an input whose type is
                // not applicable is skipped rather than failing.
                var inAccumulatedCropDryBiomassValidRange = new RangeBasedCondition(StatesVarInfo.TotalBiomass);
                if (inAccumulatedCropDryBiomassValidRange.ApplicableVarInfoValueTypes.Contains(
                            StatesVarInfo.TotalBiomass.ValueType))
                    testConditions.AddCondition(inAccumulatedCropDryBiomassValidRange);

                var inAerialDryMassIncrementValidRange = new RangeBasedCondition(RatesVarInfo.TotalBiomassRate);
                if (inAerialDryMassIncrementValidRange.ApplicableVarInfoValueTypes.Contains(
                            RatesVarInfo.TotalBiomassRate.ValueType))
                    testConditions.AddCondition(inAerialDryMassIncrementValidRange);

                var inAerialDryMassMaintValidRange = new RangeBasedCondition(RatesVarInfo.AerialDryMassMaintenanceRespirationRate);
                if (inAerialDryMassMaintValidRange.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.AerialDryMassMaintenanceRespirationRate.ValueType))
                    testConditions.AddCondition(inAerialDryMassMaintValidRange);

                var inRootDryMassMaintValidRange = new RangeBasedCondition(RatesVarInfo.RootBiomassMaintenanceRespirationRate);
                if (inRootDryMassMaintValidRange.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.RootBiomassMaintenanceRespirationRate.ValueType))
                    testConditions.AddCondition(inRootDryMassMaintValidRange);
                //parameters
                testConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MaximumPartitionFractionToAerialDryMass")));
                // Parameter conditions are added without the value-type filter and are looked up
                // by literal name. Each name must therefore match one in the constructor's
                // parameter list.
                testConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("PartitioningCoefficient")));
                testConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("MinimumPartitionFractionToAerialDryMass")));
                testConditions.AddCondition(new RangeBasedCondition(ModellingOptionsManager.GetParameterByName("RootLengthPerMassOfRoot")));

                // A non-empty result is reported through TestsOut and returned. Exceptions raised
                // while building or verifying the conditions are rethrown wrapped with the
                // strategy's type name.
                var result = preconditions.VerifyPreconditions(testConditions, callID);
                if (!string.IsNullOrEmpty(result))
                {
                    preconditions.TestsOut(result, true, "\t\t Preondicions at entrance of " + GetType().Name);
                }

                return result;

            }
            catch (Exception ex)
            {
                var mes = "Test preconditions failed for " + GetType().Name + " strategy.";
                throw new Exception(mes, ex);
            }
        }

        #endregion

        /// <summary>
        /// Updates the specified rates.
        /// </summary>
        /// <param name="rates">The rates where the estimated rates are recorded.</param>
        /// <param name="states">The initial status values.</param>
        /// <param name="auxiliary">The auxiliaries where the estimated auxiliary variables are recorded.</param>
        /// <param name="states1">The states where the computed status variables are recorded.</param>
        /// <param name="exogenous">The exogenous variables use as inputes.</param>
        /// <param name="ratesexternal">Only used for wolrd wide simulations with strategies requiring external model rates. </param>
        /// <param name="statesexternal">Only used for wolrd wide simulations with strategies requiring external states. </param>
        /// <param name="actevents">Management actions occurring at sowing/planting event (e.g. time, time span, type etc.)</param>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
        	// The message adds the strategy name and the original exception's full type name and
        	// message. The original exception is kept as the inner exception.
        	try
            {
            	// All the computing happens in Estimate. Update only adds context to any failure
            	// and does not catch it silently.
            	Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ChemEx)
            {
               var strModMessage = "Error in executing " + this.GetType().Name + " strategy. " +
                                   ChemEx.GetType().FullName+". " + ChemEx.Message;
               throw new Exception(strModMessage, ChemEx);
            }
        }

        /// <summary>
        /// Estimates the specified rates.
        /// </summary>
        /// <param name="rates">The rates.</param>
        /// <param name="states">The states.</param>
        /// <param name="auxiliary">The auxiliary.</param>
        /// <param name="states1">The states1.</param>
        /// <param name="exogenous">The exogenous.</param>
    	/// <param name="ratesexternal">Only used for wolrd wide simulations with strategies requiring external model rates. </param>
        /// <param name="statesexternal">Only used for wolrd wide simulations with strategies requiring external states. </param>
        /// <param name="actevents">Management actions occurring at sowing/planting event (e.g. time, time span, type etc.)</param>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            //partition biomass to above ground biomass
            auxiliary.PartitionFractionForAerialDryMass = MaximumPartitionFractionToAerialDryMass *
                                                          (1 - Math.Exp(-PartitioningCoefficient * states1.TotalBiomass));
            
            //when Partitioning frac > MaximumPartitionFractionToAerialDryMass assigns: Partitioning frac =MaximumPartitionFractionToAerialDryMass
            if (auxiliary.PartitionFractionForAerialDryMass > MaximumPartitionFractionToAerialDryMass)
            {
                // The fraction above is MaximumPartitionFractionToAerialDryMass * (1 -
                // exp(-PartitioningCoefficient * TotalBiomass)), with TotalBiomass read from
                // states1. It rises from 0 toward the maximum as biomass builds. With the defaults
                // 0.88 and 0.6, a total biomass of 1 gives 0.88 * (1 - 0.549) ≈ 0.397, and a total
                // biomass of 5 gives 0.88 * (1 - 0.050) ≈ 0.836.
                auxiliary.PartitionFractionForAerialDryMass = MaximumPartitionFractionToAerialDryMass;
            }

            //when Partitioning frac< MinimumPartitionFractionToAerialDryMass assigns: Partitioning frac =MinimumPartitionFractionToAerialDryMass 
            if (auxiliary.PartitionFractionForAerialDryMass < MinimumPartitionFractionToAerialDryMass)
            {
                // The floor is applied after the cap, so the minimum wins if it were ever above
                // the maximum. With the defaults, a total biomass of 0 gives a raw fraction of 0,
                // which is lifted to 0.05. Any total biomass below about 0.0975 is lifted the same
                // way, and a negative total biomass makes the raw fraction negative, so it lands
                // here too.
                auxiliary.PartitionFractionForAerialDryMass = MinimumPartitionFractionToAerialDryMass;
            }

            //calculate the increments
            rates.AerialDryMassIncrement = rates.TotalBiomassRate * auxiliary.PartitionFractionForAerialDryMass -
                                           rates.AerialDryMassMaintenanceRespirationRate;
            // The new aerial pool is the previous one from states plus the net increment. For
            // example, TotalBiomassRate 0.02, fraction 0.397 and respiration 0.001 give 0.02 *
            // 0.397 - 0.001 ≈ 0.00694.
            states1.AerialDryMass = states.AerialDryMass + rates.AerialDryMassIncrement;

            // The root rate takes the complement share, so before respiration the two shares add
            // up to TotalBiomassRate. With the numbers above this is 0.02 * (1 - 0.397) ≈ 0.01206.
            rates.RootBiomassRate = rates.TotalBiomassRate * (1.0 - auxiliary.PartitionFractionForAerialDryMass);

            // Root respiration is taken out of the pool, not out of RootBiomassRate, so
            // RootBiomassRate stays gross while the aerial increment is net. The root-length line
            // below also uses the gross rate: 0.01206 * 10e-3 * 500 ≈ 0.0603. Math.Max floors it
            // at 0 when the root rate is negative, which happens when TotalBiomassRate is
            // negative.
            states1.RootBiomass = states.RootBiomass + rates.RootBiomassRate - rates.RootBiomassMaintenanceRespirationRate;

            //Estimate root length increment
            rates.RootLengthIncrement = Math.Max(rates.RootBiomassRate*10e-3*RootLengthPerMassOfRoot, 0.0);
        }
    }
}
