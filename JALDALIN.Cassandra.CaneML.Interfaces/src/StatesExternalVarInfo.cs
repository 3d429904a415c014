/*
 * Builds a fixed catalog of metadata records for 21 external state variables. Each record is a
 * VarInfo holding a name, description, bounds, default, units, link and value type. The records
 * start out empty as static fields. DescribeVariables fills each of them once when the static
 * constructor runs, and getter-only static properties then serve them to every reader. Instances
 * carry no per-variable data; they only expose three constant strings describing the group as a
 * whole.
 */
namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    using System;
    using EC.DORDALIA.MARS.ModelLayer.Core;

    /// <summary>
    /// Only the three instance properties can be reached through an instance. The per-variable
    /// records are reached through the type name, as in StatesExternalVarInfo.SoilWaterContent.
    /// </summary>
    public class StatesExternalVarInfo : IVarInfoClass
    {
     #region static variables
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body. All
        /// 21 objects therefore exist by the time DescribeVariables assigns their properties.
        /// Adding a variable needs three matching pieces: a field here, a property below and a
        /// block in DescribeVariables. Without the block, the new record keeps whatever an empty
        /// VarInfo holds.
        /// </summary>
        private static VarInfo _SoilWaterContent = new VarInfo();
        private static VarInfo _MaximumSoilTemperature = new VarInfo();
        private static VarInfo _MinimumSoilTemperature = new VarInfo();
        private static VarInfo _LayerBottomDepth = new VarInfo();
        private static VarInfo _PotentialRootWaterUptakeFromTheSoil = new VarInfo();
        private static VarInfo _LayerThickness = new VarInfo();
        private static VarInfo _SoilPorosity = new VarInfo();
        private static VarInfo _BulkDensity = new VarInfo();
        private static VarInfo _FieldCapacity = new VarInfo();
        private static VarInfo _PermanentWiltingPoint = new VarInfo();
        private static VarInfo _SoilLayers = new VarInfo();
        private static VarInfo _SoilThickness = new VarInfo();
        private static VarInfo _WeightFactorForRootDistribution = new VarInfo();
        private static VarInfo _RootLengthDensityCoefficient = new VarInfo();
        private static VarInfo _NitrateConcentration = new VarInfo();
        private static VarInfo _AmmoniumConcentration = new VarInfo();
        private static VarInfo _NitrogenStressForRootGrowth = new VarInfo();
        private static VarInfo _AnaerobicStressForRootGrowth = new VarInfo();
        private static VarInfo _LayerID = new VarInfo();
        private static VarInfo _WaterStressFactorForTillerDevelopment = new VarInfo();
        private static VarInfo _WaterStressFactorForRootDevelopment = new VarInfo();
     #endregion

        /// <summary>
        /// A static constructor runs once, before the first access to any static member or the
        /// first instance creation. Because of that, no caller can read a record before its name,
        /// bounds and type are set. Dropping this call would leave every record unfilled.
        /// </summary>
        static StatesExternalVarInfo()
        {
           DescribeVariables();
        }

        /// <summary>
        /// Because this property is virtual, a subclass may replace the group description. URL and
        /// DomainClassOfReference are not virtual and keep these values in every subclass.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return "States external";
            }
        }
        /// <summary>
        /// Returns the same fixed string that each record below stores in its own URL field.
        /// </summary>
        public string URL
        {
            get
            {
                return "http://";
            }
        }
        /// <summary>
        /// Returns the class name without its VarInfo suffix, naming the group these records belong
        /// to.
        /// </summary>
        public string DomainClassOfReference
        {
            get
            {
                return "StatesExternal";
            }
        }
        /// <summary>
        /// Each getter returns whatever object the matching static field holds. Because there are
        /// no setters, callers cannot swap a record for another; they read what DescribeVariables
        /// stored.
        /// </summary>
        public static VarInfo SoilWaterContent { get {return _SoilWaterContent;}}
        public static VarInfo MaximumSoilTemperature { get {return _MaximumSoilTemperature;}}
        public static VarInfo MinimumSoilTemperature { get {return _MinimumSoilTemperature;}}
        public static VarInfo LayerBottomDepth { get {return _LayerBottomDepth;}}
        public static VarInfo PotentialRootWaterUptakeFromTheSoil { get {return _PotentialRootWaterUptakeFromTheSoil;}}
        public static VarInfo LayerThickness { get {return _LayerThickness;}}
        public static VarInfo SoilPorosity { get {return _SoilPorosity;}}
        public static VarInfo BulkDensity { get {return _BulkDensity;}}
        public static VarInfo FieldCapacity { get {return _FieldCapacity;}}
        public static VarInfo PermanentWiltingPoint { get {return _PermanentWiltingPoint;}}
        public static VarInfo SoilLayers { get {return _SoilLayers;}}
        public static VarInfo SoilThickness { get {return _SoilThickness;}}
        public static VarInfo WeightFactorForRootDistribution { get {return _WeightFactorForRootDistribution;}}
        public static VarInfo RootLengthDensityCoefficient { get {return _RootLengthDensityCoefficient;}}
        public static VarInfo NitrateConcentration { get {return _NitrateConcentration;}}
        public static VarInfo AmmoniumConcentration { get {return _AmmoniumConcentration;}}
        public static VarInfo NitrogenStressForRootGrowth { get {return _NitrogenStressForRootGrowth;}}
        public static VarInfo AnaerobicStressForRootGrowth { get {return _AnaerobicStressForRootGrowth;}}
        public static VarInfo LayerID { get {return _LayerID;}}
        public static VarInfo WaterStressFactorForTillerDevelopment { get {return _WaterStressFactorForTillerDevelopment;}}
        public static VarInfo WaterStressFactorForRootDevelopment { get {return _WaterStressFactorForRootDevelopment;}}
        /// <summary>
        /// Fills the 21 records in the same order as the field list. Each block sets Name to the
        /// exact text of the matching property name, then a description, MaxValue, MinValue, a
        /// DefaultValue, Units, URL and a ValueType looked up by name. Every default lies within
        /// its bounds, for example 0.30 within 0 to 1 and 450 within 0 to 1000. The method is
        /// private and called only from the static constructor, so it runs once.
        /// </summary>
        private static void DescribeVariables()
        {
        // The value is a volumetric fraction bounded by 0 and 1. The default of 0.30 means 0.30 m3
        // of water per m3 of soil in the layer.
        _SoilWaterContent.Name="SoilWaterContent" ;
        _SoilWaterContent.Description="Soil water content of the i-th layer" ;
        _SoilWaterContent.MaxValue=1 ;
        _SoilWaterContent.MinValue=0 ;
        _SoilWaterContent.DefaultValue=0.30 ;
        _SoilWaterContent.Units="m3 m-3" ;
        _SoilWaterContent.URL="http://" ;
        // The string passed to GetInstanceForName selects the value type. Every record here uses
        // "Double" except LayerID, which uses "Integer".
        _SoilWaterContent.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        _MaximumSoilTemperature.Name="MaximumSoilTemperature" ;
        _MaximumSoilTemperature.Description="Maximum daily soil temperature of the i-th layer" ;
        // Both temperature records share the range -50 to 60 °C. Their defaults, 20 for the
        // maximum and 10 for the minimum, keep the maximum above the minimum.
        _MaximumSoilTemperature.MaxValue=60 ;
        _MaximumSoilTemperature.MinValue=-50 ;
        _MaximumSoilTemperature.DefaultValue=20.00 ;
        _MaximumSoilTemperature.Units="°C" ;
        _MaximumSoilTemperature.URL="http://" ;
        _MaximumSoilTemperature.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        _MinimumSoilTemperature.Name="MinimumSoilTemperature" ;
        _MinimumSoilTemperature.Description="Minimum daily soil temperature of the i-th layer" ;
        _MinimumSoilTemperature.MaxValue=60 ;
        _MinimumSoilTemperature.MinValue=-50 ;
        _MinimumSoilTemperature.DefaultValue=10.00 ;
        _MinimumSoilTemperature.Units="°C" ;
        _MinimumSoilTemperature.URL="http://" ;
        _MinimumSoilTemperature.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Depths and thicknesses in this catalog are in cm, while the root water uptake record
        // below is in mm. Code that combines them must convert; for example, the default depth of
        // 450 cm is 4500 mm.
        _LayerBottomDepth.Name="LayerBottomDepth" ;
        _LayerBottomDepth.Description="Depth from the surface to the base of soil layer i" ;
        _LayerBottomDepth.MaxValue=1000 ;
        _LayerBottomDepth.MinValue=0 ;
        _LayerBottomDepth.DefaultValue=450 ;
        _LayerBottomDepth.Units="cm" ;
        _LayerBottomDepth.URL="http://" ;
        _LayerBottomDepth.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // The range 0 to 1000 and the default of 300 are in mm, not the cm used by the depth
        // records.
        _PotentialRootWaterUptakeFromTheSoil.Name="PotentialRootWaterUptakeFromTheSoil" ;
        _PotentialRootWaterUptakeFromTheSoil.Description="Potential root water uptake from the soil" ;
        _PotentialRootWaterUptakeFromTheSoil.MaxValue=1000 ;
        _PotentialRootWaterUptakeFromTheSoil.MinValue=0 ;
        _PotentialRootWaterUptakeFromTheSoil.DefaultValue=300 ;
        _PotentialRootWaterUptakeFromTheSoil.Units="mm" ;
        _PotentialRootWaterUptakeFromTheSoil.URL="http://" ;
        _PotentialRootWaterUptakeFromTheSoil.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

       // Carries the same cm unit and 0 to 1000 bound as LayerBottomDepth.
       _LayerThickness.Name="LayerThickness" ;
       _LayerThickness.Description="Soil i-th layer thickness" ;
       _LayerThickness.MaxValue=1000 ;
       _LayerThickness.MinValue=0 ;
       _LayerThickness.DefaultValue=10 ;
       _LayerThickness.Units="cm" ;
       _LayerThickness.URL="http://" ;
       _LayerThickness.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Porosity, field capacity and wilting point are all stored as unitless ratios. Their
        // defaults, 0.40, 0.35 and 0.20, keep wilting point below field capacity and field
        // capacity below porosity.
        _SoilPorosity.Name="SoilPorosity" ;
        _SoilPorosity.Description="Soil Porosity of the i-th layer" ;
        _SoilPorosity.MaxValue=1 ;
        _SoilPorosity.MinValue=0 ;
        _SoilPorosity.DefaultValue=0.40 ;
        _SoilPorosity.Units="unitless" ;
        _SoilPorosity.URL="http://" ;
        _SoilPorosity.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Density uses g cm-3 with a range of 0 to 100 and a default of 3.
        _BulkDensity.Name="BulkDensity" ;
        _BulkDensity.Description="Bulk density of the i-th layer" ;
        _BulkDensity.MaxValue=100 ;
        _BulkDensity.MinValue=0 ;
        _BulkDensity.DefaultValue=3 ;
        _BulkDensity.Units="g cm-3" ;
        _BulkDensity.URL="http://" ;
        _BulkDensity.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // The upper bound here is 100, while the default of 0.35 is on the same 0 to 1 scale as
        // porosity.
        _FieldCapacity.Name="FieldCapacity" ;
        _FieldCapacity.Description="Field capacity of the i-th layer" ;
        _FieldCapacity.MaxValue=100 ;
        _FieldCapacity.MinValue=0 ;
        _FieldCapacity.DefaultValue=0.35 ;
        _FieldCapacity.Units="unitless" ;
        _FieldCapacity.URL="http://" ;
        _FieldCapacity.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Shares the 0 to 100 bound of FieldCapacity, and its default of 0.20 is lower than
        // FieldCapacity's 0.35.
        _PermanentWiltingPoint.Name="PermanentWiltingPoint" ;
        _PermanentWiltingPoint.Description="Permanent Wilting Point of the i-th layer" ;
        _PermanentWiltingPoint.MaxValue=100 ;
        _PermanentWiltingPoint.MinValue=0 ;
        _PermanentWiltingPoint.DefaultValue=0.20 ;
        _PermanentWiltingPoint.Units="unitless" ;
        _PermanentWiltingPoint.URL="http://" ;
        _PermanentWiltingPoint.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        _SoilLayers.Name="SoilLayers" ;
        _SoilLayers.Description="Properties of the n soil layers" ;
        _SoilLayers.MaxValue=0 ;
        _SoilLayers.MinValue=0 ;
        _SoilLayers.DefaultValue=0 ;
        _SoilLayers.Units="unitless" ;
        _SoilLayers.URL="http://" ;
        _SoilLayers.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Described as the summed thickness of the n layers. It uses the same cm unit as
        // LayerThickness, and its bound of 1000 matches LayerBottomDepth.
        _SoilThickness.Name="SoilThickness" ;
        _SoilThickness.Description="Cumulated n-layer thickness" ;
        _SoilThickness.MaxValue=1000 ;
        _SoilThickness.MinValue=0 ;
        _SoilThickness.DefaultValue=5 ;
        _SoilThickness.Units="cm" ;
        _SoilThickness.URL="http://" ;
        _SoilThickness.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Both root distribution records default to 0; the weight factor is bounded by 1, the
        // length density coefficient by 100.
        _WeightFactorForRootDistribution.Name="WeightFactorForRootDistribution" ;
        _WeightFactorForRootDistribution.Description="Weight factor for root distribution" ;
        _WeightFactorForRootDistribution.MaxValue=1 ;
        _WeightFactorForRootDistribution.MinValue=0 ;
        _WeightFactorForRootDistribution.DefaultValue=0 ;
        _WeightFactorForRootDistribution.Units="unitless" ;
        _WeightFactorForRootDistribution.URL="http://" ;
        _WeightFactorForRootDistribution.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        _RootLengthDensityCoefficient.Name="RootLengthDensityCoefficient" ;
        _RootLengthDensityCoefficient.Description="Coefficient of root length density" ;
        _RootLengthDensityCoefficient.MaxValue=100 ;
        _RootLengthDensityCoefficient.MinValue=0 ;
        _RootLengthDensityCoefficient.DefaultValue=0 ;
        _RootLengthDensityCoefficient.Units="unitless" ;
        _RootLengthDensityCoefficient.URL="http://" ;
        _RootLengthDensityCoefficient.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // Nitrate and ammonium share the unit g m-3, bounds of 0 to 30 and a default of 0. A
        // change to one is usually mirrored in the other to keep the pair consistent.
        _NitrateConcentration.Name="NitrateConcentration" ;
        _NitrateConcentration.Description="Nitrate concentration in the i-th soil layer" ;
        _NitrateConcentration.MaxValue=30 ;
        _NitrateConcentration.MinValue=0 ;
        _NitrateConcentration.DefaultValue=0 ;
        _NitrateConcentration.Units="g m-3" ;
        _NitrateConcentration.URL="http://" ;
        _NitrateConcentration.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        _AmmoniumConcentration.Name="AmmoniumConcentration" ;
        _AmmoniumConcentration.Description="Ammonium concentration in the i-th soil layer" ;
        _AmmoniumConcentration.MaxValue=30 ;
        _AmmoniumConcentration.MinValue=0 ;
        _AmmoniumConcentration.DefaultValue=0 ;
        _AmmoniumConcentration.Units="g m-3" ;
        _AmmoniumConcentration.URL="http://" ;
        _AmmoniumConcentration.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // The stress records here and below all lie between 0 and 1. Nitrogen stress defaults to
        // 1, while anaerobic stress and both water stress factors default to 0.
        _NitrogenStressForRootGrowth.Name="NitrogenStressForRootGrowth" ;
        _NitrogenStressForRootGrowth.Description="Nitrogen stress coefficient for root growth" ;
        _NitrogenStressForRootGrowth.MaxValue=1 ;
        _NitrogenStressForRootGrowth.MinValue=0 ;
        _NitrogenStressForRootGrowth.DefaultValue=1 ;
        _NitrogenStressForRootGrowth.Units="unitless" ;
        _NitrogenStressForRootGrowth.URL="http://" ;
        _NitrogenStressForRootGrowth.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        _AnaerobicStressForRootGrowth.Name="AnaerobicStressForRootGrowth" ;
        _AnaerobicStressForRootGrowth.Description="Anaerobic stress for root growth" ;
        _AnaerobicStressForRootGrowth.MaxValue=1 ;
        _AnaerobicStressForRootGrowth.MinValue=0 ;
        _AnaerobicStressForRootGrowth.DefaultValue=0 ;
        _AnaerobicStressForRootGrowth.Units="unitless" ;
        _AnaerobicStressForRootGrowth.URL="http://" ;
        _AnaerobicStressForRootGrowth.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // This is the only record typed as Integer. Its default of 1 lies within 0 to 50, and it
        // has no physical unit.
        _LayerID.Name="LayerID" ;
        _LayerID.Description="Layer ID" ;
        _LayerID.MaxValue=50 ;
        _LayerID.MinValue=0 ;
        _LayerID.DefaultValue=1 ;
        _LayerID.Units="unitless" ;
        _LayerID.URL="http://" ;
        _LayerID.ValueType=VarInfoValueTypes.GetInstanceForName("Integer");

        // The tiller and root water stress records differ only in name and description. Both are
        // unitless, bounded by 0 and 1, and default to 0.
        _WaterStressFactorForTillerDevelopment.Name="WaterStressFactorForTillerDevelopment" ;
        _WaterStressFactorForTillerDevelopment.Description="Water stress factor of the i-th soil layer on tiller development" ;
        _WaterStressFactorForTillerDevelopment.MaxValue=1 ;
        _WaterStressFactorForTillerDevelopment.MinValue=0 ;
        _WaterStressFactorForTillerDevelopment.DefaultValue=0 ;
        _WaterStressFactorForTillerDevelopment.Units="unitless" ;
        _WaterStressFactorForTillerDevelopment.URL="http://" ;
        _WaterStressFactorForTillerDevelopment.ValueType=VarInfoValueTypes.GetInstanceForName("Double");

        // The last record filled; it must stay paired with the WaterStressFactorForRootDevelopment
        // property above, which returns the same field.
        _WaterStressFactorForRootDevelopment.Name="WaterStressFactorForRootDevelopment" ;
        _WaterStressFactorForRootDevelopment.Description="Water stress factor of the i-th soil layer for root development" ;
        _WaterStressFactorForRootDevelopment.MaxValue=1 ;
        _WaterStressFactorForRootDevelopment.MinValue=0 ;
        _WaterStressFactorForRootDevelopment.DefaultValue=0 ;
        _WaterStressFactorForRootDevelopment.Units="unitless" ;
        _WaterStressFactorForRootDevelopment.URL="http://" ;
        _WaterStressFactorForRootDevelopment.ValueType=VarInfoValueTypes.GetInstanceForName("Double");
        }
    }
}
