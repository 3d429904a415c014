/*
 * Sets up the stalk and non-stalk partitioning strategy: four tunable parameters with default
 * values and allowed ranges, the three inputs and six outputs it declares, and its publisher
 * settings. The constructor builds one ModellingOptions object from these lists and hands it to a
 * ModellingOptionsManager, which then holds the live parameter values. Each typed parameter
 * property reads or writes through that manager by name. The static VarInfo properties carry the
 * same names, ranges and defaults separately and are refilled by every constructor call.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;
using JALDALIN.Cassandra.CaneML.Interfaces;

//STALK AND NON-STALK partitioning of dry mass

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning
{
    #region Strategy
    public partial class StalkNonStalkDryMassPartitioning : IStrategyCane
    {

        #region Modelling options

        /// <summary>
        /// Order matters here: ModellingOptionsManager must exist before any parameter property is
        /// read. The parameter names in this list are the keys that the properties and
        /// TestPreConditions look up.
        /// </summary>
        public StalkNonStalkDryMassPartitioning()
        {

            var options = new ModellingOptions();

            // The ranges keep the base temperature (0 to 16) strictly below the cut-off
            // temperature (25 to 40) for any in-range pair. The threshold defaults to 1050 within
            // 800 to 1800, and the partition fraction to 0.65 within 0 to 1.
            var modellingParameters = new List<VarInfo>
            {

                new VarInfo { DefaultValue = 10, Description = "Base temperature for stalk elongation", Id = 0, MaxValue = 16, MinValue = 0, Name = "BaseTemperatureForStalkElongation", Size = 1, Units = "°C", URL = "", VarType = VarInfo.Type.State, ValueType = VarInfoValueTypes.GetInstanceForName("double") } ,
                new VarInfo { DefaultValue = 30, Description = "Cut off temperature for stalk elongation", Id = 0, MaxValue = 40, MinValue = 25, Name = "CutOffTemperatureForStalkElongation", Size = 1, Units = "°C", URL = "", VarType = VarInfo.Type.State, ValueType = VarInfoValueTypes.GetInstanceForName("double") } ,
                new VarInfo { DefaultValue = 1050, Description = "Thermal time for stalk elongation", Id = 0, MaxValue = 1800, MinValue = 800, Name = "ThermalTimeForStalkElongation", Size = 1, Units = "°C", URL = "", VarType = VarInfo.Type.State, ValueType = VarInfoValueTypes.GetInstanceForName("double") } ,
                new VarInfo { DefaultValue = 0.65, Description = "", Id = 0, MaxValue = 1, MinValue = 0, Name = "PartitionFractionAtHighTemperature", Size = 1, Units = "", URL = "", VarType = VarInfo.Type.State, ValueType = VarInfoValueTypes.GetInstanceForName("double") } ,
            };

            options.Parameters = modellingParameters;

            // These match the three variables that TestPreConditions copies into their VarInfos
            // and range-checks.
            var inputs = new List<PropertyDescription>
            {
                new PropertyDescription { DomainClassType = typeof(Exogenous), PropertyName = ExogenousVarInfo.AirTemperatureMaximum.Name, PropertyType = ExogenousVarInfo.AirTemperatureMaximum.ValueType.TypeForCurrentValue, PropertyVarInfo = ExogenousVarInfo.AirTemperatureMaximum },
                new PropertyDescription { DomainClassType = typeof(Exogenous), PropertyName = ExogenousVarInfo.AirTemperatureMinimum.Name, PropertyType = ExogenousVarInfo.AirTemperatureMinimum.ValueType.TypeForCurrentValue, PropertyVarInfo = ExogenousVarInfo.AirTemperatureMinimum },
                new PropertyDescription { DomainClassType = typeof(Rates), PropertyName = RatesVarInfo.AerialDryMassIncrement.Name, PropertyType = RatesVarInfo.AerialDryMassIncrement.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.AerialDryMassIncrement },
            };
            options.Inputs = inputs;

            // The six outputs are the values Estimate writes and TestPostConditions checks: the
            // coefficient, the three new-day states and the two rates.
            var outputs = new List<PropertyDescription>
            {
                new PropertyDescription { DomainClassType = typeof(Auxiliary), PropertyName = AuxiliaryVarInfo.StalkPartitioningCoefficient.Name, PropertyType = AuxiliaryVarInfo.StalkPartitioningCoefficient.ValueType.TypeForCurrentValue, PropertyVarInfo = AuxiliaryVarInfo.StalkPartitioningCoefficient },
                new PropertyDescription { DomainClassType = typeof(States), PropertyName = StatesVarInfo.ThermalTimeForStalkElongation.Name, PropertyType = StatesVarInfo.ThermalTimeForStalkElongation.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.ThermalTimeForStalkElongation },
                new PropertyDescription { DomainClassType = typeof(States), PropertyName = StatesVarInfo.StalkDryMass.Name, PropertyType = StatesVarInfo.StalkDryMass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.StalkDryMass },
                new PropertyDescription { DomainClassType = typeof(States), PropertyName = StatesVarInfo.NonStalkAerialDryMass.Name, PropertyType = StatesVarInfo.NonStalkAerialDryMass.ValueType.TypeForCurrentValue, PropertyVarInfo = StatesVarInfo.NonStalkAerialDryMass },
                new PropertyDescription { DomainClassType = typeof(Rates), PropertyName = RatesVarInfo.StalkBiomassRate.Name, PropertyType = RatesVarInfo.StalkBiomassRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.StalkBiomassRate },
                new PropertyDescription { DomainClassType = typeof(Rates), PropertyName = RatesVarInfo.NonStalkBiomassRate.Name, PropertyType = RatesVarInfo.NonStalkBiomassRate.ValueType.TypeForCurrentValue, PropertyVarInfo = RatesVarInfo.NonStalkBiomassRate }
            };
            options.Outputs = outputs;

            // No other strategy is associated, so the list stays empty.
            var associatedStrategies = new List<string>
            {

            };
            options.AssociatedStrategies = associatedStrategies;

            // From here on, the manager owns the parameter values. The lists above are only read
            // at this point to build it.
            ModellingOptionsManager = new ModellingOptionsManager(options);                   

            // InitializeVarInfos is static but runs on each construction. It reassigns the same
            // constants every time, so building more instances leaves those descriptors unchanged.
            InitializeVarInfos();
            InitializePublisher();
        }
        /// <summary>
        /// These static descriptors are shared by all instances and sit apart from the manager's
        /// parameter list. The parameter properties below never read or write them.
        /// </summary>
        public static VarInfo BaseTemperatureForStalkElongationVarInfo { get; } = new VarInfo();
        public static VarInfo CutOffTemperatureForStalkElongationVarInfo { get; } = new VarInfo();
        public static VarInfo ThermalTimeForStalkElongationVarInfo { get; } = new VarInfo();
        public static VarInfo PartitionFractionAtHighTemperatureVarInfo { get; } = new VarInfo();

        /// <summary>
        /// Fills the shared descriptors with the same names, ranges, defaults and units as the
        /// constructor's list, but with empty descriptions.
        /// </summary>
        private static void InitializeVarInfos()
        {
            BaseTemperatureForStalkElongationVarInfo.Name = "BaseTemperatureForStalkElongation";
            BaseTemperatureForStalkElongationVarInfo.Description = "";
            BaseTemperatureForStalkElongationVarInfo.MaxValue = 16d;
            BaseTemperatureForStalkElongationVarInfo.MinValue = 0d;
            BaseTemperatureForStalkElongationVarInfo.DefaultValue = 10d;
            BaseTemperatureForStalkElongationVarInfo.Units = "°C";
            BaseTemperatureForStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
            CutOffTemperatureForStalkElongationVarInfo.Name = "CutOffTemperatureForStalkElongation";
            CutOffTemperatureForStalkElongationVarInfo.Description = "";
            CutOffTemperatureForStalkElongationVarInfo.MaxValue = 40d;
            CutOffTemperatureForStalkElongationVarInfo.MinValue = 25d;
            CutOffTemperatureForStalkElongationVarInfo.DefaultValue = 30d;
            CutOffTemperatureForStalkElongationVarInfo.Units = "°C";
            CutOffTemperatureForStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
            ThermalTimeForStalkElongationVarInfo.Name = "ThermalTimeForStalkElongation";
            ThermalTimeForStalkElongationVarInfo.Description = "";
            ThermalTimeForStalkElongationVarInfo.MaxValue = 1800d;
            ThermalTimeForStalkElongationVarInfo.MinValue = 800d;
            ThermalTimeForStalkElongationVarInfo.DefaultValue = 1050d;
            ThermalTimeForStalkElongationVarInfo.Units = "°C";
            ThermalTimeForStalkElongationVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
            PartitionFractionAtHighTemperatureVarInfo.Name = "PartitionFractionAtHighTemperature";
            PartitionFractionAtHighTemperatureVarInfo.Description = "";
            PartitionFractionAtHighTemperatureVarInfo.MaxValue = 1d;
            PartitionFractionAtHighTemperatureVarInfo.MinValue = 0d;
            PartitionFractionAtHighTemperatureVarInfo.DefaultValue = 0.65d;
            PartitionFractionAtHighTemperatureVarInfo.Units = "";
            PartitionFractionAtHighTemperatureVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
        }

        #endregion

        #region Properties
        public string Description
        {
            get { return "Partitioning of AerialDryMassIncrement between harvestable [stalk] and rest of the aerial biomass [non-stalk] as suggested by Singels A. et al, 2008. (https://sugarcane.org/resources-folder/library-folder/documents-library/manuals-library/Canesim_5.1.5.pdf)"; }
        }
        public string URL { get { return ""; } }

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

        /// <summary>
        /// A new empty list is built on every call, so changing the returned list has no effect on
        /// the strategy.
        /// </summary>
        public IList<int> TimeStep { get { IList<int> stages = new List<int>();; return stages; } }

        /// <summary>
        /// Publisher settings are built once per instance as string key-value pairs. Append is
        /// stored as the text False rather than as a bool.
        /// </summary>
        private void InitializePublisher()
        {
            publisherData = new PublisherData();
            PublisherData.Add("Console", "textbox");
            PublisherData.Add("DataFile", "..\\..\\BiomassPartitioning_V1.txt");
            PublisherData.Add("Append", "False");
        }
        /// <summary>
        /// Assigned only in InitializePublisher, which the constructor calls, so it is set once
        /// construction completes.
        /// </summary>
        private PublisherData publisherData;
        public PublisherData PublisherData { get { return publisherData; } }

        /// <summary>
        /// Set only in the constructor. It holds the values that the four typed properties and
        /// SetParametersDefaultValue act on.
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get; }

        /// <summary>
        /// Types follow the order of the Update and Estimate parameters. That is why States appears
        /// twice, once for the previous-day states and once for states1, and why ActEvents comes
        /// last.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> output = new List<Type>();

            output.Add(typeof(Rates));
            output.Add(typeof(States));
            output.Add(typeof(Auxiliary));
            output.Add(typeof(States));
            output.Add(typeof(Exogenous));
            output.Add(typeof(RatesExternal));
            output.Add(typeof(StatesExternal));
            output.Add(typeof(ActEvents));

            return output;
        }

        /// <summary>
        /// Each read looks the parameter up by name and casts its stored object to double. A
        /// missing name throws instead of falling back to a default. The setter writes into the
        /// same manager entry, so Estimate and TestPreConditions see the new value next time they
        /// run.
        /// </summary>
        public double BaseTemperatureForStalkElongation
        {
            get
            {
                var param = ModellingOptionsManager.GetParameterByName("BaseTemperatureForStalkElongation");
                if (param != null)
                {
                    return (double)param.CurrentValue;
                }
                else
                {
                    throw new Exception("Parameter BaseTemperatureForStalkElongation not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
            set
            {
                var param = ModellingOptionsManager.GetParameterByName("BaseTemperatureForStalkElongation");
                if (param != null)
                {
                    param.CurrentValue = value;
                }
                else
                {
                    throw new Exception("Parameter BaseTemperatureForStalkElongation not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
        }
        /// <summary>
        /// Same lookup pattern as the base temperature. Estimate passes this value to the
        /// thermal-time calculation alongside the base temperature.
        /// </summary>
        public double CutOffTemperatureForStalkElongation
        {
            get
            {
                var param = ModellingOptionsManager.GetParameterByName("CutOffTemperatureForStalkElongation");
                if (param != null)
                {
                    return (double)param.CurrentValue;
                }
                else
                {
                    throw new Exception("Parameter CutOffTemperatureForStalkElongation not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
            set
            {
                var param = ModellingOptionsManager.GetParameterByName("CutOffTemperatureForStalkElongation");
                if (param != null)
                {
                    param.CurrentValue = value;
                }
                else
                {
                    throw new Exception("Parameter CutOffTemperatureForStalkElongation not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
        }
        /// <summary>
        /// Despite sharing a name with the accumulated state in States, this is the fixed threshold
        /// that Estimate compares that state against.
        /// </summary>
        public double ThermalTimeForStalkElongation
        {
            get
            {
                var param = ModellingOptionsManager.GetParameterByName("ThermalTimeForStalkElongation");
                if (param != null)
                {
                    return (double)param.CurrentValue;
                }
                else
                {
                    throw new Exception("Parameter ThermalTimeForStalkElongation not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
            set
            {
                var param = ModellingOptionsManager.GetParameterByName("ThermalTimeForStalkElongation");
                if (param != null)
                {
                    param.CurrentValue = value;
                }
                else
                {
                    throw new Exception("Parameter ThermalTimeForStalkElongation not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
        }
        /// <summary>
        /// Upper limit of the stalk partitioning coefficient: Estimate multiplies it by 1 -
        /// exp(-0.7 * AerialDryMass) once the thermal-time threshold is reached.
        /// </summary>
        public double PartitionFractionAtHighTemperature
        {
            get
            {
                var param = ModellingOptionsManager.GetParameterByName("PartitionFractionAtHighTemperature");
                if (param != null)
                {
                    return (double)param.CurrentValue;
                }
                else
                {
                    throw new Exception("Parameter PartitionFractionAtHighTemperature not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
            set
            {
                var param = ModellingOptionsManager.GetParameterByName("PartitionFractionAtHighTemperature");
                if (param != null)
                {
                    param.CurrentValue = value;
                }
                else
                {
                    throw new Exception("Parameter PartitionFractionAtHighTemperature not found in Strategy StalkNonStalkDryMassPartitioning");
                }
            }
        }

        /// <summary>
        /// Delegates the reset of parameter values to the same manager the typed properties read
        /// from.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            ModellingOptionsManager.SetParametersDefaultValue();
        }
        #endregion
    }
    #endregion
}
