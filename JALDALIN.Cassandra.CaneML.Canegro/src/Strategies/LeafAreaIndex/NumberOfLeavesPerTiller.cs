/*
 * Computes the number of leaves on one tiller from its thermal time for leaf emission, using one
 * phyllochron up to a switch leaf and another after it. The constructor registers three
 * parameters, one input and one output with a ModellingOptionsManager, and the parameter
 * properties read and write their values through that manager by name. TestPreConditions and
 * TestPostConditions copy values of the tiller picked by auxiliary.TillerID into the shared static
 * StatesVarInfo entries before range-checking them. Update calls Estimate, which reads and writes
 * states1 and adds context to any error. The static VarInfo fields are rewritten on every
 * construction but are not read by the calculation.
 */
using System.Linq;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System;
using System.Collections.Generic;
using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{
    public partial class NumberOfLeavesPerTiller : IStrategyCane, IAnnotatable
    {
        /// <summary>
        /// Key/value metadata built by CreatePublisherData during construction and exposed through
        /// PublisherData.
        /// </summary>
        private PublisherData _publisherData;
        /// <summary>
        /// Holds the parameter, input and output descriptions; every parameter property and
        /// TestPreConditions looks parameters up here by name, so those names must match the Name
        /// values set in the constructor.
        /// </summary>
        private ModellingOptionsManager _modellingOptionsManager;
        /// <summary>
        /// Static, so all instances share it; these three descriptions are filled by
        /// SetNumberOfLeavesPerTillerVarInfo and are separate objects from the parameter VarInfos
        /// held by the manager, so changing them does not change what Estimate reads.
        /// </summary>
        private static VarInfo _phyllocronIntervalBelowSwitchNumberVarInfo = new VarInfo();
        private static VarInfo _phyllocronIntervalAboveSwitchNumberVarInfo = new VarInfo();
        private static VarInfo _leafNumberAtPhyllocronSwitchVarInfo = new VarInfo();

        public static VarInfo PhyllocronIntervalBelowSwitchNumberVarInfo
        {
            get { return _phyllocronIntervalBelowSwitchNumberVarInfo; }
        }

        public static VarInfo PhyllocronIntervalAboveSwitchNumberVarInfo
        {
            get { return _phyllocronIntervalAboveSwitchNumberVarInfo; }
        }

        public static VarInfo LeafNumberAtPhyllocronSwitchVarInfo
        {
            get { return _leafNumberAtPhyllocronSwitchVarInfo; }
        }

        #region annotation
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "This component calculates the number of leaves per tiller. Parameters related to this component can be defined at the level of the species and cultivar."; }
        }

        public string URL
        {
            get { return "http://www.simplace.net/doqs/_shortnames/Canegro_LAI.html#Leaf_number_on_the_shoot"; }
        }

        public string Domain
        {
            get { return "Plant"; }
        }

        public string ModelType
        {
            get { return ""; }
        }

        public bool IsContext { get { return false; } }

        /// <summary>
        /// A new empty list is built on each read, so adding to the returned list does not change
        /// what the next read returns.
        /// </summary>
        public IList<int> TimeStep
        {
            get
            {
                IList<int> timestep = new List<int>();
                return timestep;
            }
        }
        #endregion

        #region IStrategy Members

        /// <summary>
        /// Fills a ModellingOptions with parameters, input, output and an empty list of associated
        /// strategies, wraps it in the manager, then sets up the static descriptions and the
        /// publisher data.
        /// </summary>
        public NumberOfLeavesPerTiller()
        {
            ModellingOptions mo = new ModellingOptions();

            // Two phyllochrons (defaults 69 and 169, type Real) and the switch leaf number
            // (default 18, type Integer), each with range 0 to 500; the Name strings are the keys
            // the properties below look up.
            mo.Parameters = new List<VarInfo>
                {
                    new VarInfo
                        {
                            DefaultValue = 69.0,
                            Description =
                                "Phyllochron during the interval before phyllochron switch "
								+ "n",
                            Id = 0,
                            MaxValue = 500,
                            MinValue = 0,
                            Name = "PhyllocronIntervalBelowSwitchNumber",
                            Size = 1,
                            Units = "",
                            URL = "",
                            VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter,
                            ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("Real")
                        },
                    new VarInfo
                        {
                            DefaultValue = 169.0,
                            Description =
                                "Phyllochron during the interval after phyllochron switch"
								+ "n",
                            Id = 0,
                            MaxValue = 500,
                            MinValue = 0,
                            Name = "PhyllocronIntervalAboveSwitchNumber",
                            Size = 1,
                            Units = "",
                            URL = "",
                            VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter,
                            ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("Real")
                        },
                    new VarInfo
                        {
                            DefaultValue = 18.0,
                            Description =
                                "Leaf number at which the phyllochron switches from phyllochron16 to phyllochron16T"
								+ "n",
                            Id = 0,
                            MaxValue = 500,
                            MinValue = 0,
                            Name = "LeafNumberAtPhyllocronSwitch",
                            Size = 1,
                            Units = "",
                            URL = "",
                            VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter,
                            ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("Integer")
                        },
                };

            // The only input is the tiller's thermal time for leaf emission, described by the same
            // shared StatesVarInfo entry that TestPreConditions fills before checking it.
            mo.Inputs = new List<PropertyDescription>
                {
                new PropertyDescription {
                    DomainClassType = typeof(States), 
                    PropertyName = "ThermalTimeForLeavesEmission",
                    PropertyType = StatesVarInfo.ThermalTimeForLeavesEmission.ValueType.TypeForCurrentValue,
                    PropertyVarInfo = StatesVarInfo.ThermalTimeForLeavesEmission
                }

            };

            // The only output is the tiller's total leaf count, which Estimate writes and
            // TestPostConditions range-checks.
            mo.Outputs = new List<PropertyDescription>
                {
                    new PropertyDescription {
                    DomainClassType = typeof(States), 
                    PropertyName = "TotalNumOfLeaves",
                    PropertyType = StatesVarInfo.TotalNumOfLeaves.ValueType.TypeForCurrentValue,
                    PropertyVarInfo = StatesVarInfo.TotalNumOfLeaves
                }
            };

            // Empty list, so this strategy declares no other strategies it works with.
            mo.AssociatedStrategies = new List<string>();

            // Every parameter property, SetParametersDefaultValue and the precondition test
            // resolve parameters through this manager.
            _modellingOptionsManager = new ModellingOptionsManager(mo);

            // Runs on every construction and writes the same values each time, so creating more
            // instances leaves the shared descriptions unchanged.
            SetNumberOfLeavesPerTillerVarInfo();
            CreatePublisherData();
        }

        /// <summary>
        /// Mirrors the names, ranges, defaults and value types given to the constructor's
        /// parameters; a changed default or range has to be made in both places to keep the two
        /// descriptions the same.
        /// </summary>
        private static void SetNumberOfLeavesPerTillerVarInfo()
        {
            PhyllocronIntervalBelowSwitchNumberVarInfo.Name = "PhyllocronIntervalBelowSwitchNumber";
            PhyllocronIntervalBelowSwitchNumberVarInfo.Description =
                "Phyllochron during the interval before phyllochron switch "
				+ "n";
            PhyllocronIntervalBelowSwitchNumberVarInfo.MaxValue = 500;
            PhyllocronIntervalBelowSwitchNumberVarInfo.MinValue = 0;
            PhyllocronIntervalBelowSwitchNumberVarInfo.DefaultValue = 69.0;
            PhyllocronIntervalBelowSwitchNumberVarInfo.Units = "";
            PhyllocronIntervalBelowSwitchNumberVarInfo.ValueType =
                VarInfoValueTypes.GetInstanceForName("Real");

            PhyllocronIntervalAboveSwitchNumberVarInfo.Name = "PhyllocronIntervalAboveSwitchNumber";
            PhyllocronIntervalAboveSwitchNumberVarInfo.Description =
                "Phyllochron during the interval after phyllochron switch"
				+ "n";
            PhyllocronIntervalAboveSwitchNumberVarInfo.MaxValue = 500;
            PhyllocronIntervalAboveSwitchNumberVarInfo.MinValue = 0;
            PhyllocronIntervalAboveSwitchNumberVarInfo.DefaultValue = 169.0;
            PhyllocronIntervalAboveSwitchNumberVarInfo.Units = "";
            PhyllocronIntervalAboveSwitchNumberVarInfo.ValueType =
                VarInfoValueTypes.GetInstanceForName("Real");

            LeafNumberAtPhyllocronSwitchVarInfo.Name = "LeafNumberAtPhyllocronSwitch";
            LeafNumberAtPhyllocronSwitchVarInfo.Description =
                "Leaf number at which the phyllochron switches from phyllochron16 to phyllochron16T"
				+ "n";
            LeafNumberAtPhyllocronSwitchVarInfo.MaxValue = 500;
            LeafNumberAtPhyllocronSwitchVarInfo.MinValue = 0;
            LeafNumberAtPhyllocronSwitchVarInfo.DefaultValue = 18.0;
            LeafNumberAtPhyllocronSwitchVarInfo.Units = "";
            LeafNumberAtPhyllocronSwitchVarInfo.ValueType =
                VarInfoValueTypes.GetInstanceForName("Integer");

        }

        #region IStrategy
        /// <summary>
        /// Called from the constructor, so every constructed instance has its publisher, web and
        /// web-papers entries in place.
        /// </summary>
        private void CreatePublisherData()

        {

            _publisherData = new PublisherData();

            _publisherData.Add(_publisherKey, _publisherValue);

            _publisherData.Add(_webKey, _webValue);

            _publisherData.Add(_webpapersKey, _webpapersValue);

        }

        //Get all publisher data in a key/value format.

        public PublisherData PublisherData

        {

            get { return _publisherData; }

        }

        //Modelling options manager gets and sets all modelling metadata of the

        //binding property of a cane component.

        public ModellingOptionsManager ModellingOptionsManager
        {
            get { return _modellingOptionsManager; } // return the modelling options if requested

        }

        //Get the domains class types of cane component.

        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            // The order follows the parameters of Update and Estimate (rates, states, auxiliary,
            // states1, exogenous, ratesexternal, statesexternal, actevents), so States is listed
            // twice, once for each States parameter.
            var domainClassesTypes = new List<Type>();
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
        #endregion

        #region parameters

        /// <summary>
        /// Phyllochron for the leaves before the switch leaf; its value lives only in the manager's
        /// VarInfo, with no backing field here.
        /// </summary>
        public double PhyllocronIntervalBelowSwitchNumber
        {
            get
            {
                // The parameter is looked up by name on each read; an unregistered name gives null
                // and the getter throws instead of returning a default.
                VarInfo NumberOfLeavesPerTillerVarInfo = _modellingOptionsManager.GetParameterByName(
                                                        "PhyllocronIntervalBelowSwitchNumber");
                if (NumberOfLeavesPerTillerVarInfo != null)
                    return (double)NumberOfLeavesPerTillerVarInfo.CurrentValue;
                else
                    throw new Exception("Phyllochron during the interval before phyllochron switch " 
										+ "n value could not be retrieved from the modelling options");
            }
            set
            {
                // Writes straight into the manager's VarInfo, so Estimate and TestPreConditions
                // see the new value on their next lookup.
                VarInfo NumberOfLeavesPerTillerVarInfo = _modellingOptionsManager.GetParameterByName(
                                                        "PhyllocronIntervalBelowSwitchNumber");
                if (NumberOfLeavesPerTillerVarInfo != null)
                    NumberOfLeavesPerTillerVarInfo.CurrentValue = value;
                else
                    throw new Exception("Phyllochron during the interval before phyllochron switch " 
										+ "n value could not be retrieved from the modelling options");
            }
        }

        /// <summary>
        /// Phyllochron for the leaves after the switch leaf; Estimate divides by it, so its value
        /// decides how fast leaves are added past the switch.
        /// </summary>
        public double PhyllocronIntervalAboveSwitchNumber
        {
            get
            {
                // Same lookup-or-throw pattern as the below-switch parameter.
                VarInfo NumberOfLeavesPerTillerVarInfo = _modellingOptionsManager.GetParameterByName(
                                                        "PhyllocronIntervalAboveSwitchNumber");
                if (NumberOfLeavesPerTillerVarInfo != null)
                    return (double)NumberOfLeavesPerTillerVarInfo.CurrentValue;
                else
                    throw new Exception("Phyllochron during the interval after phyllochron switch"
										+ "n value could not be retrieved from the modelling options");
            }
            set
            {
                // Updates the manager's copy, which Estimate reads on its next run.
                VarInfo NumberOfLeavesPerTillerVarInfo = _modellingOptionsManager.GetParameterByName(
                                                        "PhyllocronIntervalAboveSwitchNumber");
                if (NumberOfLeavesPerTillerVarInfo != null)
                    NumberOfLeavesPerTillerVarInfo.CurrentValue = value;
                else
                    throw new Exception("Phyllochron during the interval after phyllochron switch"
										+ "n value could not be retrieved from the modelling options");
            }
        }
        /// <summary>
        /// Read as int, matching the Integer value type registered for it; Estimate uses it as the
        /// leaf number at the switch and, minus one, as the count of leaves at the lower
        /// phyllochron.
        /// </summary>
        public int LeafNumberAtPhyllocronSwitch
        {
            get
            {
                VarInfo NumberOfLeavesPerTillerVarInfo = _modellingOptionsManager.GetParameterByName(
                                                        "LeafNumberAtPhyllocronSwitch");
                if (NumberOfLeavesPerTillerVarInfo != null)
                    return (int)NumberOfLeavesPerTillerVarInfo.CurrentValue;
                else
                    throw new Exception("Leaf number at which the phyllochron switches from phyllochron16 "  
										+ "to phyllochron16T"
										+ "n value could not be retrieved from the modelling options");
            }
            set
            {
                // Same lookup-or-throw pattern; the stored value is what the getter later casts to
                // int.
                VarInfo NumberOfLeavesPerTillerVarInfo = _modellingOptionsManager.GetParameterByName(
                                                        "LeafNumberAtPhyllocronSwitch");
                if (NumberOfLeavesPerTillerVarInfo != null)
                    NumberOfLeavesPerTillerVarInfo.CurrentValue = value;
                else
                    throw new Exception("Leaf number at which the phyllochron switches from phyllochron16 "  
										+ "to phyllochron16T"
                                        + "n value could not be retrieved from the modelling options");
            }
        }
        #endregion

        #region IStrategy Members
        /// <summary>
        /// Delegates to the manager, which holds the three parameter VarInfos built in the
        /// constructor; the static descriptions are not touched.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            _modellingOptionsManager.SetParametersDefaultValue();
        }
        /// <summary>
        /// Tests the post conditions. It assigns the output of the current tiller to the var info instance
        /// of the strategy and tests it with the corresponding range based condition, defined by the var info
        /// instance. Finally invokes the VerifyPostconditions function and passes the conditions collection.
        /// </summary>
        public string TestPostConditions(Rates rates,
                States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal,
                StatesExternal statesexternal, string callID)
        {
            try
            {
                // Copies the current tiller's leaf count into the shared StatesVarInfo entry so
                // the range condition below tests it; TillerID is used as 1-based, so tiller 1 is
                // index 0, and the value is read from states while Estimate writes states1.
                StatesVarInfo.TotalNumOfLeaves.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].TotalNumOfLeaves;
                ConditionsCollection conditionsCollection = new ConditionsCollection(); // instance of conditions collection
                Preconditions preconditions = new Preconditions(); // instance of pre condition, will be invoke post too

                #region verify simple condition: merge by conditions of the same type: property and range

                var rangeBasedConditionVi3 =
                        new RangeBasedCondition(StatesVarInfo.TotalNumOfLeaves);
                // The range condition is added only when it supports the output's value type;
                // otherwise this output is not checked at all.
                if (rangeBasedConditionVi3.ApplicableVarInfoValueTypes
                    .Contains(StatesVarInfo.TotalNumOfLeaves.ValueType))
                {
                    conditionsCollection.AddCondition(rangeBasedConditionVi3);
                }
                #endregion

                // A null or empty message means the conditions held; a non-empty one is also
                // passed to TestsOut with a label naming this class, and is returned either way.
                string errorMsg = preconditions.VerifyPostconditions(conditionsCollection, callID);
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    preconditions.TestsOut(errorMsg, true, "VERIFY POSTCONDITIONS: " + GetType().Name);
                }
                return errorMsg; // return all message error
            }
            catch (Exception ex)
            {
                // Any failure, including a TillerID that does not index an existing tiller, is
                // rethrown with the original as inner exception and a tag naming this class.
                string msg = "<TestPostConditions: " + GetType().Name + " UpDate method>";
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// Tests the preconditions. It assigns the input of the current tiller to the var info instance
        /// of the strategy and tests it and the parameters with the corresponding range based conditions,
        /// defined by the var info instances. Finally invokes the VerifyPreconditions function and passes
        /// the conditions collection.
        /// </summary>
        public string TestPreConditions(Rates rates,
                States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal,
                StatesExternal statesexternal, string callID)
        {
            try
            {
                // Loads the selected tiller's thermal time into the shared input description so
                // its range can be tested; as in the postcondition test it is read from states,
                // with TillerID used as 1-based.
                StatesVarInfo.ThermalTimeForLeavesEmission.CurrentValue = states.TillerStates[auxiliary.TillerID - 1].ThermalTimeForLeavesEmission;
                ConditionsCollection conditionsCollection = new ConditionsCollection(); // instance of conditions collection
                Preconditions preconditions = new Preconditions(); // instance of pre condition, will be invoke post too

                #region verify simple condition: merge by conditions of the same type: property and range
                var rangeBasedConditionVi0 =
                        new RangeBasedCondition(StatesVarInfo.ThermalTimeForLeavesEmission);
                // As for the output, the input is checked only when its value type is supported by
                // the range condition.
                if (rangeBasedConditionVi0.ApplicableVarInfoValueTypes
                    .Contains(StatesVarInfo.ThermalTimeForLeavesEmission.ValueType))
                {
                    conditionsCollection.AddCondition(rangeBasedConditionVi0);
                }
                // Parameters are added without the value-type check and are taken from the
                // manager, so their current values are tested against the 0 to 500 ranges set in
                // the constructor.
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("PhyllocronIntervalBelowSwitchNumber")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("PhyllocronIntervalAboveSwitchNumber")));
                conditionsCollection.AddCondition(new RangeBasedCondition(_modellingOptionsManager.GetParameterByName("LeafNumberAtPhyllocronSwitch")));
                #endregion

                // Null or empty means every input and parameter was in range; otherwise the
                // message is reported and returned.
                string errorMsg = preconditions.VerifyPreconditions(conditionsCollection, callID);
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    preconditions.TestsOut(errorMsg, true, "VERIFY PRECONDITIONS " + GetType().Name);
                }
                return errorMsg; // return all message error
            }
            catch (Exception ex)
            {
                // Wraps any failure with a tag naming this class and keeps the original as inner
                // exception.
                string msg = "<TestPreConditions: " + GetType().Name + " UpDate method>";
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// Calculates the number of leaves on the tiller by invoking Estimate. Update function takes as
        /// arguments all available simulation domains instances and wraps any error in an exception
        /// that names the strategy.
        /// </summary>
        public void Update(Rates rates,
                States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal,
                StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                // All of the computation happens in Estimate; Update only adds error context.
                Estimate(rates,
                    states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception ex)
            {
                // The message names this class and the inner exception's type and message, while
                // the original stays as InnerException for the full stack.
                string msg = "<" + "Source: " + GetType().Name + " Update method>"
                        + " :: " + "InnerException ex type: " + ex.GetType().FullName + " :: InnerException ex message: " + ex.Message;
                throw new Exception(msg, ex);
            }
        }
        #endregion
        #region Is strategy instance Members
        /// <summary>
        /// Calculates the number of leaves on the tiller from the thermal time for leaves emission, using
        /// the phyllochron before and after the switch leaf number. Estimate function takes as arguments all
        /// available simulation domains instances.
        /// </summary>
        public void Estimate(
                    Rates rates,
                    States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal,
                    StatesExternal statesexternal, ActEvents actevents)
        {
            // First computes the count for thermal time past the switch, where leaves up to the
            // switch use the lower phyllochron and the rest the upper one. With defaults 69, 169
            // and 18 the threshold is 69 × 17 = 1173, and thermal time 1500 gives (1500 − 1173) /
            // 169 + 18 ≈ 19.93, which Convert.ToInt32 rounds to 20. If the upper phyllochron is 0,
            // the quotient is infinite or NaN and Convert.ToInt32 throws OverflowException, even
            // when the branch below would replace this result.
            states1.TotalNumOfLeaves =
                Convert.ToInt32((states1.ThermalTimeForLeavesEmission - (PhyllocronIntervalBelowSwitchNumber *
                                                                         (LeafNumberAtPhyllocronSwitch - 1))) /
                                PhyllocronIntervalAboveSwitchNumber + LeafNumberAtPhyllocronSwitch);
            // Below the threshold the first result is replaced: leaves come only from the lower
            // phyllochron and are truncated, not rounded. With defaults, thermal time 500 gives
            // 500 / 69 + 1 ≈ 8.25, truncated to 8, and thermal time 0 gives 1, not the 11 the
            // first formula would give.
            if (states1.ThermalTimeForLeavesEmission < (PhyllocronIntervalBelowSwitchNumber * (LeafNumberAtPhyllocronSwitch - 1)))
            {
                states1.TotalNumOfLeaves = Convert.ToInt32(Math.Truncate(states1.ThermalTimeForLeavesEmission / PhyllocronIntervalBelowSwitchNumber + 1));
            }
            // Negative thermal time can get here: with defaults, −200 gives −200 / 69 + 1 ≈ −1.90,
            // truncated to −1, and the count is then clamped to 0.
            if (states1.TotalNumOfLeaves < 0)
            {
                states1.TotalNumOfLeaves = 0;
            }
        }
        #endregion
    }
}
