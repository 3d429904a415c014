/*
 * Bundles a group of sugarcane sub-models into one composite strategy. On each step it adds up
 * thermal time since planting or ratooning, and that total decides which sub-models run. The
 * constructor records metadata in a ModellingOptionsManager: the sub-models' parameters wrapped
 * beside four parameters of its own, one input, one output and the sub-model type names. The four
 * own parameter properties read and write through that manager by name, and every other parameter
 * property forwards to the sub-model in the matching field. Estimate writes the new thermal time
 * into states1, then runs either the emergence-gated sub-model chain or, before emergence, winter
 * respiration, all on the same shared rate, state and auxiliary objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;
using JALDALIN.Cassandra.CaneML.Interfaces;
using CRA.AgroManagement;

using JALDALIN.Cassandra.CaneML.Canegro.Utilities;

namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    /// <summary>
    /// Implements IStrategyCane by delegation. It owns one instance of each sub-model, exposes many
    /// of their parameters as its own, and drives their Update and condition-test methods. A caller
    /// can therefore configure, test and run the whole group through this one object.
    /// </summary>
    public class ArungroC : JALDALIN.Cassandra.CaneML.Interfaces.IStrategyCane
    {

        #region Parameters

        /// <summary>
        /// Each sub-model is created with the composite and lives as long as it does. The
        /// constructor wraps their parameter VarInfos, the forwarding properties read and write
        /// their values, and Estimate drives their Update methods. The field order here is the
        /// order used in the associated-strategies list, in SetParametersDefaultValue and in both
        /// condition tests.
        /// </summary>
        MaximumTillerDevelopment MaximumTillerDevelopmentP = new MaximumTillerDevelopment();
        /// <summary>
        /// AbioticStressesC and SizeGrowthC are written with their full Canegro namespace, while
        /// the other sub-model types are named without one. Their static VarInfos and properties
        /// are therefore those of the Canegro classes.
        /// </summary>
        JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.AbioticStressesC AbioticStressesP = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.AbioticStressesC();
        TillerDevelopmentC TillerDevelopmentP = new TillerDevelopmentC();
        LeafAreaIndexC LeafAreaIndexP = new LeafAreaIndexC();
        PhotosynthesisC PhotosynthesisP = new PhotosynthesisC();
        BiomassPartitioningC BiomassPartitioningP = new BiomassPartitioningC();
        JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC SizeGrowthP = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC();
        /// <summary>
        /// WinterRespirationP runs only in the pre-emergence branch of Estimate. It has no
        /// parameter entries and no forwarding properties in this class, but its defaults are still
        /// reset by SetParametersDefaultValue and its conditions are still tested.
        /// </summary>
        WinterRespirationC WinterRespirationP = new WinterRespirationC();
        #endregion

        #region constructor
        /// <summary>
        /// Builds the metadata in a fixed order: parameters, inputs, outputs, associated
        /// strategies, and then the manager from those options. The static VarInfos are initialised
        /// and the publisher data is created only after the manager exists.
        /// </summary>
        public ArungroC()
        {
            // The options object is filled step by step below and handed to the
            // ModellingOptionsManager constructor once complete. modellingOptionsManager stays
            // null until then, so the name-based parameter properties must not be used earlier in
            // construction.
            EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptions modellingOptions = new EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptions();

            // vis collects the parameter descriptions. The single variable tmpvarinfo is
            // reassigned to a new object before each Add, so every list entry is a distinct object
            // even though the variable is reused.
            List<VarInfo> vis = new List<VarInfo>();
            VarInfo tmpvarinfo;
            // Each CompositeStrategyVarInfo pairs a sub-model instance with one of that
            // sub-model's static VarInfos, so every entry in the composite's list names the
            // sub-model that owns the value. Tiller development comes first with seven entries,
            // followed by leaf area index, photosynthesis, biomass partitioning and size growth.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.TTEmergenceToPeakTillerPopVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.MaxTillerPopVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.FractionOfDyingTillerVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.TillerPopulationAfter1600TTVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.BaseTemperatureForTillerDevelopmentVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.CutOffTemperatureForTillerDevelopmentVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(TillerDevelopmentP, TillerDevelopmentC.RowSpacingVarInfo);
            vis.Add(tmpvarinfo);
            // Leaf area index parameters run from here to the senescence entry, twenty in a row.
            // One more leaf area index parameter, MaximumNumberOfLeavesPerTiller, is appended
            // later after the size-growth group, so list position is not grouped strictly by
            // sub-model.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.UnstressedPlantExtensionRateVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.BaseTemperatureForPlantExtensionVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.BaseTemperatureForLeafEmissionVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.CutOffTemperatureForLeafEmissionVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaximumNumberOfExpandingLeavesVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.LeafIDAboveWhichLeafAreaIsLimitedVarInfo);
            vis.Add(tmpvarinfo);
            // The three maximum-area, three maximum-length and three maximum-width entries are
            // registered as separate scalar parameters, each with its own VarInfo on
            // LeafAreaIndexC.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafArea1VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafArea2VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafArea3VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafLengthPerLeafNumber1VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafLengthPerLeafNumber2VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafLengthPerLeafNumber3VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafWidthPerLeafNumber1VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafWidthPerLeafNumber2VarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaxLeafWidthPerLeafNumber3VarInfo);
            vis.Add(tmpvarinfo);
            // The two phyllocron intervals and the switch leaf number are registered together.
            // Each is still a separate entry with its own bounds, so nothing here ties the three
            // values to each other.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.PhyllocronIntervalBelowSwitchNumberVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.PhyllocronIntervalAboveSwitchNumberVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.LeafNumberAtPhyllocronSwitchVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo);
            vis.Add(tmpvarinfo);
            // Ten photosynthesis entries follow, ending at the growth-respiration fraction. The
            // three conversion-efficiency temperatures of the same sub-model are appended further
            // down.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.MaximumCanopyLightExtinctionCoefficientVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.MinimumCanopyExtinctionCoefficientVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.InterceptionReductionAtFullLodgingVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.MaximumRadiationConversionEfficiencyVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.BaseTemperatureForPhotosynthesisVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.PhotosynthesisReductionAtFullLodgingVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.Q10ForMaintenanceRespirationVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.ReferenceMaintenanceRespirationVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo);
            vis.Add(tmpvarinfo);
            // Biomass partitioning contributes eight consecutive entries, from the maximum aerial
            // partition fraction to the partition fraction at high temperature.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.MaximumPartitionFractionToAerialDryMassVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.PartitioningCoefficientVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.MinimumPartitionFractionToAerialDryMassVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.RootLengthPerMassOfRootVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.BaseTemperatureForStalkElongationVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.CutOffTemperatureForStalkElongationVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.ThermalTimeForStalkElongationVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(BiomassPartitioningP, BiomassPartitioningC.PartitionFractionAtHighTemperatureVarInfo);
            vis.Add(tmpvarinfo);
            // The size growth entries come from the Canegro SizeGrowthC statics, the same type as
            // the SizeGrowthP field, so the VarInfo and the instance it is paired with agree.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.RootDepthIncreasePerGrowingDegreeDayVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.BaseTemperatureForRootExtensionVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.CutOffTemperatureForRootExtensionVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.MaxRootLengthDensityVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.MinRootLengthDensityVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.FractionOfPlantElongationAttributableToStalkElongationVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(SizeGrowthP, JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.LeafAngleVarInfo);
            vis.Add(tmpvarinfo);
            // Entries appended after the main groups: one leaf area index parameter, three
            // photosynthesis temperatures and the four MaximumTillerDevelopment parameters.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(LeafAreaIndexP, LeafAreaIndexC.MaximumNumberOfLeavesPerTillerVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.OptimumTemperatureForConversionEfficiencyVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.BaseTemperatureForConversionEfficiencyVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(PhotosynthesisP, PhotosynthesisC.MaximumTemperatureForConversionEfficiencyVarInfo);
            vis.Add(tmpvarinfo);
            // The four MaximumTillerDevelopment entries cover the maximum, optimum and base root
            // biomass for tiller development and the maximum tiller population. They are the last
            // sub-model parameters before the composite's own.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(MaximumTillerDevelopmentP, MaximumTillerDevelopment.MaximumRootBiomassForTillerDevelopmentVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(MaximumTillerDevelopmentP, MaximumTillerDevelopment.OptimumRootBiomassForTillerDevelopmentVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(MaximumTillerDevelopmentP, MaximumTillerDevelopment.BaseRootBiomassForTillerDevelopmentVarInfo);
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Strategy.CompositeStrategyVarInfo(MaximumTillerDevelopmentP, MaximumTillerDevelopment.MaximumTillerPopulationVarInfo);
            vis.Add(tmpvarinfo);
            // The composite's four own parameters are plain VarInfo objects built here, not
            // wrappers, since they belong to no sub-model. BaseTemperatureForEmergence and the
            // other name-based properties find them by the Name set below. A Name change here must
            // therefore be matched in those property strings and in TestPreConditions.
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
            // Base emergence temperature: default 10 °C, allowed range 0 to 30. Id 0, Size 1, an
            // empty URL and the Parameter VarType are set the same way on all four own parameters.
            tmpvarinfo.DefaultValue = 10;
            tmpvarinfo.Description = " -";
            tmpvarinfo.Id = 0;
            tmpvarinfo.MaxValue = 30;
            tmpvarinfo.MinValue = 0;
            tmpvarinfo.Name = "BaseTemperatureForEmergence";
            tmpvarinfo.Size = 1;
            tmpvarinfo.Units = "°C";
            tmpvarinfo.URL = "";
            tmpvarinfo.VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter;
            // ValueType is looked up by the type name "double", which matches the (double) casts
            // in the own parameter getters further down.
            tmpvarinfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
            // Optimum emergence temperature: default 30 °C within 15 to 45. Estimate passes it,
            // together with the base temperature, to the thermal time calculation on every call.
            tmpvarinfo.DefaultValue = 30;
            tmpvarinfo.Description = " -";
            tmpvarinfo.Id = 0;
            tmpvarinfo.MaxValue = 45;
            tmpvarinfo.MinValue = 15;
            tmpvarinfo.Name = "OptimumTemperatureForEmergence";
            tmpvarinfo.Size = 1;
            tmpvarinfo.Units = "°C";
            tmpvarinfo.URL = "";
            tmpvarinfo.VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter;
            tmpvarinfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");

            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
            // Thermal time to emergence for a ratoon crop: default 203 degree days, range 0 to
            // 500. Estimate also uses it, for every crop type, as the limit below which winter
            // respiration can run.
            tmpvarinfo.DefaultValue = 203;
            tmpvarinfo.Description = " - ";
            tmpvarinfo.Id = 0;
            tmpvarinfo.MaxValue = 500;
            tmpvarinfo.MinValue = 0;
            tmpvarinfo.Name = "ThermalTimeToEmergenceFromRatooning";
            tmpvarinfo.Size = 1;
            tmpvarinfo.Units = "Celsius degree days";
            tmpvarinfo.URL = "";
            tmpvarinfo.VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter;
            tmpvarinfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
            vis.Add(tmpvarinfo);
            tmpvarinfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
            // Thermal time to emergence for a planted crop: default 428 degree days, range 50 to
            // 900. Estimate compares the accumulated total against it when auxiliary.RatoonCrop is
            // false.
            tmpvarinfo.DefaultValue = 428;
            tmpvarinfo.Description = " - ";
            tmpvarinfo.Id = 0;
            tmpvarinfo.MaxValue = 900;
            tmpvarinfo.MinValue = 50;
            tmpvarinfo.Name = "ThermalTimeToEmergenceFromPlanting";
            tmpvarinfo.Size = 1;
            tmpvarinfo.Units = "Celsius degree days";
            tmpvarinfo.URL = "";
            tmpvarinfo.VarType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfo.Type.Parameter;
            tmpvarinfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
            vis.Add(tmpvarinfo);
            // The parameter list is complete at this point. The sections after it describe the
            // composite's own input, its own output and its sub-model types.
            modellingOptions.Parameters = vis;

            EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription tmpprop;
            // One declared input: SimulationYearID from Auxiliary. Estimate uses it to choose
            // whether winter respiration runs before emergence, and TestPreConditions range-checks
            // it.
            List<EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription> inputsprop = new List<EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription>();
            tmpprop = new EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription();
            tmpprop.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary);
            tmpprop.PropertyName = "SimulationYearID";
            // PropertyType is taken from the VarInfo's own value type, so the description and its
            // VarInfo always agree on type.
            tmpprop.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.SimulationYearID.ValueType.TypeForCurrentValue;
            tmpprop.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.SimulationYearID;
            inputsprop.Add(tmpprop);
            modellingOptions.Inputs = inputsprop;

            EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription tmpdep;
            // One declared output: the accumulated ThermalTimeFromPlantingOrRatooning in States.
            // Estimate writes it to states1, and TestPostConditions range-checks it.
            List<EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription> outputsdep = new List<EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription>();
            tmpdep = new EC.DORDALIA.MARS.ModelLayer.Strategy.PropertyDescription();
            tmpdep.DomainClassType = typeof(JALDALIN.Cassandra.CaneML.Interfaces.States);
            tmpdep.PropertyName = "ThermalTimeFromPlantingOrRatooning";
            tmpdep.PropertyType = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.ThermalTimeFromPlantingOrRatooning.ValueType.TypeForCurrentValue;
            tmpdep.PropertyVarInfo = JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.ThermalTimeFromPlantingOrRatooning;
            outputsdep.Add(tmpdep);
            modellingOptions.Outputs = outputsdep;

            // The full type names of all eight sub-model fields are recorded in field order. They
            // come from GetType on the instances, so they name the runtime types.
            List<string> strategiesList = new List<string>();

            strategiesList.Add(MaximumTillerDevelopmentP.GetType().FullName);
            strategiesList.Add(AbioticStressesP.GetType().FullName);
            strategiesList.Add(TillerDevelopmentP.GetType().FullName);
            strategiesList.Add(LeafAreaIndexP.GetType().FullName);
            strategiesList.Add(PhotosynthesisP.GetType().FullName);
            strategiesList.Add(BiomassPartitioningP.GetType().FullName);
            strategiesList.Add(SizeGrowthP.GetType().FullName);
            strategiesList.Add(WinterRespirationP.GetType().FullName);
            modellingOptions.AssociatedStrategies = strategiesList;

            // The manager is built from the completed options. From here on the four own
            // parameters can be reached by name through GetParameterByName, which every
            // own-parameter property and TestPreConditions depend on.
            modellingOptionsManager = new EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager(modellingOptions);
           
            //end of declaring all parameters
            InitializeParameterVarInfos();

            // Creates the publisher metadata that the PublisherData property returns. Until this
            // call the backing field is null.
            PublisherDataInstantiation();
        }
        #endregion constructor
        /// <summary>
        /// Static backing fields for the four own parameters' metadata, shared by every instance.
        /// InitializeParameterVarInfos fills them with the same name, bounds, default and units as
        /// the list entries above, but they are separate objects from the entries held by the
        /// manager.
        /// </summary>
        static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo _BaseTemperatureForEmergenceVarInfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
        static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo _OptimumTemperatureForEmergenceVarInfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
        static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo _ThermalTimeToEmergenceFromRatooningVarInfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
        static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo _ThermalTimeToEmergenceFromPlantingVarInfo = new EC.DORDALIA.MARS.ModelLayer.Core.VarInfo();
        /// <summary>
        /// Returns the static metadata object itself, not a copy. A caller that changes it changes
        /// it for every instance.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForEmergenceVarInfo
        {
            get { return _BaseTemperatureForEmergenceVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo OptimumTemperatureForEmergenceVarInfo
        {
            get { return _OptimumTemperatureForEmergenceVarInfo; }
        }
        /// <summary>
        /// The ratoon and planting emergence VarInfos are exposed the same way, as the shared
        /// static objects filled in InitializeParameterVarInfos.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo ThermalTimeToEmergenceFromRatooningVarInfo
        {
            get { return _ThermalTimeToEmergenceFromRatooningVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo ThermalTimeToEmergenceFromPlantingVarInfo
        {
            get { return _ThermalTimeToEmergenceFromPlantingVarInfo; }
        }
        /// <summary>
        /// From here on, the static VarInfo properties forward to the sub-model classes' own static
        /// VarInfos and return the same objects. Metadata read through ArungroC and through the
        /// sub-model class is therefore identical, and these are also the objects the constructor
        /// wrapped.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo TTEmergenceToPeakTillerPopVarInfo
        {
            get { return TillerDevelopmentC.TTEmergenceToPeakTillerPopVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxTillerPopVarInfo
        {
            get { return TillerDevelopmentC.MaxTillerPopVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo FractionOfDyingTillerVarInfo
        {
            get { return TillerDevelopmentC.FractionOfDyingTillerVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo TillerPopulationAfter1600TTVarInfo
        {
            get { return TillerDevelopmentC.TillerPopulationAfter1600TTVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForTillerDevelopmentVarInfo
        {
            get { return TillerDevelopmentC.BaseTemperatureForTillerDevelopmentVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo CutOffTemperatureForTillerDevelopmentVarInfo
        {
            get { return TillerDevelopmentC.CutOffTemperatureForTillerDevelopmentVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo RowSpacingVarInfo
        {
            get { return TillerDevelopmentC.RowSpacingVarInfo; }
        }
        /// <summary>
        /// Leaf area index metadata, one property per LeafAreaIndexC VarInfo registered in the
        /// constructor, in the same order as the registration.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo UnstressedPlantExtensionRateVarInfo
        {
            get { return LeafAreaIndexC.UnstressedPlantExtensionRateVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForPlantExtensionVarInfo
        {
            get { return LeafAreaIndexC.BaseTemperatureForPlantExtensionVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForLeafEmissionVarInfo
        {
            get { return LeafAreaIndexC.BaseTemperatureForLeafEmissionVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo CutOffTemperatureForLeafEmissionVarInfo
        {
            get { return LeafAreaIndexC.CutOffTemperatureForLeafEmissionVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumNumberOfExpandingLeavesVarInfo
        {
            get { return LeafAreaIndexC.MaximumNumberOfExpandingLeavesVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo LeafIDAboveWhichLeafAreaIsLimitedVarInfo
        {
            get { return LeafAreaIndexC.LeafIDAboveWhichLeafAreaIsLimitedVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafArea1VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafArea1VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafArea2VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafArea2VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafArea3VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafArea3VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafLengthPerLeafNumber1VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafLengthPerLeafNumber1VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafLengthPerLeafNumber2VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafLengthPerLeafNumber2VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafLengthPerLeafNumber3VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafLengthPerLeafNumber3VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafWidthPerLeafNumber1VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafWidthPerLeafNumber1VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafWidthPerLeafNumber2VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafWidthPerLeafNumber2VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxLeafWidthPerLeafNumber3VarInfo
        {
            get { return LeafAreaIndexC.MaxLeafWidthPerLeafNumber3VarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo PhyllocronIntervalBelowSwitchNumberVarInfo
        {
            get { return LeafAreaIndexC.PhyllocronIntervalBelowSwitchNumberVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo PhyllocronIntervalAboveSwitchNumberVarInfo
        {
            get { return LeafAreaIndexC.PhyllocronIntervalAboveSwitchNumberVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo LeafNumberAtPhyllocronSwitchVarInfo
        {
            get { return LeafAreaIndexC.LeafNumberAtPhyllocronSwitchVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo
        {
            get { return LeafAreaIndexC.MaximumNumberOfGreenLeavesUnderWellWaterConditionsVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo
        {
            get { return LeafAreaIndexC.NumberOfLeavesPerShootSenescedPer100StressDaysVarInfo; }
        }
        /// <summary>
        /// Photosynthesis metadata forwarded from PhotosynthesisC. The three conversion-efficiency
        /// temperature VarInfos are registered in the constructor but have no static forwarding
        /// property here.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumCanopyLightExtinctionCoefficientVarInfo
        {
            get { return PhotosynthesisC.MaximumCanopyLightExtinctionCoefficientVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MinimumCanopyExtinctionCoefficientVarInfo
        {
            get { return PhotosynthesisC.MinimumCanopyExtinctionCoefficientVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo
        {
            get { return PhotosynthesisC.LeafNumberAtWhichMaximumLightExtinctionOccursVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo InterceptionReductionAtFullLodgingVarInfo
        {
            get { return PhotosynthesisC.InterceptionReductionAtFullLodgingVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumRadiationConversionEfficiencyVarInfo
        {
            get { return PhotosynthesisC.MaximumRadiationConversionEfficiencyVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForPhotosynthesisVarInfo
        {
            get { return PhotosynthesisC.BaseTemperatureForPhotosynthesisVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo PhotosynthesisReductionAtFullLodgingVarInfo
        {
            get { return PhotosynthesisC.PhotosynthesisReductionAtFullLodgingVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo Q10ForMaintenanceRespirationVarInfo
        {
            get { return PhotosynthesisC.Q10ForMaintenanceRespirationVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo ReferenceMaintenanceRespirationVarInfo
        {
            get { return PhotosynthesisC.ReferenceMaintenanceRespirationVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo
        {
            get { return PhotosynthesisC.FractionOfGrossPhotosynthesisLostForGrowthRespirationVarInfo; }
        }
        /// <summary>
        /// Biomass partitioning metadata, forwarded one to one from BiomassPartitioningC in
        /// registration order.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumPartitionFractionToAerialDryMassVarInfo
        {
            get { return BiomassPartitioningC.MaximumPartitionFractionToAerialDryMassVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo PartitioningCoefficientVarInfo
        {
            get { return BiomassPartitioningC.PartitioningCoefficientVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MinimumPartitionFractionToAerialDryMassVarInfo
        {
            get { return BiomassPartitioningC.MinimumPartitionFractionToAerialDryMassVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo RootLengthPerMassOfRootVarInfo
        {
            get { return BiomassPartitioningC.RootLengthPerMassOfRootVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForStalkElongationVarInfo
        {
            get { return BiomassPartitioningC.BaseTemperatureForStalkElongationVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo CutOffTemperatureForStalkElongationVarInfo
        {
            get { return BiomassPartitioningC.CutOffTemperatureForStalkElongationVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo ThermalTimeForStalkElongationVarInfo
        {
            get { return BiomassPartitioningC.ThermalTimeForStalkElongationVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo PartitionFractionAtHighTemperatureVarInfo
        {
            get { return BiomassPartitioningC.PartitionFractionAtHighTemperatureVarInfo; }
        }
        /// <summary>
        /// Size growth metadata comes from the Canegro SizeGrowthC statics, matching the type of
        /// the SizeGrowthP field.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo RootDepthIncreasePerGrowingDegreeDayVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.RootDepthIncreasePerGrowingDegreeDayVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseTemperatureForRootExtensionVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.BaseTemperatureForRootExtensionVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo CutOffTemperatureForRootExtensionVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.CutOffTemperatureForRootExtensionVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaxRootLengthDensityVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.MaxRootLengthDensityVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MinRootLengthDensityVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.MinRootLengthDensityVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo FractionOfPlantElongationAttributableToStalkElongationVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.FractionOfPlantElongationAttributableToStalkElongationVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo LeafAngleVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.SizeGrowthC.LeafAngleVarInfo; }
        }
        /// <summary>
        /// The three stress-switch VarInfos come from Canegro types: the nitrogen one from
        /// RootStressC, and the water and lodging ones from AbioticStressesC. None of them is among
        /// the constructor's parameter entries.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo IsTheNitrogenBalanceSimulatedVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.RootStressC.IsTheNitrogenBalanceSimulatedVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo IsTheWaterStressSimulatedVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.AbioticStressesC.IsTheWaterStressSimulatedVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo IsTheLodgingSimulatedVarInfo
        {
            get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite.AbioticStressesC.IsTheLodgingSimulatedVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumNumberOfLeavesPerTillerVarInfo
        {
            get { return LeafAreaIndexC.MaximumNumberOfLeavesPerTillerVarInfo; }
        }
        /// <summary>
        /// The four MaximumTillerDevelopment VarInfos, the same objects appended near the end of
        /// the constructor's parameter list.
        /// </summary>
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumRootBiomassForTillerDevelopmentVarInfo
        {
            get { return MaximumTillerDevelopment.MaximumRootBiomassForTillerDevelopmentVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo OptimumRootBiomassForTillerDevelopmentVarInfo
        {
            get { return MaximumTillerDevelopment.OptimumRootBiomassForTillerDevelopmentVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo BaseRootBiomassForTillerDevelopmentVarInfo
        {
            get { return MaximumTillerDevelopment.BaseRootBiomassForTillerDevelopmentVarInfo; }
        }
        public static EC.DORDALIA.MARS.ModelLayer.Core.VarInfo MaximumTillerPopulationVarInfo
        {
            get { return MaximumTillerDevelopment.MaximumTillerPopulationVarInfo; }
        }
        /// <summary>
        /// Fixed metadata strings. URL and ModelType return empty strings and Domain returns
        /// "Cane".
        /// </summary>
        public string Description
        {
            get { return "calculates Nitrogen Dependent potential biomass"; }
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
        /// A new empty list is returned on each read. Callers get no time-step values, and changes
        /// made to the returned list are not kept.
        /// </summary>
        public IList<int> TimeStep
        {
            get { IList<int> temp = new List<int>(); return temp; }
        }
        #region PublisherData
        /// <summary>
        /// Adds three fixed key/value entries. It is called once from each constructor, so every
        /// instance gets its own PublisherData object holding the same entries.
        /// </summary>
        void PublisherDataInstantiation()
        {
            PublisherDataP = new EC.DORDALIA.MARS.MetadataTypes.PublisherData();
            PublisherDataP.Add("Reviewer1Name", "Jane Doe");
            PublisherDataP.Add("Reviewer2Name", "John Roe");
            PublisherDataP.Add("ApporverExpertName", "Alex Poe");
        }

        /// <summary>
        /// Null until PublisherDataInstantiation runs in the constructor, and never reassigned
        /// after that.
        /// </summary>
        EC.DORDALIA.MARS.MetadataTypes.PublisherData PublisherDataP;
        public EC.DORDALIA.MARS.MetadataTypes.PublisherData PublisherData
        {
            get { return PublisherDataP; }
        }
        #endregion
        #region Basic methods

        /// <summary>
        /// Holds the own-parameter metadata and values. It is assigned once in the constructor and
        /// has no setter, so all four name-based properties and TestPreConditions use this same
        /// manager for the life of the instance.
        /// </summary>
        EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager modellingOptionsManager;

        public EC.DORDALIA.MARS.ModelLayer.Strategy.ModellingOptionsManager ModellingOptionsManager
        {
            get { return modellingOptionsManager; }
        }
        /// <summary>
        /// Lists the domain types in the same order as the parameters of Update and Estimate:
        /// rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal and
        /// actevents. States appears twice because two of those parameters, states and states1,
        /// share that type.
        /// </summary>
        public IEnumerable<Type> GetStrategyDomainClassesTypes()
        {
            List<Type> types = new List<Type>();
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Rates));
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary));
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.States));
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.Exogenous));
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal));
            types.Add(typeof(JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal));
            types.Add(typeof(CRA.AgroManagement.ActEvents));
            return types;
        }

        /// <summary>
        /// Reads and writes the value held by the manager's VarInfo named
        /// BaseTemperatureForEmergence, not a field. Each access does a fresh lookup, and if none
        /// is found a plain Exception with the message "variable not found" is thrown on both get
        /// and set.
        /// </summary>
        public double BaseTemperatureForEmergence
        {
            get
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("BaseTemperatureForEmergence");
                // The cast unboxes CurrentValue, so a boxed double must be stored there. The
                // setter below stores one, since value is a double.
                if (var != null) return (double)var.CurrentValue; else throw new Exception("variable not found");
            }
            set
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("BaseTemperatureForEmergence");
                if (var != null) var.CurrentValue = value; else throw new Exception("variable not found");
            }
        }
        /// <summary>
        /// Same name-based pattern. The lookup string must match the Name given to the optimum
        /// temperature entry in the constructor, or every access throws.
        /// </summary>
        public double OptimumTemperatureForEmergence
        {
            get
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("OptimumTemperatureForEmergence");
                if (var != null) return (double)var.CurrentValue; else throw new Exception("variable not found");
            }
            set
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("OptimumTemperatureForEmergence");
                if (var != null) var.CurrentValue = value; else throw new Exception("variable not found");
            }
        }

        /// <summary>
        /// Name-based access to the ratoon emergence threshold. Estimate reads this property up to
        /// three times per call, and each read repeats the lookup.
        /// </summary>
        public double ThermalTimeToEmergenceFromRatooning
        {
            get
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("ThermalTimeToEmergenceFromRatooning");
                if (var != null) return (double)var.CurrentValue; else throw new Exception("variable not found");
            }
            set
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("ThermalTimeToEmergenceFromRatooning");
                if (var != null) var.CurrentValue = value; else throw new Exception("variable not found");
            }
        }
        /// <summary>
        /// Name-based access to the planting emergence threshold. Estimate reads it only when the
        /// crop is not a ratoon.
        /// </summary>
        public double ThermalTimeToEmergenceFromPlanting
        {
            get
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("ThermalTimeToEmergenceFromPlanting");
                if (var != null) return (double)var.CurrentValue; else throw new Exception("variable not found");
            }
            set
            {
                VarInfo var = modellingOptionsManager.GetParameterByName("ThermalTimeToEmergenceFromPlanting");
                if (var != null) var.CurrentValue = value; else throw new Exception("variable not found");
            }
        }
       

        /// <summary>
        /// From here each property forwards get and set to a sub-model field, and ArungroC keeps no
        /// copy. A value set here is the value that sub-model sees in its own Update, because it is
        /// the same instance.
        /// </summary>
        public double TTEmergenceToPeakTillerPop
        {
            get
            {
                return TillerDevelopmentP.TTEmergenceToPeakTillerPop;
            }
            set
            {
                TillerDevelopmentP.TTEmergenceToPeakTillerPop = value;
            }
        }
        public double MaxTillerPop
        {
            get
            {
                return TillerDevelopmentP.MaxTillerPop;
            }
            set
            {
                TillerDevelopmentP.MaxTillerPop = value;
            }
        }
        public double FractionOfDyingTiller
        {
            get
            {
                return TillerDevelopmentP.FractionOfDyingTiller;
            }
            set
            {
                TillerDevelopmentP.FractionOfDyingTiller = value;
            }
        }
        /// <summary>
        /// TillerPopulationAfter1600TT is forwarded unchanged. The number in its name is part of
        /// the name and is not used by any code in this class.
        /// </summary>
        public double TillerPopulationAfter1600TT
        {
            get
            {
                return TillerDevelopmentP.TillerPopulationAfter1600TT;
            }
            set
            {
                TillerDevelopmentP.TillerPopulationAfter1600TT = value;
            }
        }
        public double BaseTemperatureForTillerDevelopment
        {
            get
            {
                return TillerDevelopmentP.BaseTemperatureForTillerDevelopment;
            }
            set
            {
                TillerDevelopmentP.BaseTemperatureForTillerDevelopment = value;
            }
        }
        public double CutOffTemperatureForTillerDevelopment
        {
            get
            {
                return TillerDevelopmentP.CutOffTemperatureForTillerDevelopment;
            }
            set
            {
                TillerDevelopmentP.CutOffTemperatureForTillerDevelopment = value;
            }
        }
        public double RowSpacing
        {
            get
            {
                return TillerDevelopmentP.RowSpacing;
            }
            set
            {
                TillerDevelopmentP.RowSpacing = value;
            }
        }
        /// <summary>
        /// Leaf area index settings forward to LeafAreaIndexP. Several of them are int rather than
        /// double, so they take whole numbers only.
        /// </summary>
        public double UnstressedPlantExtensionRate
        {
            get
            {
                return LeafAreaIndexP.UnstressedPlantExtensionRate;
            }
            set
            {
                LeafAreaIndexP.UnstressedPlantExtensionRate = value;
            }
        }
        public double BaseTemperatureForPlantExtension
        {
            get
            {
                return LeafAreaIndexP.BaseTemperatureForPlantExtension;
            }
            set
            {
                LeafAreaIndexP.BaseTemperatureForPlantExtension = value;
            }
        }
        public double BaseTemperatureForLeafEmission
        {
            get
            {
                return LeafAreaIndexP.BaseTemperatureForLeafEmission;
            }
            set
            {
                LeafAreaIndexP.BaseTemperatureForLeafEmission = value;
            }
        }
        public double CutOffTemperatureForLeafEmission
        {
            get
            {
                return LeafAreaIndexP.CutOffTemperatureForLeafEmission;
            }
            set
            {
                LeafAreaIndexP.CutOffTemperatureForLeafEmission = value;
            }
        }
        /// <summary>
        /// An int-typed count forwarded to LeafAreaIndexP. Fractional values cannot be set through
        /// this property.
        /// </summary>
        public int MaximumNumberOfExpandingLeaves
        {
            get
            {
                return LeafAreaIndexP.MaximumNumberOfExpandingLeaves;
            }
            set
            {
                LeafAreaIndexP.MaximumNumberOfExpandingLeaves = value;
            }
        }
        public int LeafIDAboveWhichLeafAreaIsLimited
        {
            get
            {
                return LeafAreaIndexP.LeafIDAboveWhichLeafAreaIsLimited;
            }
            set
            {
                LeafAreaIndexP.LeafIDAboveWhichLeafAreaIsLimited = value;
            }
        }
        public double MaxLeafArea1
        {
            get
            {
                return LeafAreaIndexP.MaxLeafArea1;
            }
            set
            {
                LeafAreaIndexP.MaxLeafArea1 = value;
            }
        }
        public double MaxLeafArea2
        {
            get
            {
                return LeafAreaIndexP.MaxLeafArea2;
            }
            set
            {
                LeafAreaIndexP.MaxLeafArea2 = value;
            }
        }
        public double MaxLeafArea3
        {
            get
            {
                return LeafAreaIndexP.MaxLeafArea3;
            }
            set
            {
                LeafAreaIndexP.MaxLeafArea3 = value;
            }
        }
        public double MaxLeafLengthPerLeafNumber1
        {
            get
            {
                return LeafAreaIndexP.MaxLeafLengthPerLeafNumber1;
            }
            set
            {
                LeafAreaIndexP.MaxLeafLengthPerLeafNumber1 = value;
            }
        }
        public double MaxLeafLengthPerLeafNumber2
        {
            get
            {
                return LeafAreaIndexP.MaxLeafLengthPerLeafNumber2;
            }
            set
            {
                LeafAreaIndexP.MaxLeafLengthPerLeafNumber2 = value;
            }
        }
        public double MaxLeafLengthPerLeafNumber3
        {
            get
            {
                return LeafAreaIndexP.MaxLeafLengthPerLeafNumber3;
            }
            set
            {
                LeafAreaIndexP.MaxLeafLengthPerLeafNumber3 = value;
            }
        }
        public double MaxLeafWidthPerLeafNumber1
        {
            get
            {
                return LeafAreaIndexP.MaxLeafWidthPerLeafNumber1;
            }
            set
            {
                LeafAreaIndexP.MaxLeafWidthPerLeafNumber1 = value;
            }
        }
        public double MaxLeafWidthPerLeafNumber2
        {
            get
            {
                return LeafAreaIndexP.MaxLeafWidthPerLeafNumber2;
            }
            set
            {
                LeafAreaIndexP.MaxLeafWidthPerLeafNumber2 = value;
            }
        }
        public double MaxLeafWidthPerLeafNumber3
        {
            get
            {
                return LeafAreaIndexP.MaxLeafWidthPerLeafNumber3;
            }
            set
            {
                LeafAreaIndexP.MaxLeafWidthPerLeafNumber3 = value;
            }
        }
        /// <summary>
        /// The two phyllocron intervals and the switch leaf number are set independently. Nothing
        /// here checks that they are consistent with each other.
        /// </summary>
        public double PhyllocronIntervalBelowSwitchNumber
        {
            get
            {
                return LeafAreaIndexP.PhyllocronIntervalBelowSwitchNumber;
            }
            set
            {
                LeafAreaIndexP.PhyllocronIntervalBelowSwitchNumber = value;
            }
        }
        public double PhyllocronIntervalAboveSwitchNumber
        {
            get
            {
                return LeafAreaIndexP.PhyllocronIntervalAboveSwitchNumber;
            }
            set
            {
                LeafAreaIndexP.PhyllocronIntervalAboveSwitchNumber = value;
            }
        }
        public int LeafNumberAtPhyllocronSwitch
        {
            get
            {
                return LeafAreaIndexP.LeafNumberAtPhyllocronSwitch;
            }
            set
            {
                LeafAreaIndexP.LeafNumberAtPhyllocronSwitch = value;
            }
        }
        public int MaximumNumberOfGreenLeavesUnderWellWaterConditions
        {
            get
            {
                return LeafAreaIndexP.MaximumNumberOfGreenLeavesUnderWellWaterConditions;
            }
            set
            {
                LeafAreaIndexP.MaximumNumberOfGreenLeavesUnderWellWaterConditions = value;
            }
        }
        public int NumberOfLeavesPerShootSenescedPer100StressDays
        {
            get
            {
                return LeafAreaIndexP.NumberOfLeavesPerShootSenescedPer100StressDays;
            }
            set
            {
                LeafAreaIndexP.NumberOfLeavesPerShootSenescedPer100StressDays = value;
            }
        }
        /// <summary>
        /// Photosynthesis settings forward to PhotosynthesisP.
        /// LeafNumberAtWhichMaximumLightExtinctionOccurs is the only int among them.
        /// </summary>
        public double MaximumCanopyLightExtinctionCoefficient
        {
            get
            {
                return PhotosynthesisP.MaximumCanopyLightExtinctionCoefficient;
            }
            set
            {
                PhotosynthesisP.MaximumCanopyLightExtinctionCoefficient = value;
            }
        }
        public double MinimumCanopyExtinctionCoefficient
        {
            get
            {
                return PhotosynthesisP.MinimumCanopyExtinctionCoefficient;
            }
            set
            {
                PhotosynthesisP.MinimumCanopyExtinctionCoefficient = value;
            }
        }
        public int LeafNumberAtWhichMaximumLightExtinctionOccurs
        {
            get
            {
                return PhotosynthesisP.LeafNumberAtWhichMaximumLightExtinctionOccurs;
            }
            set
            {
                PhotosynthesisP.LeafNumberAtWhichMaximumLightExtinctionOccurs = value;
            }
        }
        public double InterceptionReductionAtFullLodging
        {
            get
            {
                return PhotosynthesisP.InterceptionReductionAtFullLodging;
            }
            set
            {
                PhotosynthesisP.InterceptionReductionAtFullLodging = value;
            }
        }
        public double MaximumRadiationConversionEfficiency
        {
            get
            {
                return PhotosynthesisP.MaximumRadiationConversionEfficiency;
            }
            set
            {
                PhotosynthesisP.MaximumRadiationConversionEfficiency = value;
            }
        }
        public double BaseTemperatureForPhotosynthesis
        {
            get
            {
                return PhotosynthesisP.BaseTemperatureForPhotosynthesis;
            }
            set
            {
                PhotosynthesisP.BaseTemperatureForPhotosynthesis = value;
            }
        }
        public double PhotosynthesisReductionAtFullLodging
        {
            get
            {
                return PhotosynthesisP.PhotosynthesisReductionAtFullLodging;
            }
            set
            {
                PhotosynthesisP.PhotosynthesisReductionAtFullLodging = value;
            }
        }
        public double Q10ForMaintenanceRespiration
        {
            get
            {
                return PhotosynthesisP.Q10ForMaintenanceRespiration;
            }
            set
            {
                PhotosynthesisP.Q10ForMaintenanceRespiration = value;
            }
        }
        public double ReferenceMaintenanceRespiration
        {
            get
            {
                return PhotosynthesisP.ReferenceMaintenanceRespiration;
            }
            set
            {
                PhotosynthesisP.ReferenceMaintenanceRespiration = value;
            }
        }
        public double FractionOfGrossPhotosynthesisLostForGrowthRespiration
        {
            get
            {
                return PhotosynthesisP.FractionOfGrossPhotosynthesisLostForGrowthRespiration;
            }
            set
            {
                PhotosynthesisP.FractionOfGrossPhotosynthesisLostForGrowthRespiration = value;
            }
        }
        /// <summary>
        /// Biomass partitioning settings forward to BiomassPartitioningP, all as doubles.
        /// </summary>
        public double MaximumPartitionFractionToAerialDryMass
        {
            get
            {
                return BiomassPartitioningP.MaximumPartitionFractionToAerialDryMass;
            }
            set
            {
                BiomassPartitioningP.MaximumPartitionFractionToAerialDryMass = value;
            }
        }
        public double PartitioningCoefficient
        {
            get
            {
                return BiomassPartitioningP.PartitioningCoefficient;
            }
            set
            {
                BiomassPartitioningP.PartitioningCoefficient = value;
            }
        }
        public double MinimumPartitionFractionToAerialDryMass
        {
            get
            {
                return BiomassPartitioningP.MinimumPartitionFractionToAerialDryMass;
            }
            set
            {
                BiomassPartitioningP.MinimumPartitionFractionToAerialDryMass = value;
            }
        }
        public double RootLengthPerMassOfRoot
        {
            get
            {
                return BiomassPartitioningP.RootLengthPerMassOfRoot;
            }
            set
            {
                BiomassPartitioningP.RootLengthPerMassOfRoot = value;
            }
        }
        public double BaseTemperatureForStalkElongation
        {
            get
            {
                return BiomassPartitioningP.BaseTemperatureForStalkElongation;
            }
            set
            {
                BiomassPartitioningP.BaseTemperatureForStalkElongation = value;
            }
        }
        public double CutOffTemperatureForStalkElongation
        {
            get
            {
                return BiomassPartitioningP.CutOffTemperatureForStalkElongation;
            }
            set
            {
                BiomassPartitioningP.CutOffTemperatureForStalkElongation = value;
            }
        }
        public double ThermalTimeForStalkElongation
        {
            get
            {
                return BiomassPartitioningP.ThermalTimeForStalkElongation;
            }
            set
            {
                BiomassPartitioningP.ThermalTimeForStalkElongation = value;
            }
        }
        public double PartitionFractionAtHighTemperature
        {
            get
            {
                return BiomassPartitioningP.PartitionFractionAtHighTemperature;
            }
            set
            {
                BiomassPartitioningP.PartitionFractionAtHighTemperature = value;
            }
        }
        /// <summary>
        /// Size growth settings forward to SizeGrowthP, the Canegro SizeGrowthC instance.
        /// </summary>
        public double RootDepthIncreasePerGrowingDegreeDay
        {
            get
            {
                return SizeGrowthP.RootDepthIncreasePerGrowingDegreeDay;
            }
            set
            {
                SizeGrowthP.RootDepthIncreasePerGrowingDegreeDay = value;
            }
        }
        public double BaseTemperatureForRootExtension
        {
            get
            {
                return SizeGrowthP.BaseTemperatureForRootExtension;
            }
            set
            {
                SizeGrowthP.BaseTemperatureForRootExtension = value;
            }
        }
        public double CutOffTemperatureForRootExtension
        {
            get
            {
                return SizeGrowthP.CutOffTemperatureForRootExtension;
            }
            set
            {
                SizeGrowthP.CutOffTemperatureForRootExtension = value;
            }
        }
        public double MaxRootLengthDensity
        {
            get
            {
                return SizeGrowthP.MaxRootLengthDensity;
            }
            set
            {
                SizeGrowthP.MaxRootLengthDensity = value;
            }
        }
        public double MinRootLengthDensity
        {
            get
            {
                return SizeGrowthP.MinRootLengthDensity;
            }
            set
            {
                SizeGrowthP.MinRootLengthDensity = value;
            }
        }
        public double FractionOfPlantElongationAttributableToStalkElongation
        {
            get
            {
                return SizeGrowthP.FractionOfPlantElongationAttributableToStalkElongation;
            }
            set
            {
                SizeGrowthP.FractionOfPlantElongationAttributableToStalkElongation = value;
            }
        }
        public double LeafAngle
        {
            get
            {
                return SizeGrowthP.LeafAngle;
            }
            set
            {
                SizeGrowthP.LeafAngle = value;
            }
        }
        /// <summary>
        /// The three stress switches are booleans on AbioticStressesP. Estimate reads
        /// IsTheWaterStressSimulated through this class to decide whether neutral stress factors
        /// are written before AbioticStressesP.Update runs.
        /// </summary>
        public bool IsTheNitrogenBalanceSimulated
        {
            get
            {
                return AbioticStressesP.IsTheNitrogenBalanceSimulated;
            }
            set
            {
                AbioticStressesP.IsTheNitrogenBalanceSimulated = value;
            }
        }
        public bool IsTheWaterStressSimulated
        {
            get
            {
                return AbioticStressesP.IsTheWaterStressSimulated;
            }
            set
            {
                AbioticStressesP.IsTheWaterStressSimulated = value;
            }
        }
        public bool IsTheLodgingSimulated
        {
            get
            {
                return AbioticStressesP.IsTheLodgingSimulated;
            }
            set
            {
                AbioticStressesP.IsTheLodgingSimulated = value;
            }
        }
        /// <summary>
        /// The appended parameters from the end of the constructor's list are forwarded like the
        /// rest: one leaf area index count, then three photosynthesis temperatures.
        /// </summary>
        public int MaximumNumberOfLeavesPerTiller
        {
            get
            {
                return LeafAreaIndexP.MaximumNumberOfLeavesPerTiller;
            }
            set
            {
                LeafAreaIndexP.MaximumNumberOfLeavesPerTiller = value;
            }
        }
        public double OptimumTemperatureForConversionEfficiency
        {
            get
            {
                return PhotosynthesisP.OptimumTemperatureForConversionEfficiency;
            }
            set
            {
                PhotosynthesisP.OptimumTemperatureForConversionEfficiency = value;
            }
        }
        public double BaseTemperatureForConversionEfficiency
        {
            get
            {
                return PhotosynthesisP.BaseTemperatureForConversionEfficiency;
            }
            set
            {
                PhotosynthesisP.BaseTemperatureForConversionEfficiency = value;
            }
        }
        public double MaximumTemperatureForConversionEfficiency
        {
            get
            {
                return PhotosynthesisP.MaximumTemperatureForConversionEfficiency;
            }
            set
            {
                PhotosynthesisP.MaximumTemperatureForConversionEfficiency = value;
            }
        }
        /// <summary>
        /// Resets the four own parameters through the manager first, then calls each sub-model's
        /// SetParametersDefaultValue in field order, WinterRespirationP included.
        /// </summary>
        public void SetParametersDefaultValue()
        {
             modellingOptionsManager.SetParametersDefaultValue();
             MaximumTillerDevelopmentP.SetParametersDefaultValue();
             AbioticStressesP.SetParametersDefaultValue();
             TillerDevelopmentP.SetParametersDefaultValue();
             LeafAreaIndexP.SetParametersDefaultValue();
             PhotosynthesisP.SetParametersDefaultValue();
             BiomassPartitioningP.SetParametersDefaultValue();
             SizeGrowthP.SetParametersDefaultValue();
             WinterRespirationP.SetParametersDefaultValue();
        }

        /// <summary>
        /// Static, yet called from every constructor. It rewrites the four static VarInfos with the
        /// same name, bounds, default, units and value type each time, so repeated construction
        /// leaves them unchanged.
        /// </summary>
        private static void InitializeParameterVarInfos()
        { 
                BaseTemperatureForEmergenceVarInfo.Name = "BaseTemperatureForEmergence";
                BaseTemperatureForEmergenceVarInfo.Description = " -";
                BaseTemperatureForEmergenceVarInfo.MaxValue = 30;
                BaseTemperatureForEmergenceVarInfo.MinValue = 0;
                BaseTemperatureForEmergenceVarInfo.DefaultValue = 10;
                BaseTemperatureForEmergenceVarInfo.Units = "°C";
                BaseTemperatureForEmergenceVarInfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
                OptimumTemperatureForEmergenceVarInfo.Name = "OptimumTemperatureForEmergence";
                OptimumTemperatureForEmergenceVarInfo.Description = " -";
                OptimumTemperatureForEmergenceVarInfo.MaxValue = 45;
                OptimumTemperatureForEmergenceVarInfo.MinValue = 15;
                OptimumTemperatureForEmergenceVarInfo.DefaultValue = 30;
                OptimumTemperatureForEmergenceVarInfo.Units = "°C";
                OptimumTemperatureForEmergenceVarInfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
                ThermalTimeToEmergenceFromRatooningVarInfo.Name = "ThermalTimeToEmergenceFromRatooning";
                ThermalTimeToEmergenceFromRatooningVarInfo.Description = " - ";
                ThermalTimeToEmergenceFromRatooningVarInfo.MaxValue = 500;
                ThermalTimeToEmergenceFromRatooningVarInfo.MinValue = 0;
                ThermalTimeToEmergenceFromRatooningVarInfo.DefaultValue = 203;
                ThermalTimeToEmergenceFromRatooningVarInfo.Units = "Celsius degree days";
                ThermalTimeToEmergenceFromRatooningVarInfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
                ThermalTimeToEmergenceFromPlantingVarInfo.Name = "ThermalTimeToEmergenceFromPlanting";
                ThermalTimeToEmergenceFromPlantingVarInfo.Description = " - ";
                ThermalTimeToEmergenceFromPlantingVarInfo.MaxValue = 900;
                ThermalTimeToEmergenceFromPlantingVarInfo.MinValue = 50;
                ThermalTimeToEmergenceFromPlantingVarInfo.DefaultValue = 428;
                ThermalTimeToEmergenceFromPlantingVarInfo.Units = "Celsius degree days";
                ThermalTimeToEmergenceFromPlantingVarInfo.ValueType = EC.DORDALIA.MARS.ModelLayer.Core.VarInfoValueTypes.GetInstanceForName("double");
        }
     
    /// <summary>
    /// Checks the declared output after Estimate. The composite's own range test covers only the
    /// accumulated thermal time, while each sub-model checks its own values and its messages are
    /// written through TestsOut. The returned string holds only the composite's own verification
    /// result. Any exception is rethrown wrapped, with the class name and the test phase in its
    /// message.
    /// </summary>
    public string TestPostConditions(
            JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
            JALDALIN.Cassandra.CaneML.Interfaces.States states,
            JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
            JALDALIN.Cassandra.CaneML.Interfaces.States states1,
            JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
            JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
            JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
            string callID)
        {
            try
            {
                // The range condition reads the value from this shared static VarInfo, so the
                // value has to be copied in before the condition is built. The value copied is the
                // total Estimate wrote on this step, in states1. The copy is visible to every
                // instance, because the VarInfo is static.
                JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.ThermalTimeFromPlantingOrRatooning.CurrentValue = states1.ThermalTimeFromPlantingOrRatooning;
                // A new condition collection and tester are made on each call, so no conditions
                // carry over between steps or between instances.
                EC.DORDALIA.MARS.ModelLayer.Core.ConditionsCollection conditions = new EC.DORDALIA.MARS.ModelLayer.Core.ConditionsCollection();
                EC.DORDALIA.MARS.ModelLayer.Core.Preconditions preconditions = new EC.DORDALIA.MARS.ModelLayer.Core.Preconditions();
                RangeBasedCondition ThermalTimeFromPlantingOrRatooningRange = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.ThermalTimeFromPlantingOrRatooning);
                // The range condition is added only if it supports the output's value type.
                // Otherwise no range check is made on the thermal time total.
                if (ThermalTimeFromPlantingOrRatooningRange.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.StatesVarInfo.ThermalTimeFromPlantingOrRatooning.ValueType))
                    conditions.AddCondition(ThermalTimeFromPlantingOrRatooningRange);
               
                string condString = "";
        
            // Sub-model results are concatenated in the same order as the fields, the
            // associated-strategies list and SetParametersDefaultValue. Each sub-model is passed
            // the call ID followed by "ArungroC->" so its messages can be told apart from this
            // class's own.
            condString += MaximumTillerDevelopmentP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += AbioticStressesP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += TillerDevelopmentP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += LeafAreaIndexP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += PhotosynthesisP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += BiomassPartitioningP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += SizeGrowthP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            condString += WinterRespirationP.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
            // Sub-model messages are emitted together in one TestsOut call, and only when at least
            // one sub-model returned text. This happens before the composite's own verification.
            if (condString != "") preconditions.TestsOut(condString, true);

        
                // Unmet own conditions are emitted with a Warning label naming the runtime type,
                // so a subclass would report its own name. stringout is still returned to the
                // caller.
                string stringout = preconditions.VerifyPostconditions(conditions, callID);
                if (!string.IsNullOrEmpty(stringout)) preconditions.TestsOut(stringout, true, "Warning, unmet condition of " + GetType().Name);
                return stringout;
            }
            catch (Exception e)
            {
                // The caught exception is kept as InnerException, and the new message names only
                // the class and the test phase.
                string message = "Error in method "+GetType().Name + " during testpostconditions";
                throw new Exception(message, e);
            }
        }
    /// <summary>
    /// Checks inputs before Estimate, in this order: SimulationYearID, then each sub-model, then
    /// the four own parameters' ranges. Unmet own conditions are labelled Error here, where
    /// TestPostConditions uses Warning. As in the post-check, only the composite's own result is
    /// returned, and sub-model text is only emitted.
    /// </summary>
    public string TestPreConditions(
            JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
            JALDALIN.Cassandra.CaneML.Interfaces.States states,
            JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
            JALDALIN.Cassandra.CaneML.Interfaces.States states1,
            JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
            JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
            JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
            string callID)
        {
            try
            {
                // The value is copied into the shared static VarInfo first, because the range
                // condition reads it from there. Other instances see this copied value as well.
                JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.SimulationYearID.CurrentValue = auxiliary.SimulationYearID;
                EC.DORDALIA.MARS.ModelLayer.Core.ConditionsCollection conditions = new EC.DORDALIA.MARS.ModelLayer.Core.ConditionsCollection();
                EC.DORDALIA.MARS.ModelLayer.Core.Preconditions preconditions = new EC.DORDALIA.MARS.ModelLayer.Core.Preconditions();
                RangeBasedCondition SimulationYearIDRange = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.SimulationYearID);
                if (SimulationYearIDRange.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.SimulationYearID.ValueType))
                    conditions.AddCondition(SimulationYearIDRange);
               
                // The sub-models are called in the same order, with the same "ArungroC->" suffix
                // on callID, as in TestPostConditions.
                string condString = "";
                condString += MaximumTillerDevelopmentP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += AbioticStressesP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += TillerDevelopmentP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += LeafAreaIndexP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += PhotosynthesisP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += BiomassPartitioningP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += SizeGrowthP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                condString += WinterRespirationP.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, callID + "ArungroC->");
                if (condString != "") preconditions.TestsOut(condString, true);

                // Each condition is built from the manager's VarInfo, which carries the MinValue
                // and MaxValue set in the constructor. For ThermalTimeToEmergenceFromPlanting
                // these are 50 and 900, and for the base emergence temperature 0 and 30 °C.
                conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("BaseTemperatureForEmergence")));
                conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("OptimumTemperatureForEmergence")));
                conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("ThermalTimeToEmergenceFromRatooning")));
                conditions.AddCondition(new RangeBasedCondition(modellingOptionsManager.GetParameterByName("ThermalTimeToEmergenceFromPlanting")));
                // Verification covers SimulationYearID, if its condition was added, plus the four
                // own parameter conditions.
                string stringout = preconditions.VerifyPreconditions(conditions, callID);
                if (!string.IsNullOrEmpty(stringout)) preconditions.TestsOut(stringout, true, "Error, unmet precondition of  " + GetType().Name);
                return stringout;
            
            }
            catch (Exception e)
            {
                // Wrapped like the post-check, with the caught exception kept as InnerException.
                string message = "Error in method "+GetType().Name + " during testpreconditions";
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Updates the strategy by running Estimate; failures are rethrown with the strategy name and the original message.
        /// </summary>
        public void Update(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, ActEvents actevents)
        {
            try
            {
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception e)
            {
                // Besides the message, the text carries the caught exception's full type name, and
                // the exception itself becomes InnerException.
                string stringa = "Error in method " + GetType().Name + " during update with exception" + e.GetType().FullName + " and message " + e.Message;
                throw new Exception(stringa, e);
            }
        }

        /// <summary>
        /// This method estimate results from input data and parameters of ArungroC.
        /// </summary>
        public void Estimate(
            JALDALIN.Cassandra.CaneML.Interfaces.Rates rates,
            JALDALIN.Cassandra.CaneML.Interfaces.States states,
            JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary,
            JALDALIN.Cassandra.CaneML.Interfaces.States states1,
            JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous,
            JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal,
            JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal,
            ActEvents actevents)
        {
            // est the thermal time from planting
            ThermalTime tt = new ThermalTime();
            // Thermal time for this step, from the day's maximum and minimum air temperature and
            // the emergence base and optimum temperatures (10 and 30 °C by default). Both
            // temperatures are read through the manager on every call.
            double partialThermalTime = tt.ThermalTimeLinearCalculator(
                exogenous.AirTemperatureMaximum,
                exogenous.AirTemperatureMinimum,
                this.BaseTemperatureForEmergence,
                this.OptimumTemperatureForEmergence);

            // Adds to states1 from the previous total in states, leaving the thermal time in
            // states as it was. For example, a previous total of 420 plus a partial of 12 gives
            // 432. Every branch below compares against this new total.
            states1.ThermalTimeFromPlantingOrRatooning = states.ThermalTimeFromPlantingOrRatooning + partialThermalTime;
            // the thermal time needed for emergence depends on whether the crop is a ratoon
            double emergenceTime;
            // The ratoon flag picks the threshold. For a ratoon crop the root depth in states is
            // also set to 100 mm on every call, both before and after emergence.
            if (auxiliary.RatoonCrop)
            {
                states.RootDepth = 100.0; //root depth in mm
                emergenceTime = this.ThermalTimeToEmergenceFromRatooning;
            }
            else
            {
                // For a planted crop the planting threshold applies, 428 degree days by default.
                emergenceTime = ThermalTimeToEmergenceFromPlanting;
            }

            // Post-emergence branch, taken once the new total reaches the threshold, equality
            // included. For a planted crop with the default 428, a total of 432 takes this branch,
            // while 427 takes the pre-emergence branch.
            if (states1.ThermalTimeFromPlantingOrRatooning >= emergenceTime)
            {
                // MaximumTillerDevelopmentP runs only in a 30 degree-day window after the
                // threshold, both ends inclusive. With threshold 428 the window is 428 to 458, so
                // a total of 432 runs it and a later total of 459 does not. How many steps fall in
                // the window depends on daily thermal time.
                double windowOfSensitivity = emergenceTime + 30;
                if (states1.ThermalTimeFromPlantingOrRatooning <= windowOfSensitivity)
                {
                    MaximumTillerDevelopmentP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                }

                // Water Stress Factors
                if (!this.IsTheWaterStressSimulated)
                {
                    // no water stress
                    auxiliary.CropWaterStressCarbonAssimilation_SWDF1 = 1.0;
                    auxiliary.CropWaterStressExpansiveGrowth_SWDF2 = 1.0;
                    // With water stress off, the stress-day count in states1 is reset to zero on
                    // every post-emergence step, so no stress days build up.
                    states1.StressDays = 0.0;
                    auxiliary.WaterStressOnTillerDevelopment = 1.0;
                    auxiliary.CropWaterStressForRootDepth = 1.0;
                    // Every soil layer gets neutral water, nitrogen and anaerobic root-growth
                    // factors, and with no layers the loop does nothing. These values are in place
                    // before AbioticStressesP.Update and the later sub-models run.
                    for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
                    {
                        statesexternal.SoilLayers[i].WaterStressFactorForRootDevelopment = 1.0;
                        statesexternal.SoilLayers[i].NitrogenStressForRootGrowth = 1.0;
                        statesexternal.SoilLayers[i].AnaerobicStressForRootGrowth = 1.0;
                    }
                }

                // The sub-models run in a fixed order on shared objects, so each can read what
                // earlier ones wrote in this step, and reordering changes what each one sees.
                // AbioticStressesP runs whether or not water stress is simulated.
                AbioticStressesP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                // Tiller and Plant Development
                TillerDevelopmentP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                // Biomass Calculations
                LeafAreaIndexP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                PhotosynthesisP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                BiomassPartitioningP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                // SizeGrowthP is the last post-emergence sub-model. WinterRespirationP never runs
                // in this branch.
                SizeGrowthP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            // ratooning management
            else
            {
               
                // Before emergence, winter respiration runs only while the total is below the
                // ratoon threshold, whatever the crop type. From simulation year 2 on, nothing
                // else is required: with the default 203, a total of 150 in year 2 runs it and 250
                // does not.
                if ((states1.ThermalTimeFromPlantingOrRatooning < this.ThermalTimeToEmergenceFromRatooning) && (auxiliary.SimulationYearID >= 2))
                {
                    WinterRespirationP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                }
                else
                    if ((states1.ThermalTimeFromPlantingOrRatooning < this.ThermalTimeToEmergenceFromRatooning) &&
                        (auxiliary.SimulationYearID == 1) && (states.RootBiomass > 0))
                {
                     // In year 1 it also needs root biomass above zero in states, and in any year
                     // below 1 it never runs. With defaults, a planted crop at a total of 203 to
                     // 427 degree days runs no sub-model at all on that step.
                     WinterRespirationP.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
                }
            }
            
        }
        #endregion
    }
}
