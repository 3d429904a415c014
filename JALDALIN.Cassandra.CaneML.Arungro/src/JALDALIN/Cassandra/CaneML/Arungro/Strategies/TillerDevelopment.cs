using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies {
    /// <summary>
    /// An instance holds only a ModellingOptionsManager and a PublisherData; everything else it
    /// uses is static or passed in. The daily values Estimate works on come in through states,
    /// auxiliary and exogenous and go out through states1, so an instance keeps no simulation state
    /// between calls, and the caller owns both States objects. Parameter values do persist in the
    /// instance's manager until they are set again or reset with SetParametersDefaultValue.
    /// </summary>
    public class TillerDevelopment : IStrategyCane {
        /// <summary>
        /// Construction takes no arguments and runs four steps in a fixed order: build the options,
        /// wrap them in a new manager, fill the static descriptions, then build the metadata. Each
        /// call creates new VarInfo objects for the options list, so a parameter value set on one
        /// instance is not seen by another. The static descriptions, by contrast, are rewritten for
        /// all instances on every construction.
        /// </summary>
        public TillerDevelopment() {
            // These options declare the seven parameters with their defaults and ranges, plus the
            // inputs and outputs. The manager built from them holds the live parameter values, and
            // TestPreConditions checks against these min and max values.
            var options = new ModellingOptions {
                                                   Parameters =
                                                       new List<VarInfo> {
                                                                             new VarInfo {
                                                                                             // Names, defaults and ranges are set again,
                                                                                             // separately, in InitializeVarInfoDescription. The
                                                                                             // parameter properties find their entry by the
                                                                                             // static VarInfo's Name, so each name must be the
                                                                                             // same in both places.
                                                                                             DefaultValue = 600,
                                                                                             Description = @"Thermal time at tiller population peak after plant emergency",
                                                                                             Id = 0,
                                                                                             MaxValue = 900,
                                                                                             MinValue = 300,
                                                                                             Name = @"TTEmergenceToPeakTillerPop",
                                                                                             Size = 1,
                                                                                             Units = @"°C d",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         },
                                                                             new VarInfo {
                                                                                             DefaultValue = 30,
                                                                                             Description = @"Maximum number of tillers during the vegetative growth stage",
                                                                                             Id = 0,
                                                                                             MaxValue = 50,
                                                                                             MinValue = 15,
                                                                                             Name = @"MaxTillerPop",
                                                                                             Size = 1,
                                                                                             Units = @"tillers/m^2",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         },
                                                                             new VarInfo {
                                                                                             DefaultValue = 0.004,
                                                                                             Description = @"Fraction of tN growth rate per °Cd leading to effectively developed tillers",
                                                                                             Id = 0,
                                                                                             MaxValue = 0.005,
                                                                                             MinValue = 0.003,
                                                                                             Name = @"FractionOfDyingTiller",
                                                                                             Size = 1,
                                                                                             Units = @"-",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         },
                                                                             new VarInfo {
                                                                                             DefaultValue = 13.3,
                                                                                             Description = @"Tiller population at 1600 °C d after plant emergence (final Canegro estimation)",
                                                                                             Id = 0,
                                                                                             MaxValue = 30,
                                                                                             MinValue = 1,
                                                                                             Name = @"TillerPopulationAfter1600TT",
                                                                                             Size = 1,
                                                                                             Units = @"tillers/m^2",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         },
                                                                             new VarInfo {
                                                                                             DefaultValue = 16.0,
                                                                                             Description = @"Base air temperature",
                                                                                             Id = 0,
                                                                                             MaxValue = 20.0,
                                                                                             MinValue = 0.0,
                                                                                             Name = @"BaseTemperatureForTillerDevelopment",
                                                                                             Size = 1,
                                                                                             Units = @"°C",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         },
                                                                             new VarInfo {
                                                                                             DefaultValue = 30.0,
                                                                                             Description = @"Cut-off air temperature",
                                                                                             Id = 0,
                                                                                             MaxValue = 40.0,
                                                                                             MinValue = 25.0,
                                                                                             Name = @"CutOffTemperatureForTillerDevelopment",
                                                                                             Size = 1,
                                                                                             Units = @"°C",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         },
                                                                             new VarInfo {
                                                                                             DefaultValue = 1.4,
                                                                                             Description = @"Distance between rows",
                                                                                             Id = 0,
                                                                                             MaxValue = 3.0,
                                                                                             MinValue = 1.0,
                                                                                             Name = @"RowSpacing",
                                                                                             Size = 1,
                                                                                             Units = @"m",
                                                                                             URL = @"",
                                                                                             VarType = VarInfo.Type.PARAMETER,
                                                                                             ValueType = VarInfoValueTypes.GetInstanceForName(@"Double")
                                                                                         }
                                                                         },
                                                   Inputs =
                                                       new List<PropertyDescription> {
                                                                                         new PropertyDescription {
                                                                                                                     // The declared inputs are the day's maximum and
                                                                                                                     // minimum air temperatures and the water-stress
                                                                                                                     // factor for tiller development.
                                                                                                                     DomainClassType =
                                                                                                                         typeof(
                                                                                                                         Exogenous
                                                                                                                         ),
                                                                                                                     PropertyName
                                                                                                                         =
                                                                                                                         Exogenous
                                                                                                                         .
                                                                                                                         PropertyName_AirTemperatureMaximum
                                                                                                                         ,
                                                                                                                     PropertyType
                                                                                                                         =
                                                                                                                         ExogenousVarInfo
                                                                                                                         .
                                                                                                                         AirTemperatureMaximum.ValueType.TypeForCurrentValue
                                                                                                                         ,
                                                                                                                     PropertyVarInfo
                                                                                                                         =
                                                                                                                         ExogenousVarInfo
                                                                                                                         .
                                                                                                                         AirTemperatureMaximum
                                                                                                                 },
                                                                                         new PropertyDescription {
                                                                                                                     DomainClassType =
                                                                                                                         typeof(
                                                                                                                         Exogenous
                                                                                                                         ),
                                                                                                                     PropertyName
                                                                                                                         =
                                                                                                                         Exogenous
                                                                                                                         .
                                                                                                                         PropertyName_AirTemperatureMinimum
                                                                                                                         ,
                                                                                                                     PropertyType
                                                                                                                         =
                                                                                                                         ExogenousVarInfo
                                                                                                                         .
                                                                                                                         AirTemperatureMinimum.ValueType.TypeForCurrentValue
                                                                                                                         ,
                                                                                                                     PropertyVarInfo
                                                                                                                         =
                                                                                                                         ExogenousVarInfo
                                                                                                                         .
                                                                                                                         AirTemperatureMinimum
                                                                                                                 },
                                                                                         new PropertyDescription {
                                                                                                                     DomainClassType =
                                                                                                                         typeof(
                                                                                                                         Auxiliary
                                                                                                                         ),
                                                                                                                     PropertyName
                                                                                                                         =
                                                                                                                         Auxiliary
                                                                                                                         .
                                                                                                                         PropertyName_WaterStressOnTillerDevelopment
                                                                                                                         ,
                                                                                                                     PropertyType
                                                                                                                         =
                                                                                                                         AuxiliaryVarInfo
                                                                                                                         .
                                                                                                                         WaterStressOnTillerDevelopment.ValueType.TypeForCurrentValue
                                                                                                                         ,
                                                                                                                     PropertyVarInfo
                                                                                                                         =
                                                                                                                         AuxiliaryVarInfo
                                                                                                                         .
                                                                                                                         WaterStressOnTillerDevelopment
                                                                                                                 }
                                                                                     },
                                                   Outputs =
                                                       new List<PropertyDescription> {
                                                                                         new PropertyDescription {
                                                                                                                     // The declared outputs all live in States. Estimate
                                                                                                                     // writes them into states1.
                                                                                                                     DomainClassType =
                                                                                                                         typeof(
                                                                                                                         States
                                                                                                                         ),
                                                                                                                     PropertyName
                                                                                                                         =
                                                                                                                         States
                                                                                                                         .
                                                                                                                         PropertyName_ThermalTimeForTillerDevelopment
                                                                                                                         ,
                                                                                                                     PropertyType
                                                                                                                         =
                                                                                                                         StatesVarInfo
                                                                                                                         .
                                                                                                                         ThermalTimeForTillerDevelopment.ValueType.TypeForCurrentValue
                                                                                                                         ,
                                                                                                                     PropertyVarInfo
                                                                                                                         =
                                                                                                                         StatesVarInfo
                                                                                                                         .
                                                                                                                         ThermalTimeForTillerDevelopment
                                                                                                                 },
                                                                                         new PropertyDescription {
                                                                                                                     DomainClassType =
                                                                                                                         typeof(States
                                                                                                                         ),
                                                                                                                     PropertyName =
                                                                                                                         States.
                                                                                                                         PropertyName_TotMaxTillerPopulation,
                                                                                                                     PropertyType =
                                                                                                                         StatesVarInfo
                                                                                                                         .
                                                                                                                         TotMaxTillerPopulation
                                                                                                                         .
                                                                                                                         ValueType.
                                                                                                                         TypeForCurrentValue,
                                                                                                                     PropertyVarInfo =
                                                                                                                         StatesVarInfo
                                                                                                                         .
                                                                                                                         TotMaxTillerPopulation
                                                                                                                 },
                                                                                         new PropertyDescription {
                                                                                                                     DomainClassType =
                                                                                                                         typeof(States
                                                                                                                         ),
                                                                                                                     PropertyName =
                                                                                                                         States.
                                                                                                                         PropertyName_TillerPopulation,
                                                                                                                     PropertyType =
                                                                                                                         StatesVarInfo
                                                                                                                         .
                                                                                                                         TillerPopulation
                                                                                                                         .
                                                                                                                         ValueType.
                                                                                                                         TypeForCurrentValue,
                                                                                                                     PropertyVarInfo =
                                                                                                                         StatesVarInfo
                                                                                                                         .
                                                                                                                         TillerPopulation
                                                                                                                 }
                                                                                     },
                                                   AssociatedStrategies = new List<string>()
                                               };
            // The manager must exist before anything reads a parameter, because every parameter
            // property goes through it.
            m_ModellingOptionsManager = new ModellingOptionsManager(options);
            // The static VarInfos get their names and ranges only here. Until the first instance
            // is constructed, the static ...VarInfo properties return blank VarInfos. Each later
            // construction assigns the same values again.
            InitializeVarInfoDescription();
            // Metadata is built last and depends on nothing set above it. Until this line runs,
            // m_PublisherData is null, and afterwards no other method in this class assigns it.
            InitializeMetadata();
        }

        /// <summary>
        /// These static VarInfos are shared by all instances of the strategy, and this file never
        /// replaces them.
        /// </summary>
        static private readonly VarInfo m_TTEmergenceToPeakTillerPopVarInfo = new VarInfo();
        /// <summary>
        /// Like the field above, each of these starts as a blank VarInfo and is filled only by
        /// InitializeVarInfoDescription. The readonly modifier fixes which object the field refers
        /// to, not the object's contents. So every construction edits these same objects in place,
        /// and any code holding a reference to one of them sees the change.
        /// </summary>
        static private readonly VarInfo m_MaxTillerPopVarInfo = new VarInfo();
        static private readonly VarInfo m_FractionOfDyingTillerVarInfo = new VarInfo();
        static private readonly VarInfo m_TillerPopulationAfter1600TTVarInfo = new VarInfo();
        static private readonly VarInfo m_BaseTemperatureForTillerDevelopmentVarInfo = new VarInfo();
        static private readonly VarInfo m_CutOffTemperatureForTillerDevelopmentVarInfo = new VarInfo();
        static private readonly VarInfo m_RowSpacingVarInfo = new VarInfo();

        #region IStrategy Members
        /// <summary>
        /// These identity members return constant values and never touch instance state, so they
        /// give the same answer at any time after construction. Domain names the module this
        /// strategy belongs to, while URL and ModelType return empty strings.
        /// </summary>
        public string Description { get { return @"Strategy to estimate tiller population"; } }
        public string URL { get { return @""; } }
        public string Domain { get { return @"Cassandra_Canegro_Module"; } }
        public string ModelType { get { return ""; } }
        public bool IsContext { get { return false; } }
        /// <summary>
        /// A new, empty list is returned on each call.
        /// </summary>
        public IList<int> TimeStep {
            get {
                IList<int> list = new List<int>();
                return list;
            }
        }
        #endregion IStrategy Members

        #region IAnnotatable Members
        /// <summary>
        /// This builds the publisher metadata exposed through PublisherData.
        /// </summary>
        private void InitializeMetadata() {
            m_PublisherData = new PublisherData {
                                                    { MetadataAdapter.KEY_COPYRIGHT, @"Northfield Modelling Group" },
                                                    {
                                                        MetadataAdapter.KEY_TEST,
                                                        @"Alice Example (alice.example@research.example)\nBob Example (bob.example@university.example)"
                                                        },
                                                    { MetadataAdapter.KEY_AUTHOR, @"Bob Example" }
                                                };
        }

        /// <summary>
        /// This is set once by InitializeMetadata during construction. PublisherData returns it as
        /// is, so callers get the same object each time, and any edits they make to it are visible
        /// to later readers.
        /// </summary>
        private PublisherData m_PublisherData;

        public PublisherData PublisherData { get { return m_PublisherData; } }
        #endregion IAnnotatable Members

        #region ModellingOptions Members
        /// <summary>
        /// The manager is created once in the constructor from that instance's own options. Because
        /// the field is readonly, the manager is never swapped, so the parameter properties,
        /// SetParametersDefaultValue and TestPreConditions all work on the same stored parameter
        /// entries.
        /// </summary>
        private readonly ModellingOptionsManager m_ModellingOptionsManager;

        /// <summary>
        /// This hands out the manager itself, not a copy, so a caller can read or change parameters
        /// through it directly. The typed properties below go through this same object by name, so
        /// both paths reach the same entries.
        /// </summary>
        public ModellingOptionsManager ModellingOptionsManager { get { return m_ModellingOptionsManager; } }

        /// <summary>
        /// The list follows the parameter order of Update (rates, states, auxiliary, states1,
        /// exogenous, ratesexternal, statesexternal, actevents). That is why States appears twice:
        /// once for the previous-day states and once for states1.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes() {
            // A new list is built on each call, so a caller that adds to, removes from or reorders
            // the result does not change what the next call returns.
            var result = new List<Type>();
            result.Add(typeof(Rates));
            result.Add(typeof(States));
            result.Add(typeof(Auxiliary));
            result.Add(typeof(States));
            result.Add(typeof(Exogenous));
            result.Add(typeof(RatesExternal));
            result.Add(typeof(StatesExternal));
            result.Add(typeof(ActEvents));
            return result;
        }
        #endregion ModellingOptions Members

        #region Parameters

        /// <summary>
        /// Each parameter property reads and writes the manager's copy by name and throws if the
        /// name is not found. The getter unboxes CurrentValue straight to double, so a value stored
        /// as another boxed type throws InvalidCastException. The setter does not check the range;
        /// that check is in TestPreConditions.
        /// </summary>
        public double TTEmergenceToPeakTillerPop {
            // Estimate reads this property four times per call: once for a, once for c, and once
            // in each of the two window tests. Each read repeats the lookup by name, so a value
            // set between two Update calls is used in full from the next call onward.
            get {
                // The lookup uses the static VarInfo's Name, which is blank until
                // InitializeVarInfoDescription runs. Every constructor calls that method before
                // the instance can be used, so by the time any instance member runs, the name is
                // set.
                var parameter = m_ModellingOptionsManager.GetParameterByName(TTEmergenceToPeakTillerPopVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    // A plain Exception is thrown here rather than a more specific type, so a
                    // caller that wants to tell this case apart from other errors has to look at
                    // the message text.
                    throw new Exception(@"Unknown parameter 'TTEmergenceToPeakTillerPop'");
                }
            }
            set {
                // Writing here changes the manager's stored entry, which is the same object
                // TestPreConditions later range-checks. An out-of-range value is therefore
                // accepted now and is only reported at the next precondition check.
                var parameter = m_ModellingOptionsManager.GetParameterByName(TTEmergenceToPeakTillerPopVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'TTEmergenceToPeakTillerPop'");
                }
            }
        }

        /// <summary>
        /// TestPreConditions checks the stored value against 15 to 50 tillers/m². The getter and
        /// setter follow the same lookup-by-name pattern as TTEmergenceToPeakTillerPop, and the
        /// exception text names this property.
        /// </summary>
        public double MaxTillerPop {
            get {
                var parameter = m_ModellingOptionsManager.GetParameterByName(MaxTillerPopVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    throw new Exception(@"Unknown parameter 'MaxTillerPop'");
                }
            }
            set {
                var parameter = m_ModellingOptionsManager.GetParameterByName(MaxTillerPopVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'MaxTillerPop'");
                }
            }
        }

        /// <summary>
        /// The declared range is 0.003 to 0.005 and the default is 0.004. With a range this narrow,
        /// a value entered as a percentage, such as 0.4, would fail the precondition check.
        /// </summary>
        public double FractionOfDyingTiller {
            get {
                var parameter = m_ModellingOptionsManager.GetParameterByName(FractionOfDyingTillerVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    throw new Exception(@"Unknown parameter 'FractionOfDyingTiller'");
                }
            }
            set {
                var parameter = m_ModellingOptionsManager.GetParameterByName(FractionOfDyingTillerVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'FractionOfDyingTiller'");
                }
            }
        }

        /// <summary>
        /// This is declared with a range of 1 to 30 tillers/m² and a default of 13.3. Like the
        /// other parameters, it reaches TestPreConditions through the manager, not through this
        /// property.
        /// </summary>
        public double TillerPopulationAfter1600TT {
            get {
                var parameter = m_ModellingOptionsManager.GetParameterByName(TillerPopulationAfter1600TTVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    throw new Exception(@"Unknown parameter 'TillerPopulationAfter1600TT'");
                }
            }
            set {
                var parameter = m_ModellingOptionsManager.GetParameterByName(TillerPopulationAfter1600TTVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'TillerPopulationAfter1600TT'");
                }
            }
        }

        /// <summary>
        /// This is passed to ThermalTimeLinearCalculator as its third argument, after the day's
        /// maximum and minimum air temperatures. It is read once per Estimate call, so a change
        /// affects the thermal time of the next day computed.
        /// </summary>
        public double BaseTemperatureForTillerDevelopment {
            get {
                var parameter =
                    m_ModellingOptionsManager.GetParameterByName(BaseTemperatureForTillerDevelopmentVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    throw new Exception(@"Unknown parameter 'BaseTemperatureForTillerDevelopment'");
                }
            }
            set {
                var parameter =
                    m_ModellingOptionsManager.GetParameterByName(BaseTemperatureForTillerDevelopmentVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'BaseTemperatureForTillerDevelopment'");
                }
            }
        }

        /// <summary>
        /// This is passed to ThermalTimeLinearCalculator as its fourth argument, right after the
        /// base temperature. It too is read fresh on each Estimate call, so a new value takes
        /// effect on the next day computed.
        /// </summary>
        public double CutOffTemperatureForTillerDevelopment {
            get {
                var parameter =
                    m_ModellingOptionsManager.GetParameterByName(CutOffTemperatureForTillerDevelopmentVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    throw new Exception(@"Unknown parameter 'CutOffTemperatureForTillerDevelopment'");
                }
            }
            set {
                var parameter =
                    m_ModellingOptionsManager.GetParameterByName(CutOffTemperatureForTillerDevelopmentVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'CutOffTemperatureForTillerDevelopment'");
                }
            }
        }

        /// <summary>
        /// Row spacing is in metres, with a range of 1 to 3 and a default of 1.4. Its stored value
        /// is checked in TestPreConditions like the other six parameters.
        /// </summary>
        public double RowSpacing {
            get {
                var parameter = m_ModellingOptionsManager.GetParameterByName(RowSpacingVarInfo.Name);
                if (parameter != null) {
                    return (double)parameter.CurrentValue;
                } else {
                    throw new Exception(@"Unknown parameter 'RowSpacing'");
                }
            }
            set {
                var parameter = m_ModellingOptionsManager.GetParameterByName(RowSpacingVarInfo.Name);
                if (parameter != null) {
                    parameter.CurrentValue = value;
                } else {
                    throw new Exception(@"Unknown parameter 'RowSpacing'");
                }
            }
        }

        #endregion

        /// <summary>
        /// This resets every parameter to the default declared in the constructor's options.
        /// </summary>
        public void SetParametersDefaultValue() {
            // This delegates to the manager, which holds the defaults from the options list; the
            // DefaultValue fields on the static VarInfos are not consulted. The two sets of
            // defaults match only as long as the constructor and InitializeVarInfoDescription
            // carry the same numbers.
            m_ModellingOptionsManager.SetParametersDefaultValue();
        }

        /// <summary>
        /// This method is static and is called from every constructor. It sets Name, Description,
        /// MaxValue, MinValue, DefaultValue, Units and ValueType on each shared VarInfo. Id, Size,
        /// URL and VarType, which the options entries set, are left as the VarInfo constructor made
        /// them. Because every assigned value is a constant, running the method again leaves the
        /// objects as they were.
        /// </summary>
        private static void InitializeVarInfoDescription() {
            #region TTEmergenceToPeakTillerPopVarInfo
            // Each assignment goes through the public static property, which returns the readonly
            // field. So this edits, in place, the shared object whose Name the parameter
            // properties use for their lookups.
            TTEmergenceToPeakTillerPopVarInfo.Name = @"TTEmergenceToPeakTillerPop";
            TTEmergenceToPeakTillerPopVarInfo.Description = @"Thermal time at tiller population peak after plant emergency";
            // The range of 300 to 900 and the default of 600 match the first options entry.
            // Whenever the precondition passes, the lower bound of 300 keeps the divisor in
            // Estimate at 300² = 90000 or more.
            TTEmergenceToPeakTillerPopVarInfo.MaxValue = 900;
            TTEmergenceToPeakTillerPopVarInfo.MinValue = 300;
            TTEmergenceToPeakTillerPopVarInfo.DefaultValue = 600;
            TTEmergenceToPeakTillerPopVarInfo.Units = @"°C d";
            TTEmergenceToPeakTillerPopVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion

            #region MaxTillerPopVarInfo
            MaxTillerPopVarInfo.Name = @"MaxTillerPop";
            MaxTillerPopVarInfo.Description = @"Maximum number of tillers during the vegetative growth stage";
            MaxTillerPopVarInfo.MaxValue = 50;
            MaxTillerPopVarInfo.MinValue = 15;
            MaxTillerPopVarInfo.DefaultValue = 30;
            MaxTillerPopVarInfo.Units = @"tillers/m^2";
            MaxTillerPopVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion

            #region FractionOfDyingTillerVarInfo
            // The range here, 0.003 to 0.005, is the same as the manager's. So a value that
            // TestPreConditions reports as out of range also lies outside the range this
            // description shows.
            FractionOfDyingTillerVarInfo.Name = @"FractionOfDyingTiller";
            FractionOfDyingTillerVarInfo.Description =
                @"Fraction of tN growth rate per °Cd leading to effectively developed tillers";
            FractionOfDyingTillerVarInfo.MaxValue = 0.005;
            FractionOfDyingTillerVarInfo.MinValue = 0.003;
            FractionOfDyingTillerVarInfo.DefaultValue = 0.004;
            FractionOfDyingTillerVarInfo.Units = @"-";
            FractionOfDyingTillerVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion

            #region TillerPopulationAfter1600TTVarInfo
            // The default of 13.3 lies inside the declared range of 1 to 30, both here and in the
            // options entry.
            TillerPopulationAfter1600TTVarInfo.Name = @"TillerPopulationAfter1600TT";
            TillerPopulationAfter1600TTVarInfo.Description =
                @"Tiller population at 1600 °C d after plant emergence (final Canegro estimation)";
            TillerPopulationAfter1600TTVarInfo.MaxValue = 30;
            TillerPopulationAfter1600TTVarInfo.MinValue = 1;
            TillerPopulationAfter1600TTVarInfo.DefaultValue = 13.3;
            TillerPopulationAfter1600TTVarInfo.Units = @"tillers/m^2";
            TillerPopulationAfter1600TTVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion

            #region BaseTemperatureForTillerDevelopmentVarInfo
            BaseTemperatureForTillerDevelopmentVarInfo.Name = @"BaseTemperatureForTillerDevelopment";
            BaseTemperatureForTillerDevelopmentVarInfo.Description = @"Base air temperature";
            BaseTemperatureForTillerDevelopmentVarInfo.MaxValue = 20.0;
            BaseTemperatureForTillerDevelopmentVarInfo.MinValue = 0.0;
            BaseTemperatureForTillerDevelopmentVarInfo.DefaultValue = 16.0;
            BaseTemperatureForTillerDevelopmentVarInfo.Units = @"°C";
            BaseTemperatureForTillerDevelopmentVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion

            #region CutOffTemperatureForTillerDevelopmentVarInfo
            // The cut-off range, 25 to 40 °C, starts above 20 °C, the top of the base range. So
            // any pair of values that passes TestPreConditions has the base temperature below the
            // cut-off; with the defaults, the gap is 30 − 16 = 14 °C.
            CutOffTemperatureForTillerDevelopmentVarInfo.Name = @"CutOffTemperatureForTillerDevelopment";
            CutOffTemperatureForTillerDevelopmentVarInfo.Description = @"Cut-off air temperature";
            CutOffTemperatureForTillerDevelopmentVarInfo.MaxValue = 40.0;
            CutOffTemperatureForTillerDevelopmentVarInfo.MinValue = 25.0;
            CutOffTemperatureForTillerDevelopmentVarInfo.DefaultValue = 30.0;
            CutOffTemperatureForTillerDevelopmentVarInfo.Units = @"°C";
            CutOffTemperatureForTillerDevelopmentVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion

            #region RowSpacingVarInfo
            RowSpacingVarInfo.Name = @"RowSpacing";
            RowSpacingVarInfo.Description = @"Distance between rows";
            RowSpacingVarInfo.MaxValue = 3.0;
            RowSpacingVarInfo.MinValue = 1.0;
            RowSpacingVarInfo.DefaultValue = 1.4;
            RowSpacingVarInfo.Units = @"m";
            RowSpacingVarInfo.ValueType = VarInfoValueTypes.GetInstanceForName(@"Double");
            #endregion
        }

        /// <summary>
        /// These getters return the shared objects themselves. Code outside the class that edits
        /// one changes the name every instance's parameter properties look up, and the description
        /// every instance reports, until the next construction writes the constants back.
        /// </summary>
        public static VarInfo TTEmergenceToPeakTillerPopVarInfo { get { return m_TTEmergenceToPeakTillerPopVarInfo; } }

        public static VarInfo MaxTillerPopVarInfo { get { return m_MaxTillerPopVarInfo; } }

        public static VarInfo FractionOfDyingTillerVarInfo { get { return m_FractionOfDyingTillerVarInfo; } }

        public static VarInfo TillerPopulationAfter1600TTVarInfo { get { return m_TillerPopulationAfter1600TTVarInfo; } }

        public static VarInfo BaseTemperatureForTillerDevelopmentVarInfo {
            get { return m_BaseTemperatureForTillerDevelopmentVarInfo; }
        }

        public static VarInfo CutOffTemperatureForTillerDevelopmentVarInfo {
            get { return m_CutOffTemperatureForTillerDevelopmentVarInfo; }
        }

        public static VarInfo RowSpacingVarInfo { get { return m_RowSpacingVarInfo; } }

        #region IStrategyCanne implementation
        /// <summary>
        /// This method reads only states1 and callID; the other arguments belong to the common
        /// signature and are not read here. The three outputs are checked against whatever ranges
        /// StatesVarInfo defines, and this class does not set those ranges.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1,
                                         Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal,
                                         string callID) {
            try {
                // The outputs are copied from states1 into the shared VarInfos before the
                // conditions are built, because the range check reads CurrentValue.
                StatesVarInfo.ThermalTimeForTillerDevelopment.CurrentValue = states1.ThermalTimeForTillerDevelopment;
                StatesVarInfo.TotMaxTillerPopulation.CurrentValue = states1.TotMaxTillerPopulation;
                StatesVarInfo.TillerPopulation.CurrentValue = states1.TillerPopulation;
                // A new collection and checker are built on each call, so no condition from an
                // earlier call is checked again, and the result reflects only the values copied in
                // just above.
                var conditionsCollection = new ConditionsCollection();
                var preconditions = new Preconditions();
                var ThermalTimeForTillerDevelopmentCondition =
                    new RangeBasedCondition(StatesVarInfo.ThermalTimeForTillerDevelopment);
                // Each output is added only if the range check supports its value type, which is
                // the same test TestPreConditions applies to its inputs.
                if (ThermalTimeForTillerDevelopmentCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.
                                                                                                      ThermalTimeForTillerDevelopment.
                                                                                                      ValueType)) {
                    conditionsCollection.AddCondition(ThermalTimeForTillerDevelopmentCondition);
                }
                // Estimate writes TotMaxTillerPopulation only on days inside the growth window.
                // After the peak, this check sees whatever value states1 already held before
                // Update ran.
                var TotMaxTillerPopulationCondition = new RangeBasedCondition(StatesVarInfo.TotMaxTillerPopulation);
                if (TotMaxTillerPopulationCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.
                                                                                             TotMaxTillerPopulation.
                                                                                             ValueType)) {
                    conditionsCollection.AddCondition(TotMaxTillerPopulationCondition);
                }
                // On any day Update ran with a non-negative thermal-time sum, Estimate has written
                // TillerPopulation. So on those days this check sees the value Estimate just
                // produced.
                var TillerPopulationCondition = new RangeBasedCondition(StatesVarInfo.TillerPopulation);
                if (TillerPopulationCondition.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.TillerPopulation.
                                                                                       ValueType)) {
                    conditionsCollection.AddCondition(TillerPopulationCondition);
                }

                // This follows the same convention as the preconditions: a non-empty message is
                // reported and returned, and an empty one means every range held.
                var headMessage = preconditions.VerifyPostconditions(conditionsCollection, callID);
                if (!string.IsNullOrEmpty(headMessage)) {
                    // The label joins a fixed prefix with GetType().Name, which is the runtime
                    // type. The class is not sealed, so an instance of a derived class would be
                    // reported under the derived class's name.
                    preconditions.TestsOut(headMessage, true, @"PostCondition Strategy: " + GetType().Name);
                }
                return headMessage;
            } catch (Exception ex) {
                // Errors raised while copying or checking are rewrapped with the strategy name, as
                // in TestPreConditions. This includes the NullReferenceException raised when
                // states1 is null, since the first line of the try reads from it.
                var msg = @"Method `TestPostConditions` of the `" + GetType().Name +
                          @"` object has generated an error";
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method reads the day's exogenous temperatures, the auxiliary water stress and
        /// maximum population, and this instance's parameters; states, states1 and rates are not
        /// read. If exogenous or auxiliary is null, the copy lines throw, and the catch below wraps
        /// that error.
        /// </summary>
        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1,
                                        Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal,
                                        string callID) {
            try {
                // Each range condition reads CurrentValue from a shared static VarInfo, so today's
                // values must be copied in before the conditions are built. Without the copy, the
                // check would test whatever an earlier call left there.
                ExogenousVarInfo.AirTemperatureMaximum.CurrentValue = exogenous.AirTemperatureMaximum;
                ExogenousVarInfo.AirTemperatureMinimum.CurrentValue = exogenous.AirTemperatureMinimum;
                AuxiliaryVarInfo.WaterStressOnTillerDevelopment.CurrentValue = auxiliary.WaterStressOnTillerDevelopment;
                // MaximumTillerPopulation is not among the declared inputs. It is still checked
                // here because Estimate uses it both as the top of the curve and as the final
                // clamp.
                AuxiliaryVarInfo.MaximumTillerPopulation.CurrentValue = auxiliary.MaximumTillerPopulation;
                // As in TestPostConditions, this is built fresh on each call, so the result covers
                // only the values copied in just above and the parameters as they stand now.
                var conditionsCollection = new ConditionsCollection();
                var preconditions = new Preconditions();
                var AirTemperatureMaximumCondition = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMaximum);
                // A condition is added only if the range check supports that variable's value
                // type; other variables are not checked.
                if (AirTemperatureMaximumCondition.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.
                                                                                            AirTemperatureMaximum.
                                                                                            ValueType)) {
                    conditionsCollection.AddCondition(AirTemperatureMaximumCondition);
                }
                var AirTemperatureMinimumCondition = new RangeBasedCondition(ExogenousVarInfo.AirTemperatureMinimum);
                if (AirTemperatureMinimumCondition.ApplicableVarInfoValueTypes.Contains(ExogenousVarInfo.
                                                                                            AirTemperatureMinimum.
                                                                                            ValueType)) {
                    conditionsCollection.AddCondition(AirTemperatureMinimumCondition);
                }
                var WaterStressOnTillerDevelopmentCondition =
                    new RangeBasedCondition(AuxiliaryVarInfo.WaterStressOnTillerDevelopment);
                if (WaterStressOnTillerDevelopmentCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.
                                                                                                     WaterStressOnTillerDevelopment.
                                                                                                     ValueType)) {
                    conditionsCollection.AddCondition(WaterStressOnTillerDevelopmentCondition);
                }
                // With a maximum of exactly 1, the numerator 1 − max is zero in Estimate, so a and
                // c are both zero and the curve stays at 1 for every sum in the window. A maximum
                // below 1 makes the curve fall instead.
                var MaximumTillerPopulationCondition = new RangeBasedCondition(AuxiliaryVarInfo.MaximumTillerPopulation);
                if (MaximumTillerPopulationCondition.ApplicableVarInfoValueTypes.Contains(AuxiliaryVarInfo.
                                                                                              MaximumTillerPopulation.
                                                                                              ValueType)) {
                    conditionsCollection.AddCondition(MaximumTillerPopulationCondition);
                }
                // Parameters are added without the value-type test. They are checked against the
                // min and max held by the modelling options manager, which come from the options
                // list in the constructor.
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(TTEmergenceToPeakTillerPopVarInfo.Name)));
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(MaxTillerPopVarInfo.Name)));
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(FractionOfDyingTillerVarInfo.
                                                                                             Name)));
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(
                                                TillerPopulationAfter1600TTVarInfo.Name)));
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(
                                                BaseTemperatureForTillerDevelopmentVarInfo.Name)));
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(
                                                CutOffTemperatureForTillerDevelopmentVarInfo.Name)));
                // Seven parameter checks are added in all, one for each options entry, in the same
                // order as the options list.
                conditionsCollection.AddCondition(
                    new RangeBasedCondition(m_ModellingOptionsManager.GetParameterByName(RowSpacingVarInfo.Name)));

                // A non-empty message means at least one check failed. It is reported through
                // TestsOut and also returned, so a null or empty result means every check passed.
                var headMessage = preconditions.VerifyPreconditions(conditionsCollection, callID);
                if (!string.IsNullOrEmpty(headMessage)) {
                    // The prefix 'PreCondition Strategy: ' tells these reports apart from the
                    // postcondition ones, which make the same call with a different label.
                    preconditions.TestsOut(headMessage, true, @"PreCondition Strategy: " + GetType().Name);
                }
                return headMessage;
            } catch (Exception ex) {
                // Any error raised while checking is rewrapped with the strategy's type name. The
                // original error stays as the inner exception.
                var msg = @"Method `TestPreConditions` of the `" + GetType().Name +
                          @"` object has generated an error";
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Update runs no range checks of its own. TestPreConditions and TestPostConditions are
        /// separate calls, and nothing here calls them. The actevents argument is passed on to
        /// Estimate unchanged.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous,
                           RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents) {
            // Only the call to Estimate is inside this try, so any exception this method lets out
            // is the wrapper built below.
            try {
                // Any exception from Estimate is rewrapped. The inner exception's type name and
                // message are put into the new message text, so they still show where only Message
                // is logged.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            } catch (Exception ex) {
                // FullName gives the namespace-qualified type name. For example, an
                // InvalidCastException from a parameter getter appears in the text as
                // System.InvalidCastException, followed by its own message.
                var msg = @"Method `Process` of the `" + GetType().Name + @"` object has generated an error: " +
                          ex.GetType().FullName + @" message: " + ex.Message;
                // The original exception is kept as InnerException, so its stack trace survives
                // alongside the copy of its text in the message.
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Estimate reads the previous day's values from states and auxiliary and writes the new
        /// ones into states1. It does no range checking itself; those checks live in
        /// TestPreConditions.
        /// </summary>
        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous,
                             RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents) {
            // The local thermaltime is the calculator object, while thermalTime below holds
            // today's increment. The two names differ only by case.
            var thermaltime = new ThermalTime();
            // The growth curve is the parabola f(t) = a·t² + c·t + 1, with its vertex at t =
            // TTEmergenceToPeakTillerPop. It starts at 1 when t is 0 and reaches
            // auxiliary.MaximumTillerPopulation at the peak. The top of the curve comes from
            // auxiliary, not from the MaxTillerPop parameter. With a maximum of 30 and a peak of
            // 600 °C d, a = (1 − 30) / 360000 ≈ −8.06e−5. If the maximum were below 1, a would be
            // positive and the curve would fall instead of rise. The parameter range of 300 to 900
            // keeps the divisor away from zero.
            double a = (1 - auxiliary.MaximumTillerPopulation) / Math.Pow(TTEmergenceToPeakTillerPop, 2);
            // Setting c = −2·P·a puts the vertex at P, because −c / (2a) = P. With the numbers
            // above, c ≈ 0.0967, so f(300) = −7.25 + 29 + 1 = 22.75 and f(600) = 30.
            double c = -2 * TTEmergenceToPeakTillerPop * a;
            // Today's increment comes from the day's maximum and minimum air temperatures,
            // measured against the base and cut-off temperatures for tiller development.
            var thermalTime = thermaltime.ThermalTimeLinearCalculator(exogenous.AirTemperatureMaximum, exogenous.AirTemperatureMinimum, BaseTemperatureForTillerDevelopment, CutOffTemperatureForTillerDevelopment);

            // Thermal time accumulates: the new sum is the previous sum from states plus today's
            // increment, and it is written to states1. Every step below reads this new sum, not
            // yesterday's.
            states1.ThermalTimeForTillerDevelopment = states.ThermalTimeForTillerDevelopment + thermalTime;
            // distance multiplies the potential growth. While it stays at 1, tilGrowth equals
            // potTilGrowth.
            double distance = 1;
            // The growth window runs from 0 to the peak, inclusive. At exactly the peak the curve
            // returns the maximum. A negative sum matches neither this branch nor the one below,
            // so this method writes neither TotMaxTillerPopulation nor TillerPopulation into
            // states1 that day.
            if ((states1.ThermalTimeForTillerDevelopment >= 0)
                && (states1.ThermalTimeForTillerDevelopment <= TTEmergenceToPeakTillerPop)) {
                // The curve value at the new sum is kept as TotMaxTillerPopulation. It becomes the
                // reference for tomorrow's growth step.
                states1.TotMaxTillerPopulation = a * Math.Pow(states1.ThermalTimeForTillerDevelopment, 2) +
                                                 c * states1.ThermalTimeForTillerDevelopment + 1;
                // The day's growth is how far the curve rose since the value stored in states. If
                // that stored value does not lie on the curve, the first step inside the window
                // takes up the whole gap.
                double tilGrowthRate = states1.TotMaxTillerPopulation - states.TotMaxTillerPopulation;
                // Water stress scales the rise. Negative products are clipped to zero, so the
                // population never falls inside the window. For example, a rise of 2.0 with a
                // stress factor of 0.8 gives a potential growth of 1.6.
                double potTilGrowth = Math.Max(tilGrowthRate * auxiliary.WaterStressOnTillerDevelopment, 0);
                // Because potTilGrowth is at least zero and distance is positive, tilGrowth is
                // never negative. So on days inside the window, TillerPopulation can only stay
                // level or rise before the clamp below.
                double tilGrowth = potTilGrowth * distance;
                // Daily growth is capped at 1.1 tillers/m². A growth of 1.6 adds 1.1, and a growth
                // of 0.4 adds 0.4. A value of exactly 1.1 takes the else branch, which adds the
                // same amount.
                if (tilGrowth < 1.1) {
                    // For example, suppose the stored TotMaxTillerPopulation is 20.0, the new
                    // curve value is 21.5 and the stress factor is 0.6. The rise is 1.5 and the
                    // potential growth is 0.9, which is under 1.1, so a previous population of
                    // 18.0 becomes 18.9.
                    states1.TillerPopulation = states.TillerPopulation + tilGrowth;
                } else {
                    // For example, a rise of 3.0 at a stress factor of 1.0 gives a growth of 3.0,
                    // but only 1.1 is added. The next day's growth is measured again from the
                    // curve's own rise, so the part cut off here is not carried forward, and the
                    // population can fall below the curve.
                    states1.TillerPopulation = states.TillerPopulation + 1.1;
                }
                // The population never ends the step above auxiliary.MaximumTillerPopulation,
                // whatever the curve and the cap allow. For example, 29.5 + 1.1 = 30.6 is cut back
                // to 30.
                if (states1.TillerPopulation > auxiliary.MaximumTillerPopulation) {
                    // The clamp also lowers a population that came in from states already above
                    // the maximum. For example, 32 plus any growth becomes 30 when the maximum is
                    // 30.
                    states1.TillerPopulation = auxiliary.MaximumTillerPopulation;
                }
            }
            // Past the peak, the tiller population is carried over from the previous day and
            // TotMaxTillerPopulation is not written. On the day the sum first passes the peak, the
            // first branch is skipped. So the part of the curve between yesterday's sum and the
            // peak is never added.
            if (states1.ThermalTimeForTillerDevelopment > TTEmergenceToPeakTillerPop) {
                // From here on, each day's value equals the previous day's, so the population
                // stays at whatever level it reached inside the window. This branch does not
                // compare the value with MaximumTillerPopulation.
                states1.TillerPopulation = states.TillerPopulation;
            }
        }
        #endregion
    }
}
