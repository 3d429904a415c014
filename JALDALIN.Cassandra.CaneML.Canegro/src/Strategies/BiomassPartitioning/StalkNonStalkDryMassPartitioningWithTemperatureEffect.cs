/*
 * Splits each day's aerial dry-mass increment of a sugarcane crop between stalk and non-stalk
 * aerial mass, and sends mass to the stalk only once accumulated thermal time reaches a threshold
 * parameter. The constructor registers five parameters, three inputs and six outputs with a
 * ModellingOptionsManager, and the parameter properties read and write their values through that
 * manager by name. Update wraps Estimate, which adds a thermal-time increment into states1, picks
 * a partitioning coefficient from mean daily temperature, and adds the two rate shares to the
 * previous masses held in states. TestPreConditions and TestPostConditions range-check values by
 * first loading them into shared static variable descriptors.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning
{
    using System;
    using System.Collections.Generic;
    using System.Linq;    

    using EC.DORDALIA.MARS.ModelLayer.Core;
    using EC.DORDALIA.MARS.ModelLayer.Strategy;
    using EC.DORDALIA.MARS.MetadataTypes;

    using JALDALIN.Cassandra.CaneML.Interfaces;
    using JALDALIN.Cassandra.CaneML.Canegro;
    using JALDALIN.Cassandra.CaneML.Canegro.Utilities;

    using CRA.AgroManagement;

    /// <summary>
    /// Implements IStrategyCane. Each instance keeps its parameter values in its own
    /// ModellingOptionsManager, while the five static parameter descriptors are class-wide and are
    /// rewritten every time an instance is constructed.
    /// </summary>
    public class StalkNonStalkDryMassPartitioningWithTemperatureEffect : IStrategyCane
    {
        /// <summary>
        /// Builds the option set and hands it to a new ModellingOptionsManager, then fills the
        /// static parameter descriptors and the publisher data. A new instance therefore has a
        /// usable manager and PublisherData as soon as construction returns.
        /// </summary>
        public StalkNonStalkDryMassPartitioningWithTemperatureEffect()
        {
            // The option set declares three things: the parameters, with defaults and allowed
            // ranges; the values read from the domain classes; and the values written back.
            // AssociatedStrategies is empty, so no other strategy is declared as linked to this
            // one.
            var options = new ModellingOptions
            {
                Parameters = new List<VarInfo>
                             {
                                  new VarInfo
                                  {
                                      // Each parameter entry carries a default and a
                                      // MinValue/MaxValue pair. The Name strings must match
                                      // exactly the names passed to GetParameterByName in the
                                      // properties below, or those properties throw.
                                      DefaultValue = 10,
                                      Description = "The for development (base development temperature in 'CropPerformsPhenology.doc') in {degC}",
                                      Id = 0,
                                      MaxValue = 16,
                                      MinValue = 0,
                                      Name = "BaseTemperatureForStalkElongation",
                                      Size = 1,
                                      Units = "{degC}",
                                      URL = "",
                                      VarType = VarInfo.Type.Const,
                                      ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName)
                                  },
                                  new VarInfo
                                  {
                                      DefaultValue = 30,
                                      Description = "The limit temperature beyond which there is no development (temperature limit for development in 'CropPerformsPhenology.doc') in {degC}",
                                      Id = 0,
                                      MaxValue = 40,
                                      MinValue = 25,
                                      Name = "CutOffTemperatureForStalkElongation",
                                      Size = 1,
                                      Units = "{degC}",
                                      URL = "",
                                      VarType = VarInfo.Type.Const,
                                      ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName)
                                  },
                                  new VarInfo
                                  {
                                      DefaultValue = 1050,
                                      Description = "Thermal time needed to turn the cane stalk from partitioning mode of largely leaf [to store sugar] to largely stalk in {degCd}",
                                      Id = 0,
                                      MaxValue = 1800,
                                      MinValue = 800,
                                      Name = "ThermalTimeForStalkElongation",
                                      Size = 1,
                                      Units = "{degC}",
                                      URL = "",
                                      VarType = VarInfo.Type.Const,
                                      ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName)
                                  },
                                  new VarInfo
                                  {
                                      DefaultValue = 0.65,
                                      Description = "The shape parameter that modifies the level of partitioning to the stalk in terms of diurnal temperature. [dimensionless]",
                                      Id = 0,
                                      MaxValue = 1,
                                      MinValue = 0,
                                      Name = "PartitionFractionAtHighTemperature",
                                      Size = 1,
                                      Units = "None",
                                      URL = "",
                                      VarType = VarInfo.Type.Const,
                                      ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName)
                                  },
                                  new VarInfo
                                  {
                                      DefaultValue = 9,
                                      Description = "Optimum Temperature For Partitioning to Stalk when Thermal time for Stalk Elongation criterion has not been exceeded [degC]",
                                      Id = 0,
                                      MaxValue = 15,
                                      MinValue = 6,
                                      Name = "OptimumTemperatureForPartitioningToStalk",
                                      Size = 1,
                                      Units = "{degC}",
                                      URL = "",
                                      VarType = VarInfo.Type.Const,
                                      ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName)
                                  },
                             },
                Inputs = new List<PropertyDescription>
                         {
                                new PropertyDescription {
                                        // Daily maximum and minimum air temperature from Exogenous
                                        // feed the thermal-time increment, and
                                        // AerialDryMassIncrement from Rates is the amount that
                                        // gets split. The property types are taken from the shared
                                        // VarInfo catalogues, so the declared type follows the
                                        // catalogue entry.
                                        DomainClassType = typeof(Exogenous),
                                        PropertyName = "AirTemperatureMaximum",
                                        PropertyType = ExogenousVarInfo.AirTemperatureMaximum.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = ExogenousVarInfo.AirTemperatureMaximum
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(Exogenous),
                                        PropertyName = "AirTemperatureMinimum",
                                        PropertyType = ExogenousVarInfo.AirTemperatureMinimum.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = ExogenousVarInfo.AirTemperatureMinimum
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(Rates),
                                        PropertyName = "AerialDryMassIncrement",
                                        PropertyType = RatesVarInfo.AerialDryMassIncrement.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = RatesVarInfo.AerialDryMassIncrement
                                },
                         },
                Outputs = new List<PropertyDescription>
                          {
                                new PropertyDescription {
                                        // The outputs span Auxiliary, States and Rates. They are
                                        // the same six values that TestPostConditions copies into
                                        // their descriptors and range-checks after Estimate has
                                        // run.
                                        DomainClassType = typeof(Auxiliary),
                                        PropertyName = "StalkPartitioningCoefficient",
                                        PropertyType = AuxiliaryVarInfo.StalkPartitioningCoefficient.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = AuxiliaryVarInfo.StalkPartitioningCoefficient
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(States),
                                        PropertyName = "ThermalTimeForStalkElongation",
                                        PropertyType = StatesVarInfo.ThermalTimeForStalkElongation.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = StatesVarInfo.ThermalTimeForStalkElongation
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(States),
                                        PropertyName = "StalkDryMass",
                                        PropertyType = StatesVarInfo.StalkDryMass.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = StatesVarInfo.StalkDryMass
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(States),
                                        PropertyName = "NonStalkAerialDryMass",
                                        PropertyType = StatesVarInfo.NonStalkAerialDryMass.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = StatesVarInfo.NonStalkAerialDryMass
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(Rates),
                                        PropertyName = "StalkBiomassRate",
                                        PropertyType = RatesVarInfo.StalkBiomassRate.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = RatesVarInfo.StalkBiomassRate
                                },
                                new PropertyDescription {
                                        DomainClassType = typeof(Rates),
                                        PropertyName = "NonStalkBiomassRate",
                                        PropertyType = RatesVarInfo.NonStalkBiomassRate.ValueType.TypeForCurrentValue,
                                        PropertyVarInfo = RatesVarInfo.NonStalkBiomassRate
                                }
                          },
                AssociatedStrategies = new List<string>()
            };

            // This must run before anything reads or writes a parameter property, because every
            // getter and setter resolves its value through this field and would throw on a null
            // reference otherwise.
            this._ModellingOptionsManager = new ModellingOptionsManager(options);

            // Because the descriptors are static, each new instance writes the same constant
            // values over them again. DefineSelf then gives this instance its own fresh
            // PublisherData.
            DefineParametersVarInfo();
            DefineSelf();

        }
        
        /// <summary>
        /// These class-wide descriptors are exposed through the static *VarInfo properties. They
        /// are separate objects from the VarInfo entries given to the manager, so changing a
        /// parameter through an instance property leaves them untouched.
        /// </summary>
        private static VarInfo _BaseTemperatureForStalkElongationVarInfo = new VarInfo();
        private static VarInfo _CutOffTemperatureForStalkElongationVarInfo = new VarInfo();
        private static VarInfo _ThermalTimeForStalkElongationVarInfo = new VarInfo();
        private static VarInfo _PartitionFractionAtHighTemperatureVarInfo = new VarInfo();
        private static VarInfo _OptimumTemperatureForPartitioningToStalkVarInfo = new VarInfo();

        /// <summary>
        /// Gets the strategy description.
        /// </summary>
        public string Description
        {
            get { return "Canegro Biomass Allocation (MasterPlantDev/CropPerformsBiomassAllocation3.doc), proposed 2013-08-06, modified 2014-05-16 with temperature effect."; }
        }

        public string URL
        {
            get { return "https://models.example/strategies/partitioning"; }
        }

        /// <summary>
        /// Gets the area the strategy belongs to.
        /// E.g.: Crops, Soils, Weaher, etc.
        /// </summary>
        public string Domain
        {
            get { return "Crops"; }
        }

        /// <summary>
        /// Gets the model type.
        /// </summary>
        public string ModelType
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the flag if the variable represents a context that should not be copied when cloning
        /// </summary>
        public bool IsContext
        {
            get { return false; }
        }

        /// <summary>
        /// Whether to step at same rates of daily state integration (empty value)
        /// or to step at rates of the whole state update (the latter could contain a number of daily steps)
        /// </summary>
        public IList<int> TimeStep
        {
            //Doing empty in order to step all at same rate.
            get 
            {
                // A new empty list is built on every read, so a caller that modifies the returned
                // list cannot affect later reads.
                IList<int> l = new List<int>();
                return l;
            }
        }

        /// <summary>
        /// Stays null until DefineSelf runs in the constructor.
        /// </summary>
        private PublisherData _PublisherData;

        /// <summary>
        /// Initialize the PublisherData
        /// </summary>
        private void DefineSelf()
        {
            // Fixed descriptive entries. Nothing in this class reads them back.
            this._PublisherData = new PublisherData();
            this._PublisherData.Add("Registrant", "Sample Registrant");
            this._PublisherData.Add("Status", "Under Development");
            this._PublisherData.Add("Version", "1.0");
        }

        /// <summary>
        /// returns the attached PublisherData
        /// </summary>
        public PublisherData PublisherData
        {
            get { return this._PublisherData; }
        }

        private ModellingOptionsManager _ModellingOptionsManager;

        /// <summary>
        /// returns the attached ModellingOptionsManager
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return this._ModellingOptionsManager; }
        }

        /// <summary>
        /// Return list of Types of the in-out parameters of the strategy
        /// </summary>
        /// <returns></returns>
        public IEnumerable<System.Type> GetStrategyDomainClassesTypes()
        {
            // The order follows the argument list of Update and Estimate (Rates, States,
            // Auxiliary, States, Exogenous, RatesExternal, StatesExternal, ActEvents). States
            // therefore appears twice: once for the previous values and once for states1, which
            // receives the new values.
            List<System.Type> inoutparametertypes = new List<System.Type>();
            inoutparametertypes.Add(typeof(Rates));
            inoutparametertypes.Add(typeof(States));
            inoutparametertypes.Add(typeof(Auxiliary));
            inoutparametertypes.Add(typeof(States));
            inoutparametertypes.Add(typeof(Exogenous));
            inoutparametertypes.Add(typeof(RatesExternal));
            inoutparametertypes.Add(typeof(StatesExternal));
            inoutparametertypes.Add(typeof(ActEvents));

            return inoutparametertypes;
        }

        #region Variables associated with parameters
        /// <summary>
        /// Each parameter property looks its VarInfo up by name on every access rather than caching
        /// it, so it always returns the manager's current value, including after
        /// SetParametersDefaultValue. A missing name raises a plain Exception, and the getter casts
        /// CurrentValue to double.
        /// </summary>
        public double BaseTemperatureForStalkElongation
        {
            get
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("BaseTemperatureForStalkElongation");
                if (v != null)
                    return (double)v.CurrentValue;
                else
                    throw new Exception("BaseTemperatureForStalkElongation parameter information not found.");
            }
            // This setter does no range check of its own. An out-of-range value is only reported
            // when TestPreConditions wraps the manager's entry in a RangeBasedCondition.
            set
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("BaseTemperatureForStalkElongation");
                if (v != null)
                    v.CurrentValue = value;
                else
                    throw new Exception("BaseTemperatureForStalkElongation parameter information not found.");
            }
        }
        /// <summary>
        /// Passed to the thermal-time calculator together with the base temperature to bound the
        /// daily increment.
        /// </summary>
        public double CutOffTemperatureForStalkElongation
        {
            get
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("CutOffTemperatureForStalkElongation");
                if (v != null)
                    return (double)v.CurrentValue;
                else
                    throw new Exception("CutOffTemperatureForStalkElongation parameter information not found.");
            }
            set
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("CutOffTemperatureForStalkElongation");
                if (v != null)
                    v.CurrentValue = value;
                else
                    throw new Exception("CutOffTemperatureForStalkElongation parameter information not found.");
            }
        }
        /// <summary>
        /// This parameter is only the threshold. The state of the same name in States holds the
        /// accumulated thermal time, which Estimate compares against this value.
        /// </summary>
        public double ThermalTimeForStalkElongation
        {
            get
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("ThermalTimeForStalkElongation");
                if (v != null)
                    return (double)v.CurrentValue;
                else
                    throw new Exception("ThermalTimeForStalkElongation parameter information not found.");
            }
            set
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("ThermalTimeForStalkElongation");
                if (v != null)
                    v.CurrentValue = value;
                else
                    throw new Exception("ThermalTimeForStalkElongation parameter information not found.");
            }
        }
        /// <summary>
        /// After the threshold is passed, this value is the floor of the coefficient. The
        /// exponential term added to it is always positive and the sum is capped at 1, so the
        /// coefficient lies above this value and at most 1.
        /// </summary>
        public double PartitionFractionAtHighTemperature
        {
            get
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("PartitionFractionAtHighTemperature");
                if (v != null)
                    return (double)v.CurrentValue;
                else
                    throw new Exception("PartitionFractionAtHighTemperature parameter information not found.");
            }
            set
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("PartitionFractionAtHighTemperature");
                if (v != null)
                    v.CurrentValue = value;
                else
                    throw new Exception("PartitionFractionAtHighTemperature parameter information not found.");
            }
        }
        /// <summary>
        /// Estimate subtracts 2 from this value before using it. The exponential term equals
        /// exactly 1 when the mean daily temperature equals this value minus 2.
        /// </summary>
        public double OptimumTemperatureForPartitioningToStalk
        {
            get
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("OptimumTemperatureForPartitioningToStalk");
                if (v != null)
                    return (double)v.CurrentValue;
                else
                    throw new Exception("OptimumTemperatureForPartitioningToStalk parameter information not found.");
            }
            set
            {
                VarInfo v = this._ModellingOptionsManager.GetParameterByName("OptimumTemperatureForPartitioningToStalk");
                if (v != null)
                    v.CurrentValue = value;
                else
                    throw new Exception("OptimumTemperatureForPartitioningToStalk parameter information not found.");
            }
        }

        #endregion Variables associated with parameters

        /// <summary>
        /// Set parameters to default values all
        /// </summary>
        public void SetParametersDefaultValue()
        {
            // Delegates to the manager, which resets the parameter entries it holds. The static
            // descriptors are not involved.
            this._ModellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Writes the name, description, range, default, units and value type into each static
        /// descriptor. The ranges and defaults repeat those declared in the constructor's option
        /// set, so a change in one place needs the same change in the other to keep both
        /// descriptions consistent.
        /// </summary>
        private static void DefineParametersVarInfo()
        {
            BaseTemperatureForStalkElongationVarInfo.Name = "BaseTemperatureForStalkElongation";
            BaseTemperatureForStalkElongationVarInfo.Description = "The base development temperature for stalk elongation in {degC}";
            BaseTemperatureForStalkElongationVarInfo.MaxValue = 16; BaseTemperatureForStalkElongationVarInfo.MinValue = 0; BaseTemperatureForStalkElongationVarInfo.DefaultValue = 10;
            BaseTemperatureForStalkElongationVarInfo.Units = "{degC}";
            BaseTemperatureForStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName);

            CutOffTemperatureForStalkElongationVarInfo.Name = "CutOffTemperatureForStalkElongation";
            CutOffTemperatureForStalkElongationVarInfo.Description = "Cut off temperature for stalk elongation in {degC}";
            CutOffTemperatureForStalkElongationVarInfo.MaxValue = 40; CutOffTemperatureForStalkElongationVarInfo.MinValue = 25; CutOffTemperatureForStalkElongationVarInfo.DefaultValue = 30;
            CutOffTemperatureForStalkElongationVarInfo.Units = "{degC}";
            CutOffTemperatureForStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName);

            ThermalTimeForStalkElongationVarInfo.Name = "ThermalTimeForStalkElongation";
            ThermalTimeForStalkElongationVarInfo.Description = "Thermal time needed to turn the cane stalk from partitioning mode of largely leaf [to store sugar] to largely stalk in {degCd}";
            ThermalTimeForStalkElongationVarInfo.MaxValue = 1800; ThermalTimeForStalkElongationVarInfo.MinValue = 800; ThermalTimeForStalkElongationVarInfo.DefaultValue = 1050;
            ThermalTimeForStalkElongationVarInfo.Units = "{degC}";
            ThermalTimeForStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName);

            PartitionFractionAtHighTemperatureVarInfo.Name = "PartitionFractionAtHighTemperature";
            PartitionFractionAtHighTemperatureVarInfo.Description = "The shape parameter that modifies the level of partitioning to the stalk in terms of diurnal temperature. [dimensionless]";
            PartitionFractionAtHighTemperatureVarInfo.MaxValue = 1; PartitionFractionAtHighTemperatureVarInfo.MinValue = 0; PartitionFractionAtHighTemperatureVarInfo.DefaultValue = 0.65;
            PartitionFractionAtHighTemperatureVarInfo.Units = "None";
            PartitionFractionAtHighTemperatureVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName);

            OptimumTemperatureForPartitioningToStalkVarInfo.Name = "OptimumTemperatureForPartitioningToStalk";
            OptimumTemperatureForPartitioningToStalkVarInfo.Description = "Optimum Temperature For Partitioning to Stalk when Thermal time for Stalk Elongation criterion has not been exceeded [degC]";
            OptimumTemperatureForPartitioningToStalkVarInfo.MaxValue = 15; OptimumTemperatureForPartitioningToStalkVarInfo.MinValue = 6; OptimumTemperatureForPartitioningToStalkVarInfo.DefaultValue = 9;
            OptimumTemperatureForPartitioningToStalkVarInfo.Units = "{degC}";
            OptimumTemperatureForPartitioningToStalkVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(typeof(System.Double).FullName);
        }

        /// <summary>
        /// Get the VarInfo associated with the parameter named 'BaseTemperatureForStalkElongation'.
        /// </summary>
        public static VarInfo BaseTemperatureForStalkElongationVarInfo
        {
            // Returns the static descriptor. It is filled only once at least one instance has been
            // constructed; before that it is an empty VarInfo.
            get { return _BaseTemperatureForStalkElongationVarInfo; }
        }
        /// <summary>
        /// Get the VarInfo associated with the parameter named 'CutOffTemperatureForStalkElongation'.
        /// </summary>
        public static VarInfo CutOffTemperatureForStalkElongationVarInfo
        {
            get { return _CutOffTemperatureForStalkElongationVarInfo; }
        }
        /// <summary>
        /// Get the VarInfo associated with the parameter named 'ThermalTimeForStalkElongation'.
        /// </summary>
        public static VarInfo ThermalTimeForStalkElongationVarInfo
        {
            get { return _ThermalTimeForStalkElongationVarInfo; }
        }
        /// <summary>
        /// Get the VarInfo associated with the parameter named 'PartitionFractionAtHighTemperature'.
        /// </summary>
        public static VarInfo PartitionFractionAtHighTemperatureVarInfo
        {
            get { return _PartitionFractionAtHighTemperatureVarInfo; }
        }
        /// <summary>
        /// Get the VarInfo associated with the parameter named 'OptimumTemperatureForPartitioningToStalk'.
        /// </summary>
        public static VarInfo OptimumTemperatureForPartitioningToStalkVarInfo
        {
            get { return _OptimumTemperatureForPartitioningToStalkVarInfo; }
        }
        #region Implement IStrategy

        /// <summary>
        /// Test Post-conditions for the selected method
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The outputs are copied into the shared static descriptors first, because each
                // RangeBasedCondition below is built from a descriptor rather than from the
                // arguments. The copies are taken from states1 and not states, since states1 holds
                // the values Estimate just wrote.
                AuxiliaryVarInfo.StalkPartitioningCoefficient.CurrentValue = auxiliary.StalkPartitioningCoefficient;
                StatesVarInfo.ThermalTimeForStalkElongation.CurrentValue = states1.ThermalTimeForStalkElongation;
                StatesVarInfo.StalkDryMass.CurrentValue = states1.StalkDryMass;
                StatesVarInfo.NonStalkAerialDryMass.CurrentValue = states1.NonStalkAerialDryMass;
                RatesVarInfo.StalkBiomassRate.CurrentValue = rates.StalkBiomassRate;
                RatesVarInfo.NonStalkBiomassRate.CurrentValue = rates.NonStalkBiomassRate;

                ConditionsCollection condCollection = new ConditionsCollection();
                Preconditions preConditionsTestsHandler = new Preconditions();

                // A condition is added only when RangeBasedCondition lists the descriptor's value
                // type as applicable. Otherwise that output is left out of the check without any
                // message.
                RangeBasedCondition auxiliary_StalkPartitioningCoefficient = new RangeBasedCondition(AuxiliaryVarInfo.StalkPartitioningCoefficient);
                if (auxiliary_StalkPartitioningCoefficient.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.StalkPartitioningCoefficient.ValueType))
                { condCollection.AddCondition(auxiliary_StalkPartitioningCoefficient); }
                RangeBasedCondition states_ThermalTimeForStalkElongation = new RangeBasedCondition(StatesVarInfo.ThermalTimeForStalkElongation);
                if (states_ThermalTimeForStalkElongation.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ThermalTimeForStalkElongation.ValueType))
                { condCollection.AddCondition(states_ThermalTimeForStalkElongation); }
                RangeBasedCondition states_StalkDryMass = new RangeBasedCondition(StatesVarInfo.StalkDryMass);
                if (states_StalkDryMass.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.StalkDryMass.ValueType))
                { condCollection.AddCondition(states_StalkDryMass); }
                RangeBasedCondition states_NonStalkAerialDryMass = new RangeBasedCondition(StatesVarInfo.NonStalkAerialDryMass);
                if (states_NonStalkAerialDryMass.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.NonStalkAerialDryMass.ValueType))
                { condCollection.AddCondition(states_NonStalkAerialDryMass); }
                RangeBasedCondition rates_StalkBiomassRate = new RangeBasedCondition(RatesVarInfo.StalkBiomassRate);
                if (rates_StalkBiomassRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.StalkBiomassRate.ValueType))
                { condCollection.AddCondition(rates_StalkBiomassRate); }
                RangeBasedCondition rates_NonStalkBiomassRate = new RangeBasedCondition(RatesVarInfo.NonStalkBiomassRate);
                if (rates_NonStalkBiomassRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.NonStalkBiomassRate.ValueType))
                { condCollection.AddCondition(rates_NonStalkBiomassRate); }

                // A null or empty result counts as success. Any other text is forwarded to
                // TestsOut together with the strategy name, and is also returned to the caller.
                string testResults = preConditionsTestsHandler.VerifyPostconditions(condCollection, callID);

                if (!String.IsNullOrEmpty(testResults))
                    preConditionsTestsHandler.TestsOut(testResults, true, "Post-conditions not satisfied for strategy: " + this.GetType().Name);

                return testResults;

            }
            catch (Exception ex)
            {
                // Any failure, including a null argument hitting a member access above, is
                // rethrown as a new Exception naming the strategy, with the original kept as the
                // inner exception.
                string msgx = "TestPostConditions error for strategy: " + this.GetType().Name + ". ";
                throw new System.Exception(msgx, ex);
            }
        }
        /// <summary>
        /// Tests pre-conditions
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // Follows the same pattern as the post-condition test, but for the inputs: the
                // values are loaded into the shared descriptors before the conditions are built
                // from them.
                ExogenousVarInfo.AirTemperatureMaximum.CurrentValue = exogenous.AirTemperatureMaximum;
                ExogenousVarInfo.AirTemperatureMinimum.CurrentValue = exogenous.AirTemperatureMinimum;
                RatesVarInfo.AerialDryMassIncrement.CurrentValue = rates.AerialDryMassIncrement;

                ConditionsCollection condCollection = new ConditionsCollection();
                Preconditions preConditionsTestsHandler = new Preconditions();

                RangeBasedCondition exogenous_AirTemperatureMaximum = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMaximum);
                // Only input descriptors whose value type RangeBasedCondition supports are added,
                // just as for the outputs.
                if (exogenous_AirTemperatureMaximum.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.AirTemperatureMaximum.ValueType))
                { condCollection.AddCondition(exogenous_AirTemperatureMaximum); }
                RangeBasedCondition exogenous_AirTemperatureMinimum = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMinimum);
                if (exogenous_AirTemperatureMinimum.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.AirTemperatureMinimum.ValueType))
                { condCollection.AddCondition(exogenous_AirTemperatureMinimum); }
                RangeBasedCondition rates_AerialDryMassIncrement = new RangeBasedCondition(RatesVarInfo.AerialDryMassIncrement);
                if (rates_AerialDryMassIncrement.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.AerialDryMassIncrement.ValueType))
                { condCollection.AddCondition(rates_AerialDryMassIncrement); }

                //for model parameter/inputs
                condCollection.AddCondition(new RangeBasedCondition(this._ModellingOptionsManager.GetParameterByName("BaseTemperatureForStalkElongation")));
                // The parameter conditions skip the value-type test used for the inputs. They are
                // built from the manager's entries, so they check the values this instance is
                // actually using.
                condCollection.AddCondition(new RangeBasedCondition(this._ModellingOptionsManager.GetParameterByName("CutOffTemperatureForStalkElongation")));
                condCollection.AddCondition(new RangeBasedCondition(this._ModellingOptionsManager.GetParameterByName("ThermalTimeForStalkElongation")));
                condCollection.AddCondition(new RangeBasedCondition(this._ModellingOptionsManager.GetParameterByName("PartitionFractionAtHighTemperature")));
                condCollection.AddCondition(new RangeBasedCondition(this._ModellingOptionsManager.GetParameterByName("OptimumTemperatureForPartitioningToStalk")));

                // Inputs and parameters are verified together in a single call, so one result
                // string can report problems from both.
                string testResults = preConditionsTestsHandler.VerifyPreconditions(condCollection, callID);

                if (!String.IsNullOrEmpty(testResults))
                    preConditionsTestsHandler.TestsOut(testResults, true, "Pre-conditions not satisfied for strategy: " + this.GetType().Name);

                return testResults;
            }
            catch (Exception ex)
            {
                string msgx = "TestPostConditions error for strategy: " + this.GetType().Name + ". ";
                throw new System.Exception(msgx, ex);
            }
        }

        /// <summary>
        /// Method 'Update' of strategy 'StalkNonStalkDryMassPartitioningWithTemperatureEffect'
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // Update only adds error context. The new message records the exception type and
            // message, and the original stays attached as the inner exception, so the failing line
            // in Estimate can still be traced.
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                string msgx = "Error in " + GetType().Name + " strategy.\n" + "Error type: " + ex.GetType().FullName + ".\n" + "Error message: " + ex.Message;
                throw new System.Exception(msgx, ex);
            }

        }

        /// <summary>
        /// Method 'Estimate' of strategy 'StalkNonStalkDryMassPartitioningWithTemperatureEffect'
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // A new ThermalTime helper is created on every call; no helper state carries over
            // between days.
            ThermalTime thermalTime = new ThermalTime();
            // The day's increment comes from the maximum and minimum air temperature together with
            // the base and cut-off parameters. How these are combined is decided inside
            // ThermalTimeLinearCalculator.
            double thermalTimeIncrement = thermalTime.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum, exogenous.AirTemperatureMinimum, this.BaseTemperatureForStalkElongation, this.CutOffTemperatureForStalkElongation);

            // The previous total is read from states and the new total is written to states1,
            // which is where the threshold test and TestPostConditions read it.
            states1.ThermalTimeForStalkElongation = states.ThermalTimeForStalkElongation + thermalTimeIncrement;

            // The test uses today's updated total, so the switch happens on the day the threshold
            // is reached. With the default threshold of 1050, a previous total of 1040 and an
            // increment of 12 gives 1052, and stalk partitioning starts that same day.
            if (states1.ThermalTimeForStalkElongation >= this.ThermalTimeForStalkElongation)
            {
                // The coefficient is min(PartitionFractionAtHighTemperature + exp(-0.5 × (mean −
                // (optimum − 2))), 1). With the defaults 0.65 and 9, the exponential is centred at
                // 7 °C. A mean of 7 gives 0.65 + 1 = 1.65, capped to 1. A mean of 10 gives 0.65 +
                // e^-1.5 ≈ 0.873. A mean of 25 gives about 0.65 + 0.0001, so warm days approach
                // the parameter value. At or below 7 °C the sum reaches at least 1.65, so the cap
                // applies.
                auxiliary.StalkPartitioningCoefficient = Math.Min(this.PartitionFractionAtHighTemperature
                                                                        + Math.Exp(-0.5 * (exogenous.MeanDailyTemperature - (this.OptimumTemperatureForPartitioningToStalk - 2))), 1.0);
            }
            else
            {
                auxiliary.StalkPartitioningCoefficient = 0; //All biomass goes to non-stalk aerial structure until the thermal time threshold is reached.
            }

            // Both rates come from the same coefficient, so their sum equals
            // AerialDryMassIncrement up to rounding. For example, an increment of 20 with a
            // coefficient of 0.873 gives 17.46 to stalk and 2.54 to non-stalk. While
            // PartitionFractionAtHighTemperature is not negative, the coefficient lies between 0
            // and 1, and each rate has the same sign as the increment.
            rates.StalkBiomassRate = rates.AerialDryMassIncrement * auxiliary.StalkPartitioningCoefficient;
            // Stalk mass is the previous value from states plus today's stalk rate, written to
            // states1.
            states1.StalkDryMass = states.StalkDryMass + rates.StalkBiomassRate;

            rates.NonStalkBiomassRate = rates.AerialDryMassIncrement * (1 - auxiliary.StalkPartitioningCoefficient);
            // Non-stalk aerial mass is updated the same way, from its previous value in states
            // plus the complementary share.
            states1.NonStalkAerialDryMass = states.NonStalkAerialDryMass + rates.NonStalkBiomassRate;

            // Results leave the method only through writes to rates, auxiliary and states1;
            // nothing is returned.
            return;
        }

        #endregion Implement IStrategy
    }
}
