/*
 * Runs the sugarcane crop as one strategy made of seven sub-models held in fields. On each step
 * Estimate adds the day's thermal time to the running total in states1 and compares the total with
 * the emergence threshold for a planted or a ratoon crop. Only once the threshold is reached does
 * it copy the tiller ceiling into auxiliary and call every sub-model's Update in a fixed order on
 * the same objects. The four emergence parameters live in the composite's own
 * ModellingOptionsManager and are read through it on every access. Default-value, precondition and
 * postcondition calls are passed to all sub-models, and their messages are joined with the
 * composite's own.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer.Core;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning;
using JALDALIN.Cassandra.CaneML.Canegro.Utilities;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
    /// <summary>
    /// The Canegro crop: thermal time from planting or ratooning, and after emergence the growth
    /// sub-models in ArungroC's order, with the stalk sucrose after the partitioning. The ceiling
    /// of the tiller population is the MaxTillerPop parameter of the tiller sub-model.
    /// </summary>
    public class CanegroC : IStrategyCane
    {
        #region Parameters
        /// <summary>
        /// The sub-models are created with the composite and owned by it. The same instances run in
        /// Estimate and in both tests, and their runtime types fill AssociatedStrategies.
        /// </summary>
        AbioticStressesC AbioticStressesP = new AbioticStressesC();
        TillerDevelopmentC TillerDevelopmentP = new TillerDevelopmentC();
        LeafAreaIndexC LeafAreaIndexP = new LeafAreaIndexC();
        PhotosynthesisC PhotosynthesisP = new PhotosynthesisC();
        BiomassPartitioningC BiomassPartitioningP = new BiomassPartitioningC();
        StalkSucroseContent StalkSucroseContentP = new StalkSucroseContent();
        SizeGrowthC SizeGrowthP = new SizeGrowthC();
        #endregion

        #region constructor
        public CanegroC()
        {
            // The composite's own options hold four parameters, no inputs, and the accumulated
            // thermal time as the only output.
            EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptions modellingOptions = new EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptions();
            // The four emergence parameters of this composite, with ArungroC's ranges and defaults.
            List<VarInfo> vis = new List<VarInfo>();
            // Each entry gives name, default, minimum, maximum and units; for example,
            // BaseTemperatureForEmergence defaults to 10 °C within 0 to 30 °C. These strings are
            // the names that Parameter and TestPreConditions look up, so all three places must
            // spell them the same.
            vis.Add(EmergenceParameter("BaseTemperatureForEmergence", 10, 0, 30, "°C"));
            vis.Add(EmergenceParameter("OptimumTemperatureForEmergence", 30, 15, 45, "°C"));
            vis.Add(EmergenceParameter("ThermalTimeToEmergenceFromRatooning", 203, 0, 500, "Celsius degree days"));
            // By default a ratoon crop needs 203 degree days to emerge, and a planted crop needs
            // 428.
            vis.Add(EmergenceParameter("ThermalTimeToEmergenceFromPlanting", 428, 50, 900, "Celsius degree days"));
            modellingOptions.Parameters = vis;

            // Describes the single output, the States property named below, with its type and
            // descriptor taken from the static StatesVarInfo entry.
            EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription tmpdep = new EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription();
            tmpdep.DomainClassType = typeof(States);
            tmpdep.PropertyName = "ThermalTimeFromPlantingOrRatooning";
            tmpdep.PropertyType = StatesVarInfo.ThermalTimeFromPlantingOrRatooning.ValueType.TypeForCurrentValue;
            tmpdep.PropertyVarInfo = StatesVarInfo.ThermalTimeFromPlantingOrRatooning;
            modellingOptions.Inputs = new List<EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription>();
            modellingOptions.Outputs = new List<EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription> { tmpdep };

            // The list is built from the fields' runtime types rather than from literals, so it
            // follows the fields if a sub-model type is changed.
            modellingOptions.AssociatedStrategies = new List<string>
            {
                AbioticStressesP.GetType().FullName,
                TillerDevelopmentP.GetType().FullName,
                LeafAreaIndexP.GetType().FullName,
                PhotosynthesisP.GetType().FullName,
                BiomassPartitioningP.GetType().FullName,
                StalkSucroseContentP.GetType().FullName,
                SizeGrowthP.GetType().FullName
            };
            // From here on the manager holds the current values of the four emergence parameters.
            modellingOptionsManager = new EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager(modellingOptions);

            // The publisher data starts empty, and this class adds nothing to it.
            PublisherDataP = new EC.DORDALIA.MARS.MetadataTypes.PublisherData();
        }

        /// <summary>
        /// Builds a descriptor for one double parameter of size 1. TestPreConditions builds its
        /// RangeBasedCondition from these descriptors, minimum and maximum included.
        /// </summary>
        static VarInfo EmergenceParameter(string name, double defaultValue, double min, double max, string units)
        {
            VarInfo tmpvarinfo = new VarInfo();
            tmpvarinfo.DefaultValue = defaultValue;
            tmpvarinfo.Description = " -";
            tmpvarinfo.MaxValue = max;
            tmpvarinfo.MinValue = min;
            tmpvarinfo.Name = name;
            tmpvarinfo.Size = 1;
            tmpvarinfo.Units = units;
            tmpvarinfo.URL = "";
            tmpvarinfo.VarType = VarInfo.Type.Parameter;
            tmpvarinfo.ValueType = VarInfoValueTypes.GetInstanceForName("double");
            return tmpvarinfo;
        }
        #endregion constructor

        #region Metadata
        public string Description
        {
            get { return "Sugarcane growth and development from planting or ratooning to harvest"; }
        }
        public string URL
        {
            get { return ""; }
        }
        public string Domain
        {
            get { return "Cane"; }
        }
        public string ModelType
        {
            get { return ""; }
        }
        public bool IsContext { get { return false; } }
        /// <summary>
        /// A new empty list is returned on each read.
        /// </summary>
        public IList<int> TimeStep
        {
            get { return new List<int>(); }
        }

        EC.DORDALIA.MARS.MetadataTypes.PublisherData PublisherDataP;
        public EC.DORDALIA.MARS.MetadataTypes.PublisherData PublisherData
        {
            get { return PublisherDataP; }
        }

        EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager modellingOptionsManager;
        public EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptionsManager; }
        }

        /// <summary>
        /// There is one entry per parameter of Update, in the same order; States appears a second
        /// time because states1 is also a States.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            return new List<Type> { typeof(Rates), typeof(States), typeof(Auxiliary), typeof(States), typeof(Exogenous), typeof(RatesExternal), typeof(StatesExternal), typeof(ActEvents) };
        }
        #endregion

        #region Parameter properties
        /// <summary>
        /// Looks the name up in the manager on every call and casts CurrentValue to double, so a
        /// value changed through the manager shows at once. A name the manager does not return
        /// throws.
        /// </summary>
        double Parameter(string name)
        {
            VarInfo var = modellingOptionsManager.GetParameterByName(name);
            if (var != null) return (double)var.CurrentValue; else throw new Exception("variable not found");
        }
        public double BaseTemperatureForEmergence
        {
            get { return Parameter("BaseTemperatureForEmergence"); }
        }
        public double OptimumTemperatureForEmergence
        {
            get { return Parameter("OptimumTemperatureForEmergence"); }
        }
        public double ThermalTimeToEmergenceFromRatooning
        {
            get { return Parameter("ThermalTimeToEmergenceFromRatooning"); }
        }
        public double ThermalTimeToEmergenceFromPlanting
        {
            get { return Parameter("ThermalTimeToEmergenceFromPlanting"); }
        }
        /// <summary>
        /// Passes through to the photosynthesis sub-model, as in ArungroC.
        /// </summary>
        public double MaximumRadiationConversionEfficiency
        {
            // The value is not stored here; both get and set go to the PhotosynthesisC instance
            // held in PhotosynthesisP.
            get { return PhotosynthesisP.MaximumRadiationConversionEfficiency; }
            set { PhotosynthesisP.MaximumRadiationConversionEfficiency = value; }
        }
        #endregion

        #region IStrategyCane members
        /// <summary>
        /// The own defaults first, then each sub-model in the order of the fields.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            // Resets the four emergence parameters to 10, 30, 203 and 428 before each sub-model
            // restores its own defaults.
            modellingOptionsManager.SetParametersDefaultValue();
            AbioticStressesP.SetParametersDefaultValue();
            TillerDevelopmentP.SetParametersDefaultValue();
            LeafAreaIndexP.SetParametersDefaultValue();
            PhotosynthesisP.SetParametersDefaultValue();
            BiomassPartitioningP.SetParametersDefaultValue();
            StalkSucroseContentP.SetParametersDefaultValue();
            SizeGrowthP.SetParametersDefaultValue();
        }

        /// <summary>
        /// Returns a single string: the seven sub-models' messages in field order, followed by the
        /// composite's own check of the thermal time total.
        /// </summary>
        public string TestPostConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                // The descriptor is a static shared object, so its CurrentValue is overwritten
                // with the new total from states1 before the range condition is built on it.
                StatesVarInfo.ThermalTimeFromPlantingOrRatooning.CurrentValue = states1.ThermalTimeFromPlantingOrRatooning;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                RangeBasedCondition ThermalTimeRange = new RangeBasedCondition(StatesVarInfo.ThermalTimeFromPlantingOrRatooning);
                // The range is added only when RangeBasedCondition accepts the descriptor's value
                // type; otherwise the thermal time total goes unchecked.
                if (ThermalTimeRange.ApplicableVarInfoValueTypes.Contains(StatesVarInfo.ThermalTimeFromPlantingOrRatooning.ValueType))
                    conditions.AddCondition(ThermalTimeRange);

                // Each sub-model gets the caller's ID with CanegroC-> appended, so its messages
                // show the path through the composite.
                string condString = "";
                condString += AbioticStressesP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += TillerDevelopmentP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += LeafAreaIndexP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += PhotosynthesisP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += BiomassPartitioningP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += StalkSucroseContentP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += SizeGrowthP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                return condString + preconditions.VerifyPostconditions(conditions, callID);
            }
            catch (Exception e)
            {
                // Any failure, whether in a sub-model or here, is rethrown with the method named
                // and the original kept as the inner exception.
                throw new Exception("Error in method " + GetType().Name + " during testpostconditions", e);
            }
        }

        public string TestPreConditions(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, string callID)
        {
            try
            {
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions preconditions = new Preconditions();
                // The four parameters are checked through the manager's own VarInfos, whose
                // CurrentValue already holds the parameter value, so nothing is loaded first. The
                // names must match those set in the constructor.
                foreach (string name in new[] { "BaseTemperatureForEmergence", "OptimumTemperatureForEmergence", "ThermalTimeToEmergenceFromRatooning", "ThermalTimeToEmergenceFromPlanting" })
                    conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName(name)));

                string condString = "";
                condString += AbioticStressesP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += TillerDevelopmentP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += LeafAreaIndexP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += PhotosynthesisP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += BiomassPartitioningP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += StalkSucroseContentP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                condString += SizeGrowthP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "CanegroC->");
                return condString + preconditions.VerifyPreconditions(conditions, callID);
            }
            catch (Exception e)
            {
                throw new Exception("Error in method " + GetType().Name + " during testpreconditions", e);
            }
        }

        /// <summary>
        /// Wraps Estimate, so an exception leaves with the class name and the original exception's
        /// type and message, and the original becomes the inner exception.
        /// </summary>
        public void Update(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                string stringa = "Error in method " + GetType().Name + " during update with exception" + e.GetType().FullName + " and message " + e.Message;
                throw new Exception(stringa, e);
            }
        }

        public void Estimate(Rates rates, States states, Auxiliary auxiliary, States states1, Exogenous exogenous, RatesExternal ratesexternal, StatesExternal statesexternal, ActEvents actevents)
        {
            // Thermal time accumulates from the first step, which is the planting or ratooning day.
            ThermalTime tt = new ThermalTime();
            // New total = yesterday's total from states + today's thermal time from the maximum
            // and minimum air temperatures, computed with the emergence base and optimum
            // temperatures. The total is written on every step, before and after emergence.
            states1.ThermalTimeFromPlantingOrRatooning = states.ThermalTimeFromPlantingOrRatooning + tt.ThermalTimeLinearCalculator(
                exogenous.AirTemperatureMaximum,
                exogenous.AirTemperatureMinimum,
                BaseTemperatureForEmergence,
                OptimumTemperatureForEmergence);
            // RatoonCrop selects the threshold. With the defaults, a planted crop whose total
            // reaches 400 runs no sub-model, while one at 430 passes the 428 threshold and runs
            // them all.
            double emergenceTime = auxiliary.RatoonCrop ? ThermalTimeToEmergenceFromRatooning : ThermalTimeToEmergenceFromPlanting;

            // Before emergence no sub-model runs, so their outputs in states1 are not written on
            // that step.
            if (states1.ThermalTimeFromPlantingOrRatooning >= emergenceTime)
            {
                // Copied before any sub-model runs, so all of them see this step's ceiling taken
                // from TillerDevelopmentP.MaxTillerPop.
                auxiliary.MaximumTillerPopulation = TillerDevelopmentP.MaxTillerPop;
                // The sub-models share the same objects and run one after another, so whatever one
                // writes into states1 or auxiliary is present for the ones after it. Reordering
                // these calls changes what each one reads.
                AbioticStressesP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                TillerDevelopmentP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                LeafAreaIndexP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                PhotosynthesisP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                BiomassPartitioningP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                StalkSucroseContentP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                SizeGrowthP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
        }
        #endregion
    }
}
