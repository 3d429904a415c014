/*
 * Supplies metadata for the Rates domain class: one static VarInfo per rate, holding name,
 * description, units, range, default and value type. The static field initializers create empty
 * VarInfo objects, the static constructor then calls DescribeVariables once to fill them in, and
 * only after that can the static getters return them. Every getter returns the stored reference
 * rather than a copy, so all callers share these objects. The instance members Description, URL
 * and DomainClassOfReference tie this catalogue to Rates through the string "Rates". Nothing here
 * reads or checks a Rates instance; the ranges and defaults are data only.
 */
using System;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Static catalogue of metadata for each field of Rates: name, description, units, allowed
    /// range, default and value type. There is one VarInfo per rate, built once and shared by every
    /// caller.
    /// </summary>
    public class RatesVarInfo : IVarInfoClass
    {

        #region Variable definitions
        /// <summary>
        /// Field initializers run before the static constructor body, so every VarInfo here already
        /// exists when DescribeVariables fills it in. Adding a variable takes a field here, a
        /// getter, a block in DescribeVariables and a matching member in Rates.
        /// </summary>
        private static VarInfo _TotalBiomassRate = new VarInfo();
        /// <summary>
        /// Each field gets its own VarInfo object, so setting one rate's metadata in
        /// DescribeVariables never touches another rate's entry.
        /// </summary>
        private static VarInfo _AerialDryMassIncrement = new VarInfo();
        private static VarInfo _RootBiomassRate = new VarInfo();
        private static VarInfo _StalkBiomassRate = new VarInfo();
        private static VarInfo _InterceptedPARRate = new VarInfo();
        private static VarInfo _MaximumTranspirationRate = new VarInfo();
        private static VarInfo _PotentialRootWaterUptakeRate = new VarInfo();
        private static VarInfo _GrossPhotosynthesisRate = new VarInfo();
        private static VarInfo _MaintenanceRespirationRate = new VarInfo();
        private static VarInfo _AerialDryMassMaintenanceRespirationRate = new VarInfo();
        private static VarInfo _RootBiomassMaintenanceRespirationRate = new VarInfo();
        private static VarInfo _GrowthRespirationRate = new VarInfo();
        private static VarInfo _PlantElongationRate = new VarInfo();
        private static VarInfo _StalkSucroseMassIncrement = new VarInfo();
        private static VarInfo _ActualStructuralSinkIncrement = new VarInfo();
        private static VarInfo _RootDepthRate = new VarInfo();
        /// <summary>
        /// These two describe the List&lt;double&gt; members of Rates. They are built like the
        /// scalar entries, and only the ValueType set later in DescribeVariables marks them as
        /// lists.
        /// </summary>
        private static VarInfo _RootLengthDensityGrowth = new VarInfo();
        private static VarInfo _RootLengthDensityDeath = new VarInfo();
        private static VarInfo _NonStalkBiomassRate = new VarInfo();
        private static VarInfo _StalkStructuralMassIncrement = new VarInfo();
        /// <summary>
        /// The fields, the getters below and the blocks in DescribeVariables all follow the same
        /// order as the members declared in Rates.
        /// </summary>
        private static VarInfo _RootLengthIncrement = new VarInfo();

        #endregion

        #region VarInfo Definition

        /// <summary>
        /// Runs once, before the first use of any static member, so the getters never hand out a
        /// VarInfo that has not been described yet.
        /// </summary>
        static RatesVarInfo()
        {
            // If this call throws, the runtime marks the type as failed, and every later access to
            // any member of RatesVarInfo throws TypeInitializationException. An error in one block
            // therefore makes all of the metadata unavailable.
            DescribeVariables();
        }


        /// <summary>
        /// This string equals DomainClassOfReference and Rates.Description; keep the three in step.
        /// </summary>
        public virtual string Description
        {
            // This member is virtual, unlike URL and DomainClassOfReference, so a derived class
            // can override the description text alone.
            get
            {
                return "Rates";
            }
        }

        public string URL
        {
            get
            {
                return "http://";
            }
        }

        /// <summary>
        /// The link to Rates is made only through this name string, not through a Type reference,
        /// so renaming the class does not update it.
        /// </summary>
        public string DomainClassOfReference
        {
            get
            {
                return "Rates";
            }
        }

        #endregion

        #region Getters for read-only access


        /// <summary>
        /// Read-only access: the backing fields are set only by their initializers and are never
        /// reassigned afterwards.
        /// </summary>
        public static VarInfo TotalBiomassRate
        {
            // The returned object is the shared instance, so setting its Name, range or default
            // through this reference changes what every other caller sees.
            get
            {
                return _TotalBiomassRate;
            }
        }
        public static VarInfo AerialDryMassIncrement
        {
            get
            {
                return _AerialDryMassIncrement;
            }
        }
        public static VarInfo RootBiomassRate
        {
            get
            {
                return _RootBiomassRate;
            }
        }
        public static VarInfo StalkBiomassRate
        {
            get
            {
                return _StalkBiomassRate;
            }
        }
        public static VarInfo InterceptedPARRate
        {
            get
            {
                return _InterceptedPARRate;
            }
        }
        public static VarInfo MaximumTranspirationRate
        {
            get
            {
                return _MaximumTranspirationRate;
            }
        }
        public static VarInfo PotentialRootWaterUptakeRate
        {
            get
            {
                return _PotentialRootWaterUptakeRate;
            }
        }
        public static VarInfo GrossPhotosynthesisRate
        {
            get
            {
                return _GrossPhotosynthesisRate;
            }
        }
        public static VarInfo MaintenanceRespirationRate
        {
            get
            {
                return _MaintenanceRespirationRate;
            }
        }
        public static VarInfo AerialDryMassMaintenanceRespirationRate
        {
            get
            {
                return _AerialDryMassMaintenanceRespirationRate;
            }
        }
        public static VarInfo RootBiomassMaintenanceRespirationRate
        {
            get
            {
                return _RootBiomassMaintenanceRespirationRate;
            }
        }
        public static VarInfo GrowthRespirationRate
        {
            get
            {
                return _GrowthRespirationRate;
            }
        }
        public static VarInfo PlantElongationRate
        {
            get
            {
                return _PlantElongationRate;
            }
        }
        public static VarInfo StalkSucroseMassIncrement
        {
            get
            {
                return _StalkSucroseMassIncrement;
            }
        }
        public static VarInfo ActualStructuralSinkIncrement
        {
            get
            {
                return _ActualStructuralSinkIncrement;
            }
        }
        public static VarInfo RootDepthRate
        {
            get
            {
                return _RootDepthRate;
            }
        }
        /// <summary>
        /// A list-valued rate still has one MinValue, one MaxValue and one DefaultValue, each a
        /// single number rather than one per element.
        /// </summary>
        public static VarInfo RootLengthDensityGrowth
        {
            get
            {
                return _RootLengthDensityGrowth;
            }
        }
        public static VarInfo RootLengthDensityDeath
        {
            get
            {
                return _RootLengthDensityDeath;
            }
        }
        public static VarInfo NonStalkBiomassRate
        {
            get
            {
                return _NonStalkBiomassRate;
            }
        }
        public static VarInfo StalkStructuralMassIncrement
        {
            get
            {
                return _StalkStructuralMassIncrement;
            }
        }
        public static VarInfo RootLengthIncrement
        {
            get
            {
                return _RootLengthIncrement;
            }
        }
        #endregion


        /// <summary>
        /// Describes the variables types and also default, min and max values. 
        /// </summary>
        static void DescribeVariables()
        {
            // Each Name spells the Rates property it describes exactly; rename both together.
            _TotalBiomassRate.Name = "TotalBiomassRate";
            _TotalBiomassRate.Description = "Daily increment in total biomass";
            // The range for this rate runs from -1 to 100. The default 0.5 lies inside it, and so
            // does the 0 that Rates.ClearValues writes.
            _TotalBiomassRate.MaxValue = 100;
            // TotalBiomassRate and the rates partitioned from it (AerialDryMassIncrement,
            // RootBiomassRate, StalkBiomassRate, NonStalkBiomassRate) have a negative lower bound,
            // so a daily net loss down to -1 t ha-1 day-1 is in range. All other rates start at 0.
            _TotalBiomassRate.MinValue = -1;
            _TotalBiomassRate.DefaultValue = 0.5;
            _TotalBiomassRate.Units = "t ha-1 day-1";
            _TotalBiomassRate.URL = "http://";
            // The type name must agree with the field type in Rates: "Double" for the double
            // fields, "ListDouble" for the two List<double> fields.
            _TotalBiomassRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _AerialDryMassIncrement.Name = "AerialDryMassIncrement";
            _AerialDryMassIncrement.Description = "Aerial dry mass";
            // The range runs from -1 to 1000 with default 0, so the upper bound is ten times the
            // 100 allowed for TotalBiomassRate above.
            _AerialDryMassIncrement.MaxValue = 1000;
            _AerialDryMassIncrement.MinValue = -1;
            _AerialDryMassIncrement.DefaultValue = 0;
            _AerialDryMassIncrement.Units = "t ha-1 day-1";
            _AerialDryMassIncrement.URL = "http://";
            _AerialDryMassIncrement.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _RootBiomassRate.Name = "RootBiomassRate";
            _RootBiomassRate.Description = "Root dry mass increment converting daily biomass increments partitioned to roots";
            // The root increment shares its range of -1 to 1000 and its default 0 with
            // AerialDryMassIncrement.
            _RootBiomassRate.MaxValue = 1000;
            _RootBiomassRate.MinValue = -1;
            _RootBiomassRate.DefaultValue = 0;
            _RootBiomassRate.Units = "t ha-1 day-1";
            _RootBiomassRate.URL = "http://";
            _RootBiomassRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _StalkBiomassRate.Name = "StalkBiomassRate";
            _StalkBiomassRate.Description = "Aerial dry mass increment partitioned to stalk";
            // This rate has the same -1 to 100 range as TotalBiomassRate, but its default is 0
            // instead of 0.5.
            _StalkBiomassRate.MaxValue = 100;
            _StalkBiomassRate.MinValue = -1;
            _StalkBiomassRate.DefaultValue = 0;
            _StalkBiomassRate.Units = "t ha-1 day-1";
            _StalkBiomassRate.URL = "http://";
            _StalkBiomassRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _InterceptedPARRate.Name = "InterceptedPARRate";
            _InterceptedPARRate.Description = "Intercepted photosynthetically active radiation rate";
            // This is the only rate here measured in energy units (MJ ha-1 day-1). It ranges from
            // 0 to 10000 with default 10.
            _InterceptedPARRate.MaxValue = 10000;
            _InterceptedPARRate.MinValue = 0;
            _InterceptedPARRate.DefaultValue = 10;
            _InterceptedPARRate.Units = "MJ ha-1 day-1";
            _InterceptedPARRate.URL = "http://";
            _InterceptedPARRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _MaximumTranspirationRate.Name = "MaximumTranspirationRate";
            _MaximumTranspirationRate.Description = "Maximum transpiration rate";
            // It has the same 0 to 10000 range and default 10 as InterceptedPARRate, but it is
            // measured as water depth in mm day-1.
            _MaximumTranspirationRate.MaxValue = 10000;
            _MaximumTranspirationRate.MinValue = 0;
            _MaximumTranspirationRate.DefaultValue = 10;
            _MaximumTranspirationRate.Units = "mm day-1";
            _MaximumTranspirationRate.URL = "http://";
            _MaximumTranspirationRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _PotentialRootWaterUptakeRate.Name = "PotentialRootWaterUptakeRate";
            _PotentialRootWaterUptakeRate.Description = "Potential root water uptake";
            // It has the same units and default as MaximumTranspirationRate but is capped at 100
            // instead of 10000. For example, 150 mm day-1 is in range for transpiration but out of
            // range here.
            _PotentialRootWaterUptakeRate.MaxValue = 100;
            _PotentialRootWaterUptakeRate.MinValue = 0;
            _PotentialRootWaterUptakeRate.DefaultValue = 10;
            _PotentialRootWaterUptakeRate.Units = "mm day-1";
            _PotentialRootWaterUptakeRate.URL = "http://";
            _PotentialRootWaterUptakeRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _GrossPhotosynthesisRate.Name = "GrossPhotosynthesisRate";
            _GrossPhotosynthesisRate.Description = "Gross photosynthesis rate";
            // The default 5 t ha-1 day-1 lies inside the 0 to 100 range, and no negative value is
            // allowed.
            _GrossPhotosynthesisRate.MaxValue = 100;
            _GrossPhotosynthesisRate.MinValue = 0;
            _GrossPhotosynthesisRate.DefaultValue = 5;
            _GrossPhotosynthesisRate.Units = "t ha-1 day-1";
            _GrossPhotosynthesisRate.URL = "http://";
            _GrossPhotosynthesisRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _MaintenanceRespirationRate.Name = "MaintenanceRespirationRate";
            _MaintenanceRespirationRate.Description = "Total maintenance respiration ";
            // Total maintenance respiration shares the same 0.9 upper bound with its aerial and
            // root parts.
            _MaintenanceRespirationRate.MaxValue = 0.9;
            _MaintenanceRespirationRate.MinValue = 0;
            // The default 0.02 is well below the 0.9 cap, and the aerial and root parts below use
            // the same default.
            _MaintenanceRespirationRate.DefaultValue = 0.02;
            _MaintenanceRespirationRate.Units = "t ha-1 day-1";
            _MaintenanceRespirationRate.URL = "http://";
            _MaintenanceRespirationRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _AerialDryMassMaintenanceRespirationRate.Name = "AerialDryMassMaintenanceRespirationRate";
            _AerialDryMassMaintenanceRespirationRate.Description = "Maintenance respiration of aerial organs";
            _AerialDryMassMaintenanceRespirationRate.MaxValue = 0.9;
            _AerialDryMassMaintenanceRespirationRate.MinValue = 0;
            _AerialDryMassMaintenanceRespirationRate.DefaultValue = 0.02;
            _AerialDryMassMaintenanceRespirationRate.Units = "t ha-1 day-1";
            _AerialDryMassMaintenanceRespirationRate.URL = "http://";
            _AerialDryMassMaintenanceRespirationRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            // The root part has the same bounds, default and units as the aerial part above, so
            // the two blocks differ only in Name and Description.
            _RootBiomassMaintenanceRespirationRate.Name = "RootBiomassMaintenanceRespirationRate";
            _RootBiomassMaintenanceRespirationRate.Description = "Maintenance respiration of belowground organs";
            _RootBiomassMaintenanceRespirationRate.MaxValue = 0.9;
            _RootBiomassMaintenanceRespirationRate.MinValue = 0;
            _RootBiomassMaintenanceRespirationRate.DefaultValue = 0.02;
            _RootBiomassMaintenanceRespirationRate.Units = "t ha-1 day-1";
            _RootBiomassMaintenanceRespirationRate.URL = "http://";
            _RootBiomassMaintenanceRespirationRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _GrowthRespirationRate.Name = "GrowthRespirationRate";
            _GrowthRespirationRate.Description = "Growth respiration ";
            // The cap here is 1, and the default 0.5 is the midpoint of the 0 to 1 range.
            _GrowthRespirationRate.MaxValue = 1;
            _GrowthRespirationRate.MinValue = 0;
            _GrowthRespirationRate.DefaultValue = 0.5;
            _GrowthRespirationRate.Units = "t ha-1 day-1";
            _GrowthRespirationRate.URL = "http://";
            _GrowthRespirationRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _PlantElongationRate.Name = "PlantElongationRate";
            _PlantElongationRate.Description = "Plant expanding rate";
            _PlantElongationRate.MaxValue = 1000;
            _PlantElongationRate.MinValue = 0;
            // The default of 500 cm day-1 is the midpoint of the 0 to 1000 range.
            _PlantElongationRate.DefaultValue = 500;
            _PlantElongationRate.Units = "cm day-1";
            _PlantElongationRate.URL = "http://";
            _PlantElongationRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _StalkSucroseMassIncrement.Name = "StalkSucroseMassIncrement";
            _StalkSucroseMassIncrement.Description = "Daily sucrose content increment of a big stalk representing the entire community";
            _StalkSucroseMassIncrement.MaxValue = 1000;
            _StalkSucroseMassIncrement.MinValue = 0;
            // The range is 0 to 1000 with default 10, so unlike the partitioned biomass rates, a
            // negative value is outside the range.
            _StalkSucroseMassIncrement.DefaultValue = 10;
            _StalkSucroseMassIncrement.Units = "t ha-1 day-1";
            _StalkSucroseMassIncrement.URL = "http://";
            _StalkSucroseMassIncrement.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _ActualStructuralSinkIncrement.Name = "ActualStructuralSinkIncrement";
            _ActualStructuralSinkIncrement.Description = "Daily increment of actual structural stalk mass";
            _ActualStructuralSinkIncrement.MaxValue = 1000;
            _ActualStructuralSinkIncrement.MinValue = 0;
            // The default of 50 t ha-1 day-1 is the largest default among the mass rates in this
            // catalogue.
            _ActualStructuralSinkIncrement.DefaultValue = 50;
            _ActualStructuralSinkIncrement.Units = "t ha-1 day-1";
            _ActualStructuralSinkIncrement.URL = "http://";
            _ActualStructuralSinkIncrement.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _RootDepthRate.Name = "RootDepthRate";
            _RootDepthRate.Description = "Daily increment in root depth";
            _RootDepthRate.MaxValue = 100;
            // The lower bound is 0, so a negative daily change in root depth falls outside the
            // range, while anything up to 100 cm day-1 is accepted.
            _RootDepthRate.MinValue = 0;
            _RootDepthRate.DefaultValue = 5;
            // Depth rates are in cm day-1, unlike the mass rates, which are in t ha-1 day-1.
            _RootDepthRate.Units = "cm day-1";
            _RootDepthRate.URL = "http://";
            _RootDepthRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _RootLengthDensityGrowth.Name = "RootLengthDensityGrowth";
            // This is a per-layer rate with one value for each soil layer. That is why its type is
            // ListDouble and Rates holds it in a List<double>.
            _RootLengthDensityGrowth.Description = "Rate of growth in root length density at each soil layer";
            _RootLengthDensityGrowth.MaxValue = 100;
            _RootLengthDensityGrowth.MinValue = 0;
            _RootLengthDensityGrowth.DefaultValue = 2;
            _RootLengthDensityGrowth.Units = "cm cm-3 day-1";
            _RootLengthDensityGrowth.URL = "http://";
            _RootLengthDensityGrowth.ValueType = VarInfoValueTypes.GetInstanceForName("ListDouble");

            _RootLengthDensityDeath.Name = "RootLengthDensityDeath";
            _RootLengthDensityDeath.Description = "Daily growth rate in root length density at each soil layer";
            _RootLengthDensityDeath.MaxValue = 100;
            _RootLengthDensityDeath.MinValue = 0;
            // The death rate uses the same bounds and units as the growth rate above, but its
            // default is 3 instead of 2.
            _RootLengthDensityDeath.DefaultValue = 3;
            _RootLengthDensityDeath.Units = "cm cm-3 day-1";
            _RootLengthDensityDeath.URL = "http://";
            _RootLengthDensityDeath.ValueType = VarInfoValueTypes.GetInstanceForName("ListDouble");

            _NonStalkBiomassRate.Name = "NonStalkBiomassRate";
            _NonStalkBiomassRate.Description = "Aerial dry mass increment partitioned to non stalk (trash and tops)";
            // Capped at 1 t ha-1 day-1. The cap on StalkBiomassRate is 100 and the cap on
            // AerialDryMassIncrement is 1000, although this rate is the non-stalk share of that
            // increment.
            _NonStalkBiomassRate.MaxValue = 1;
            // The range runs from -1 to 1, so the default 0 sits at its midpoint.
            _NonStalkBiomassRate.MinValue = -1;
            _NonStalkBiomassRate.DefaultValue = 0;
            _NonStalkBiomassRate.Units = "t ha-1 day-1";
            _NonStalkBiomassRate.URL = "http://";
            _NonStalkBiomassRate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _StalkStructuralMassIncrement.Name = "StalkStructuralMassIncrement";
            _StalkStructuralMassIncrement.Description = "Increment of non-sucrose mass of the stalks";
            // The cap is 5, and the default 0 equals MinValue, so the default sits exactly on the
            // lower bound.
            _StalkStructuralMassIncrement.MaxValue = 5;
            _StalkStructuralMassIncrement.MinValue = 0;
            _StalkStructuralMassIncrement.DefaultValue = 0;
            _StalkStructuralMassIncrement.Units = "t ha-1 day-1";
            _StalkStructuralMassIncrement.URL = "http://";
            _StalkStructuralMassIncrement.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

            _RootLengthIncrement.Name = "RootLengthIncrement";
            _RootLengthIncrement.Description = "Daily Increment in total root length per unit ground area";
            // The range runs from 0 to 10 with default 0.5.
            _RootLengthIncrement.MaxValue = 10;
            _RootLengthIncrement.MinValue = 0;
            _RootLengthIncrement.DefaultValue = 0.5;
            // Length here is per unit ground area (cm cm-2), unlike the per-volume density rates
            // (cm cm-3).
            _RootLengthIncrement.Units = "cm cm-2 day-1";
            _RootLengthIncrement.URL = "http://";
            // This is the last block. After it, every VarInfo declared above has all eight
            // properties set, from Name to ValueType, before the static constructor returns and
            // any getter can run.
            _RootLengthIncrement.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

        }

    }
}
