/*
 * Computes daily root deepening for a sugarcane model step. Thermal time comes from the day's
 * maximum and minimum air temperature and the base and cutoff temperature parameters. It is
 * multiplied by an elongation-per-degree-day parameter and a water-stress factor, then added to
 * the previous root depth and capped at the soil thickness. The constructor registers the three
 * parameters, with defaults and ranges, and the declared inputs and outputs in a
 * ModellingOptionsManager, which the parameter properties read and write by name. Update is the
 * step entry point and wraps Estimate, while TestPreConditions and TestPostConditions range-check
 * inputs and parameters before a step and outputs after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Interfaces;
using EC.DORDALIA.MARS.ModelLayer.Core;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;
using EC.DORDALIA.MARS.MetadataTypes;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth
{
    /// <summary>
    /// This strategy estimates soil root depth using thermal time.
    /// </summary>
    public class RootDepth : IStrategyCane
    {
        /// <summary>
        /// Key/value metadata built by InitializePublisherData during construction and exposed
        /// through the PublisherData property.
        /// </summary>
        private PublisherData _publisherData;
        /// <summary>
        /// Holds the live parameter values. The three parameter properties and TestPreConditions
        /// look parameters up here by name, so renaming an entry in the constructor's Parameters
        /// list makes the property accessors throw.
        /// </summary>
        private ModellingOptionsManager _modellingOptionsManager;

        #region Constructor

        /// <summary>
        /// Default constructor for RootDepth
        /// </summary>
        public RootDepth()
        {
            // Declares the strategy's contract. The DefaultValue, MinValue and MaxValue of each
            // parameter are what SetParametersDefaultValue and the parameter range conditions work
            // from, and Inputs and Outputs name the domain-class properties this strategy reads
            // and writes.
            var modellingOptions = new ModellingOptions
            {
                #region Parameters

                Parameters = new List<VarInfo>
                                 {
                                     new VarInfo
                                         {

                                             // Elongation per degree-day. At the default 0.22, a
                                             // day of 10 degree-days with a water-stress factor of
                                             // 1 adds 2.2 to root depth before the soil-thickness
                                             // cap.
                                             DefaultValue = 0.22,
                                             Description =
                                                 "Rate of root elongation in the soil with respect to the\r\n thermal " +
                                                 "tome",
                                             Id = 0,
                                             MaxValue = 0.500,
                                             MinValue = 0,
                                             Name = "RootDepthIncreasePerGrowingDegreeDay",
                                             Size = 1,
                                             Units = "m/degC.day",
                                             URL = "",
                                             VarType = VarInfo.Type.Parameter,
                                             ValueType = VarInfoValueTypes.GetInstanceForName("Float64")
                                         },
                                     new VarInfo
                                         {

                                             DefaultValue = 10,
                                             Description = "The temperature at zero root growth",
                                             Id = 0,
                                             MaxValue = 30,
                                             MinValue = 0,
                                             Name = "BaseTemperatureForRootExtension",
                                             Size = 1,
                                             Units = "degC",
                                             URL = "",
                                             VarType = VarInfo.Type.Parameter,
                                             ValueType = VarInfoValueTypes.GetInstanceForName("Float64")
                                         },
                                     new VarInfo
                                         {

                                             DefaultValue = 30,
                                             Description = "The temperature at above which the root growth is zero",
                                             Id = 0,
                                             MaxValue = 40,
                                             MinValue = 25,
                                             Name = "CutOffTemperatureForRootExtension",
                                             Size = 1,
                                             Units = "degC",
                                             URL = "",
                                             VarType = VarInfo.Type.Parameter,
                                             ValueType = VarInfoValueTypes.GetInstanceForName("Float64")
                                         }
                                 },

                #endregion

                #region Inputs

                Inputs = new List<PropertyDescription>
                             {
                                    new PropertyDescription
                                     {
                                         // Both water-stress inputs feed the factor Math.Min(2 ×
                                         // CropWaterStressCarbonAssimilation_SWDF1,
                                         // CropWaterStressForRootDepth) in Estimate. SoilThickness
                                         // is the upper bound placed on the new root depth.
                                         DomainClassType = typeof(Auxiliary),
                                         PropertyName = "CropWaterStressCarbonAssimilation_SWDF1",
                                         PropertyType = AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1.ValueType.TypeForCurrentValue,
                                         PropertyVarInfo = AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1
                                     },
                                    new PropertyDescription
                                     {
                                         DomainClassType = typeof(Auxiliary),
                                         PropertyName = "CropWaterStressForRootDepth",
                                         PropertyType = AuxiliaryVarInfo.CropWaterStressForRootDepth.ValueType.TypeForCurrentValue,
                                         PropertyVarInfo = AuxiliaryVarInfo.CropWaterStressForRootDepth
                                     },
                                     new PropertyDescription
                                     {
                                         DomainClassType = typeof(StatesExternal),
                                         PropertyName = "SoilThickness",
                                         PropertyType = StatesExternalVarInfo.SoilThickness.ValueType.TypeForCurrentValue,
                                         PropertyVarInfo = StatesExternalVarInfo.SoilThickness
                                     }
                                 },

                #endregion

                #region Outputs

                Outputs = new List<PropertyDescription>
                              {
                                    new PropertyDescription
                                     {
                                         // RootDepthRate is the day's increment and RootDepth the
                                         // resulting state; Estimate writes both and
                                         // TestPostConditions range-checks both.
                                         DomainClassType = typeof(Rates),
                                         PropertyName = "RootDepthRate",
                                         PropertyType = Interfaces.RatesVarInfo.RootDepthRate.ValueType.TypeForCurrentValue,
                                         PropertyVarInfo = Interfaces.RatesVarInfo.RootDepthRate
                                     },
                                     new PropertyDescription
                                     {
                                         DomainClassType = typeof(States),
                                         PropertyName = "RootDepth",
                                         PropertyType = Interfaces.StatesVarInfo.RootDepth.ValueType.TypeForCurrentValue,
                                         PropertyVarInfo = Interfaces.StatesVarInfo.RootDepth
                                     }
                                 },

                #endregion

                #region Associated Strategies

                AssociatedStrategies = new List<String>
                                           {
                                           }

                #endregion
            };

            #region ModellingOptionsManager creation

            // Must exist before any parameter property, SetParametersDefaultValue or
            // TestPreConditions is used, since all of them dereference this manager.
            _modellingOptionsManager = new ModellingOptionsManager(modellingOptions);

            #endregion

            #region References creation

            // Refills the shared static descriptors with the same names, ranges and defaults as
            // the Parameters list above; each new instance rewrites them with identical values.
            InitializeAvailableVarInfos();
            InitializePublisherData();

            #endregion
        }

        /// <summary>
        /// Static, so one descriptor per parameter is shared by all RootDepth instances. They start
        /// with no metadata and receive it only when a constructor runs
        /// InitializeAvailableVarInfos.
        /// </summary>
        static VarInfo _rootDepthIncreasePerGrowingDegreeDayVarInfo = new VarInfo();
        static VarInfo _baseTemperatureForRootExtensionVarInfo = new VarInfo();
        static VarInfo _cutOffTemperatureForRootExtensionVarInfo = new VarInfo();

        #endregion

        #region Basic Info

        /// <summary>
        /// Fixed text reported to the framework; it plays no part in the calculation.
        /// </summary>
        public string Description
        {
            get { return "This strategy estimates soil root depth using thermal time."; }
        }

        public string URL
        {
            get { return "http://www.cropmodel.example/"; }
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

        /// <summary>
        /// Returns a fresh empty list on every call, so a caller changing it does not affect later
        /// calls.
        /// </summary>
        public IList<int> TimeStep
        {
            get { return new List<int> { }; }
        }

        #endregion

        #region PublisherData management

        /// <summary>
        /// Builds the metadata record from fixed key/value pairs. Called once from the constructor,
        /// so the PublisherData property returns this record from then on.
        /// </summary>
        private void InitializePublisherData()
        {
            _publisherData = new PublisherData();
            _publisherData.Add("Version", "v 1.0 - stable");
            _publisherData.Add("Major Author: Name, Surname, Address, E-mail",
                               "Jane Doe, Research Station, Example University, Example Road 1, 00000, Example City, jane.doe@mail.example");
            _publisherData.Add("Creation date", "16 Jan 2015");
        }

        public PublisherData PublisherData
        {
            get { return _publisherData; }
        }

        #endregion

        #region IModularModel member

        #region ModellingOptions management

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return _modellingOptionsManager; }
        }

        #endregion

        #region GetStrategyDomainClassesTypes & GetStrategyProperties

        /// <summary>
        /// The eight entries mirror, in order, the parameter types of Update and Estimate, with
        /// States listed in both of its positions.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            var result = new List<Type>
                             {
                                typeof(Rates),
                                typeof(States),
                                typeof(Auxiliary),
                                typeof(States),
                                typeof(Exogenous),
                                typeof(RatesExternal),
                                typeof(StatesExternal),
                                typeof(ActEvents),
                             };
            return result;
        }

        #endregion

        #endregion

        /// <summary>
        /// Works on the live value held by the manager, not on the static descriptor. The getter
        /// casts CurrentValue to double, both accessors throw if the name is missing, and no range
        /// check happens here; ranges are only tested in TestPreConditions.
        /// </summary>
        public double RootDepthIncreasePerGrowingDegreeDay
        {
            get
            {
                var v = _modellingOptionsManager.GetParameterByName("RootDepthIncreasePerGrowingDegreeDay");
                if (v != null) return (double)v.CurrentValue;
                else throw new Exception("Axis parameter named 'RootDepthIncreasePerGrowingDegreeDay' not found in" +
                                         " RootDepth strategy");
            }
            set
            {
                var v = _modellingOptionsManager.GetParameterByName("RootDepthIncreasePerGrowingDegreeDay");
                if (v != null) v.CurrentValue = value;
                else throw new Exception("Axis parameter named 'RootDepthIncreasePerGrowingDegreeDay' not found in" +
                                         " RootDepth strategy");
            }
        }

        /// <summary>
        /// Lower temperature bound passed to the thermal-time calculation in Estimate; default 10,
        /// declared range 0 to 30. Same lookup-by-name behaviour as the other parameter properties.
        /// </summary>
        public double BaseTemperatureForRootExtension
        {
            get
            {
                var v = _modellingOptionsManager.GetParameterByName("BaseTemperatureForRootExtension");
                if (v != null) return (double)v.CurrentValue;
                else throw new Exception("Axis parameter named 'BaseTemperatureForRootExtension' not found in" +
                                         " RootDepth strategy");
            }
            set
            {
                var v = _modellingOptionsManager.GetParameterByName("BaseTemperatureForRootExtension");
                if (v != null) v.CurrentValue = value;
                else throw new Exception("Axis parameter named 'BaseTemperatureForRootExtension' not found in" +
                                         " RootDepth strategy");
            }
        }

        /// <summary>
        /// Upper temperature bound passed to the thermal-time calculation in Estimate; default 30,
        /// declared range 25 to 40. Same lookup-by-name behaviour as the other parameter
        /// properties.
        /// </summary>
        public double CutOffTemperatureForRootExtension
        {
            get
            {
                var v = _modellingOptionsManager.GetParameterByName("CutOffTemperatureForRootExtension");
                if (v != null) return (double)v.CurrentValue;
                else throw new Exception("Axis parameter named 'CutOffTemperatureForRootExtension' not found in" +
                                         " RootDepth strategy");
            }
            set
            {
                var v = _modellingOptionsManager.GetParameterByName("CutOffTemperatureForRootExtension");
                if (v != null) v.CurrentValue = value;
                else throw new Exception("Axis parameter named 'CutOffTemperatureForRootExtension' not found in" +
                                         " RootDepth strategy");
            }
        }

        /// <summary>
        /// Asks the manager to reset the parameters to the defaults declared in the constructor:
        /// 0.22, 10 and 30.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            _modellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// Static but called from every instance constructor. It only assigns fields on the shared
        /// descriptors, so each call leaves them with the same values.
        /// </summary>
        private static void InitializeAvailableVarInfos()
        {
            #region RootDepthIncreasePerGrowingDegreeDayVarInfo

            RootDepthIncreasePerGrowingDegreeDayVarInfo.Name = "RootDepthIncreasePerGrowingDegreeDay";
            RootDepthIncreasePerGrowingDegreeDayVarInfo.Description =
                "Rate of root elongation in the soil with respect to the" +
                " thermal tome";
            RootDepthIncreasePerGrowingDegreeDayVarInfo.MaxValue = 0.500;
            RootDepthIncreasePerGrowingDegreeDayVarInfo.MinValue = 0;
            RootDepthIncreasePerGrowingDegreeDayVarInfo.DefaultValue = 0.22;
            RootDepthIncreasePerGrowingDegreeDayVarInfo.Units = "m/degC.day";
            RootDepthIncreasePerGrowingDegreeDayVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Float64");

            #endregion

            #region BaseTemperatureForRootExtensionVarInfo

            BaseTemperatureForRootExtensionVarInfo.Name = "BaseTemperatureForRootExtension";
            BaseTemperatureForRootExtensionVarInfo.Description = "The temperature at zero root growth";
            BaseTemperatureForRootExtensionVarInfo.MaxValue = 30;
            BaseTemperatureForRootExtensionVarInfo.MinValue = 0;
            BaseTemperatureForRootExtensionVarInfo.DefaultValue = 10;
            BaseTemperatureForRootExtensionVarInfo.Units = "degC";
            BaseTemperatureForRootExtensionVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Float64");

            #endregion

            #region CutOffTemperatureForRootExtensionVarInfo

            CutOffTemperatureForRootExtensionVarInfo.Name = "CutOffTemperatureForRootExtension";
            CutOffTemperatureForRootExtensionVarInfo.Description =
                "The temperature at above which the root growth is zero";
            CutOffTemperatureForRootExtensionVarInfo.MaxValue = 40;
            CutOffTemperatureForRootExtensionVarInfo.MinValue = 25;
            CutOffTemperatureForRootExtensionVarInfo.DefaultValue = 30;
            CutOffTemperatureForRootExtensionVarInfo.Units = "degC";
            CutOffTemperatureForRootExtensionVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName("Float64");

            #endregion
        }

        #region Available VarInfos

        /// <summary>
        /// Exposes the shared descriptor, which has no name, range or default until the first
        /// instance has been constructed.
        /// </summary>
        public static VarInfo RootDepthIncreasePerGrowingDegreeDayVarInfo
        {
            get { return _rootDepthIncreasePerGrowingDegreeDayVarInfo; }
        }

        public static VarInfo BaseTemperatureForRootExtensionVarInfo
        {
            get { return _baseTemperatureForRootExtensionVarInfo; }
        }

        public static VarInfo CutOffTemperatureForRootExtensionVarInfo
        {
            get { return _cutOffTemperatureForRootExtensionVarInfo; }
        }


        #endregion

        /// <summary>
        /// Copies this step's outputs into the shared descriptors and adds one range condition per
        /// output whose value type the condition supports. It then returns the verification message
        /// and also reports a non-empty one through TestsOut under this class's full name. Any
        /// exception is rethrown with a generic message and the original kept as inner exception.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, String callID)
        {
            try
            {
                // The new depth is taken from states1, the object Estimate writes, not from
                // states, which holds the value before the step.
                RatesVarInfo.RootDepthRate.CurrentValue = rates.RootDepthRate;
                StatesVarInfo.RootDepth.CurrentValue = states1.RootDepth;

                var postconditions = new ConditionsCollection();
                var pre = new Preconditions();

                // 1. RootDepthRate
                var c_rootDepthRate = new RangeBasedCondition(RatesVarInfo.RootDepthRate);
                // An output whose value type the condition cannot handle is left out of the check
                // instead of raising an error.
                if (c_rootDepthRate.ApplicableVarInfoValueTypes.Contains(RatesVarInfo.RootDepthRate.ValueType))
                {
                    postconditions.AddCondition(c_rootDepthRate);
                }
                // 2. RootDepth
                var c_rootDepth = new RangeBasedCondition(StatesVarInfo.RootDepth);
                if (c_rootDepth.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.RootDepth.ValueType))
                {
                    postconditions.AddCondition(c_rootDepth);
                }

                // Do  test
                var test = pre.VerifyPostconditions(postconditions, callID);
                // Only a non-empty message is reported; the same string is returned either way, so
                // callers can test it for emptiness.
                if (!String.IsNullOrEmpty(test)) pre.TestsOut(test, true, "JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth." + GetType().Name);
                return test;

            }
            catch (Exception ex)
            {
                string msg = "EXCEPTION in " + GetType().Name + " - TestPostconditions method => check debug code";
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// Mirrors TestPostConditions for the three declared inputs plus the three parameters. It
        /// runs the same type filter, reporting and exception wrapping, using VerifyPreconditions
        /// instead.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, String callID)
        {
            try
            {
                // Inputs are pushed into the shared static descriptors first, because the range
                // conditions below are built from those descriptors.
                AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1.CurrentValue = auxiliary.CropWaterStressCarbonAssimilation_SWDF1;
                AuxiliaryVarInfo.CropWaterStressForRootDepth.CurrentValue = auxiliary.CropWaterStressForRootDepth;
                StatesExternalVarInfo.SoilThickness.CurrentValue = statesexternal.SoilThickness;

                var preconditions = new ConditionsCollection();
                var pre = new Preconditions();

                // 1. CropWaterStressCarbonAssimilation_SWDF1
                var c_cropWaterStressCarbonAssimilation_SWDF1 = new RangeBasedCondition(AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1);
                if (c_cropWaterStressCarbonAssimilation_SWDF1.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CropWaterStressCarbonAssimilation_SWDF1.ValueType))
                {
                    preconditions.AddCondition(c_cropWaterStressCarbonAssimilation_SWDF1);
                }
                // 2. CropWaterStressForRootDepth
                var c_cropWaterStressForRootDepth = new RangeBasedCondition(AuxiliaryVarInfo.CropWaterStressForRootDepth);
                if (c_cropWaterStressForRootDepth.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.CropWaterStressForRootDepth.ValueType))
                {
                    preconditions.AddCondition(c_cropWaterStressForRootDepth);
                }
                // 3. SoilThickness
                var c_soilThickness = new RangeBasedCondition(StatesExternalVarInfo.SoilThickness);
                if (c_soilThickness.ApplicableVarInfoValueTypes.Contains(StatesExternalVarInfo.SoilThickness.ValueType))
                {
                    preconditions.AddCondition(c_soilThickness);
                }

                // Parameters
                preconditions.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("RootDepthIncreasePerGrowingDegreeDay")));
                // The parameter conditions are built from the manager's entries, so they check the
                // live values set through the properties or SetParametersDefaultValue, and they
                // skip the value-type filter used for the inputs.
                preconditions.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("BaseTemperatureForRootExtension")));
                preconditions.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("CutOffTemperatureForRootExtension")));

                // Do preconditions test
                var test = pre.VerifyPreconditions(preconditions, callID);
                if (!String.IsNullOrEmpty(test)) pre.TestsOut(test, true, "JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth." + GetType().Name);
                return test;

            }
            catch (Exception ex)
            {
                string msg = "EXCEPTION in " + GetType().Name + " - TestPreconditions method => check debug code";
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// Entry point for a simulation step. Any exception from Estimate is rethrown with this
        /// class's name and the original exception's type and message, keeping the original as
        /// inner exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal,
                         actevents);
            }
            catch (Exception ex)
            {
                var msg = "EXCEPTION in " + GetType().Name + " - Estimate method (" + ex.GetType().FullName +
                          " - " + ex.Message;
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// Reads the previous depth from states and writes the new depth to states1, with the day's
        /// increment stored in rates. The air temperatures come from exogenous, and the
        /// water-stress values and soil thickness from the inputs declared in the constructor.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // A new calculator is created on each call and given the day's maximum and minimum air
            // temperature together with the current base and cutoff parameters.
            var thermaltimeCalculator = new ThermalTime();
            var thermaltimeNow = thermaltimeCalculator.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum,
                                                                        exogenous.AirTemperatureMinimum,
                                                                        BaseTemperatureForRootExtension,
                                                                        CutOffTemperatureForRootExtension);
            // Scholles ed altri 2008, Agricultural Systems 98:170–182
            rates.RootDepthRate = (thermaltimeNow * RootDepthIncreasePerGrowingDegreeDay) * Math.Min(auxiliary.CropWaterStressCarbonAssimilation_SWDF1 * 2, auxiliary.CropWaterStressForRootDepth);
            // The rate is thermal time × elongation × Math.Min(2 × SWDF1,
            // CropWaterStressForRootDepth). For example, 10 degree-days × 0.22 × Math.Min(2 × 0.4,
            // 1.0) = 10 × 0.22 × 0.8 = 1.76, which is added to the previous depth here. Because of
            // the doubling, SWDF1 stops being the limiting term once it reaches half of
            // CropWaterStressForRootDepth.
            states1.RootDepth = states.RootDepth + rates.RootDepthRate;
            // Caps depth at soil thickness: a previous depth of 0.5 plus 1.76 gives 2.26, cut to
            // 1.5 when SoilThickness is 1.5. RootDepthRate is left unchanged, so it can exceed the
            // actual change in depth on a capped day.
            if (states1.RootDepth > statesexternal.SoilThickness) states1.RootDepth = statesexternal.SoilThickness;
        }
    }
}
