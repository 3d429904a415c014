/*
 * Declares a catalogue of crop state variables as sixty-four static VarInfo descriptors. Each
 * descriptor is created empty by a field initializer and then filled by DescribeVariables, which
 * the static constructor calls once before any member of the class is first used. Every block in
 * DescribeVariables sets the same eight properties in the same order: name, description, upper
 * bound, lower bound, default, units, URL and value type. The value type is looked up by name
 * through VarInfoValueTypes. The static getters hand out those descriptors, and three instance
 * properties describe the catalogue as a whole.
 */
using System;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// An instance holds no state of its own. It exists only to answer Description, URL and
    /// DomainClassOfReference. All variable descriptors live in static fields, so every instance
    /// and every caller sees the same sixty-four objects.
    /// </summary>
    public class StatesVarInfo : IVarInfoClass
    {




        /// <summary>
        /// Each descriptor is allocated here, before the static constructor body runs, because C#
        /// runs static field initializers first. DescribeVariables therefore only assigns
        /// properties and relies on none of these references being null. A field left without an
        /// initializer would make DescribeVariables throw inside the type initializer, and the
        /// class would then fail on every later use.
        /// </summary>
        private static VarInfo _ConversionEfficiency = new VarInfo();
        private static VarInfo _ReferenceRootLengthDensity = new VarInfo();
        private static VarInfo _StressDays = new VarInfo();
        private static VarInfo _PlantExtractableSoilWater = new VarInfo();
        private static VarInfo _TotalBiomass = new VarInfo();
        private static VarInfo _InterceptedPAR = new VarInfo();
        private static VarInfo _ThermalTimeFromPlantingOrRatooning = new VarInfo();
        private static VarInfo _AerialDryMass = new VarInfo();
        private static VarInfo _StalkDryMass = new VarInfo();
        private static VarInfo _RootBiomass = new VarInfo();
        private static VarInfo _PlantElongation = new VarInfo();
        private static VarInfo _PotentialRootWaterUptake = new VarInfo();
        private static VarInfo _MaximumTranspiration = new VarInfo();
        private static VarInfo _GrowthRespiration = new VarInfo();
        private static VarInfo _TillerPopulation = new VarInfo();
        private static VarInfo _CanopyHeight = new VarInfo();
        private static VarInfo _NonStalkAerialDryMass = new VarInfo();
        private static VarInfo _StalkSucroseContent = new VarInfo();
        private static VarInfo _TotalStalkMass = new VarInfo();
        private static VarInfo _StalkSucroseMass = new VarInfo();
        private static VarInfo _ActualStructuralSink = new VarInfo();
        private static VarInfo _TillerStates = new VarInfo();
        private static VarInfo _GrossPhotosynthesis = new VarInfo();
        private static VarInfo _MaintenanceRespiration = new VarInfo();
        private static VarInfo _TotMaxTillerPopulation = new VarInfo();
        private static VarInfo _MaxNumOfGreenLeaves = new VarInfo();
        private static VarInfo _TotalNumOfLeaves = new VarInfo();
        private static VarInfo _NumOfNoMoreExpandingLeaves = new VarInfo();
        private static VarInfo _NumOfExpandingLeaves = new VarInfo();
        private static VarInfo _NumOfDeadLeaves = new VarInfo();
        private static VarInfo _GreenLeafAreaIndex = new VarInfo();
        private static VarInfo _TotalLeafAreaIndex = new VarInfo();
        private static VarInfo _NumOfTillersRepresentedingCohort = new VarInfo();
        private static VarInfo _ThermalTimeForLeavesEmission = new VarInfo();
        private static VarInfo _StalkHeight = new VarInfo();
        private static VarInfo _LeafAreaMax = new VarInfo();
        private static VarInfo _MaxLeafLength = new VarInfo();
        private static VarInfo _MaxLeafWidth = new VarInfo();
        private static VarInfo _LeafLength = new VarInfo();
        private static VarInfo _LeafWidth = new VarInfo();
        private static VarInfo _LeafArea = new VarInfo();
        private static VarInfo _NumOfNoMoreExpandingGreenLeaves = new VarInfo();
        private static VarInfo _TotalNumOfGreenLeaves = new VarInfo();
        private static VarInfo _GreenLeafAreaPerTiller = new VarInfo();
        private static VarInfo _TotalLeafAreaPerTiller = new VarInfo();
        private static VarInfo _StalkHeightIncludingHighestTotalExpandedLeaf = new VarInfo();
        private static VarInfo _LengthOfHighestTotalExpandedLeaf = new VarInfo();
        private static VarInfo _RootDepth = new VarInfo();
        private static VarInfo _RootLengthDensity = new VarInfo();
        private static VarInfo _ThermalTimeForTillerDevelopment = new VarInfo();
        private static VarInfo _ThermalTimeForStalkElongation = new VarInfo();
        private static VarInfo _NonStalkDryMass = new VarInfo();
        private static VarInfo _ThermalTimeToEmergence = new VarInfo();
        private static VarInfo _StalkStructuralMass = new VarInfo();
        private static VarInfo _NumOfDeadLeavesOnThePrimaryTiller = new VarInfo();
        private static VarInfo _NumOfNoMoreExpandingLeavesOnThePrimaryTiller = new VarInfo();
        private static VarInfo _ThermalTimeForWaterStressRecovery = new VarInfo();
        private static VarInfo _StalkFreshMass = new VarInfo();
        private static VarInfo _LodgingDamageScoreOnPhotosynthesis = new VarInfo();
        private static VarInfo _LodgingDamageScoreOnLightInterception = new VarInfo();
        private static VarInfo _TrashDryMass = new VarInfo();
        private static VarInfo _TopsDryMass = new VarInfo();
        private static VarInfo _TotalNumberOfLeavesOnPrimaryTiller = new VarInfo();
        /// <summary>
        /// A variable is added in three matching places: a field here, a static getter returning
        /// it, and a block in DescribeVariables. A field whose block is left out is still returned
        /// by its getter, but with every property left at whatever the VarInfo constructor gives
        /// it.
        /// </summary>
        private static VarInfo _TotalNumberOfCohorts = new VarInfo();

        /// <summary>
        /// The runtime runs this once, before the first access to any static member or the first
        /// instance is created. Other threads touching the class meanwhile wait until it finishes.
        /// As a result, every getter below returns a descriptor that DescribeVariables has already
        /// filled.
        /// </summary>
        static StatesVarInfo()
        {
            // Any exception raised while filling the descriptors escapes the type initializer. The
            // runtime reports it as a TypeInitializationException, and the class cannot be used
            // for the rest of the application domain.
            DescribeVariables();
        }

        /// <summary>
        /// Virtual, so a subclass can give the catalogue another description. URL and
        /// DomainClassOfReference are not virtual and keep their fixed strings in any subclass.
        /// </summary>
        public virtual string Description
        {
            get { return "Crop states"; }
        }

        /// <summary>
        /// Returns the same fixed text that DescribeVariables assigns to the URL of every single
        /// descriptor.
        /// </summary>
        public string URL
        {
            get { return "http://"; }
        }

        /// <summary>
        /// A constant that reads no state, so every instance returns the same label. It is a
        /// shorter string than the Description text above.
        /// </summary>
        public string DomainClassOfReference
        {
            get { return "States"; }
        }


        /// <summary>
        /// The getters hold no logic of their own; each returns its static field as it stands. A
        /// getter can be added or moved without touching any other member, because the static
        /// constructor has filled every field before any getter can run.
        /// </summary>
        public static VarInfo ConversionEfficiency
        {
            get
            {
                return _ConversionEfficiency;
            }
        }


        /// <summary>
        /// Its block sets bounds of 0 to 1.00E+03, which is 0 to 1000, with a default of 1.00E+02,
        /// which is 100, and the units text "unitless".
        /// </summary>
        public static VarInfo ReferenceRootLengthDensity
        {
            get
            {
                return _ReferenceRootLengthDensity;
            }
        }


        /// <summary>
        /// Its block sets a default of 2.50E+01, which is 25, inside bounds of 0 to 1000. The value
        /// type name given is "Double".
        /// </summary>
        public static VarInfo StressDays
        {
            get
            {
                return _StressDays;
            }
        }


        public static VarInfo PlantExtractableSoilWater
        {
            get
            {
                return _PlantExtractableSoilWater;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1.00E+05, which is 100000, with a default of 100 in "t ha-1". That
        /// is the largest upper bound among the descriptors with those units; the next largest is
        /// 1000.
        /// </summary>
        public static VarInfo TotalBiomass
        {
            get
            {
                return _TotalBiomass;
            }
        }


        public static VarInfo InterceptedPAR
        {
            get
            {
                return _InterceptedPAR;
            }
        }


        /// <summary>
        /// Its upper bound of 4.00E+04, which is 40000, is the largest among the thermal time
        /// descriptors. Four of the others stop at 1.00E+04, which is 10000, and the water stress
        /// recovery one stops at 2.00E+02, which is 200.
        /// </summary>
        public static VarInfo ThermalTimeFromPlantingOrRatooning
        {
            get
            {
                return _ThermalTimeFromPlantingOrRatooning;
            }
        }


        public static VarInfo AerialDryMass
        {
            get
            {
                return _AerialDryMass;
            }
        }


        public static VarInfo StalkDryMass
        {
            get
            {
                return _StalkDryMass;
            }
        }


        /// <summary>
        /// Its block gives bounds of 0 to 1000 in "t ha-1" and a default of 1.00E+00, which is 1.
        /// </summary>
        public static VarInfo RootBiomass
        {
            get
            {
                return _RootBiomass;
            }
        }


        public static VarInfo PlantElongation
        {
            get
            {
                return _PlantElongation;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1000 in "mm", with a default of 5.00E+01, which is 50.
        /// </summary>
        public static VarInfo PotentialRootWaterUptake
        {
            get
            {
                return _PotentialRootWaterUptake;
            }
        }


        public static VarInfo MaximumTranspiration
        {
            get
            {
                return _MaximumTranspiration;
            }
        }


        public static VarInfo GrowthRespiration
        {
            get
            {
                return _GrowthRespiration;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1.00E+04, which is 10000, with a default of 2.50E+02, which is 250,
        /// in "tiller ha-1".
        /// </summary>
        public static VarInfo TillerPopulation
        {
            get
            {
                return _TillerPopulation;
            }
        }


        public static VarInfo CanopyHeight
        {
            get
            {
                return _CanopyHeight;
            }
        }


        public static VarInfo NonStalkAerialDryMass
        {
            get
            {
                return _NonStalkAerialDryMass;
            }
        }


        /// <summary>
        /// Its block limits the value to 0 through 1 with units "t t-1" and a default of 0, so the
        /// default sits at the lower bound.
        /// </summary>
        public static VarInfo StalkSucroseContent
        {
            get
            {
                return _StalkSucroseContent;
            }
        }


        public static VarInfo TotalStalkMass
        {
            get
            {
                return _TotalStalkMass;
            }
        }


        public static VarInfo StalkSucroseMass
        {
            get
            {
                return _StalkSucroseMass;
            }
        }


        public static VarInfo ActualStructuralSink
        {
            get
            {
                return _ActualStructuralSink;
            }
        }


        public static VarInfo TillerStates
        {
            get
            {
                return _TillerStates;
            }
        }


        public static VarInfo GrossPhotosynthesis
        {
            get
            {
                return _GrossPhotosynthesis;
            }
        }


        public static VarInfo MaintenanceRespiration
        {
            get
            {
                return _MaintenanceRespiration;
            }
        }


        public static VarInfo TotMaxTillerPopulation
        {
            get
            {
                return _TotMaxTillerPopulation;
            }
        }


        /// <summary>
        /// This is the first of the descriptors whose value type name is "Integer"; there are
        /// twelve in all. Their bounds and defaults are still written as double literals, for
        /// example 1.00E+01 for 10.
        /// </summary>
        public static VarInfo MaxNumOfGreenLeaves
        {
            get
            {
                return _MaxNumOfGreenLeaves;
            }
        }


        public static VarInfo TotalNumOfLeaves
        {
            get
            {
                return _TotalNumOfLeaves;
            }
        }


        public static VarInfo NumOfNoMoreExpandingLeaves
        {
            get
            {
                return _NumOfNoMoreExpandingLeaves;
            }
        }


        public static VarInfo NumOfExpandingLeaves
        {
            get
            {
                return _NumOfExpandingLeaves;
            }
        }


        public static VarInfo NumOfDeadLeaves
        {
            get
            {
                return _NumOfDeadLeaves;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1.00E+01, which is 10, with a default of 2 in "m2 m-2". The total
        /// leaf area index descriptor below uses 0 to 20 with a default of 5 in the same units.
        /// </summary>
        public static VarInfo GreenLeafAreaIndex
        {
            get
            {
                return _GreenLeafAreaIndex;
            }
        }


        public static VarInfo TotalLeafAreaIndex
        {
            get
            {
                return _TotalLeafAreaIndex;
            }
        }


        /// <summary>
        /// Integer-typed, with bounds of 0 to 1000 and a default of 1.40E+01, which is 14.
        /// </summary>
        public static VarInfo NumOfTillersRepresentedingCohort
        {
            get
            {
                return _NumOfTillersRepresentedingCohort;
            }
        }


        public static VarInfo ThermalTimeForLeavesEmission
        {
            get
            {
                return _ThermalTimeForLeavesEmission;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1.00E+02, which is 100, in "m", with a default of 5. CanopyHeight
        /// uses the same default but an upper bound of 50.
        /// </summary>
        public static VarInfo StalkHeight
        {
            get
            {
                return _StalkHeight;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1.00E+05, which is 100000, in "cm2", with a default of 100.
        /// </summary>
        public static VarInfo LeafAreaMax
        {
            get
            {
                return _LeafAreaMax;
            }
        }


        public static VarInfo MaxLeafLength
        {
            get
            {
                return _MaxLeafLength;
            }
        }


        public static VarInfo MaxLeafWidth
        {
            get
            {
                return _MaxLeafWidth;
            }
        }


        public static VarInfo LeafLength
        {
            get
            {
                return _LeafLength;
            }
        }


        public static VarInfo LeafWidth
        {
            get
            {
                return _LeafWidth;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1000 in "cm2", with a default of 5.00E+00, which is 5.
        /// </summary>
        public static VarInfo LeafArea
        {
            get
            {
                return _LeafArea;
            }
        }


        public static VarInfo NumOfNoMoreExpandingGreenLeaves
        {
            get
            {
                return _NumOfNoMoreExpandingGreenLeaves;
            }
        }


        public static VarInfo TotalNumOfGreenLeaves
        {
            get
            {
                return _TotalNumOfGreenLeaves;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1.00E+06, which is 1000000, in "cm2", with a default of 2.00E+04,
        /// which is 20000. The total-area counterpart has the same bounds and a default of 50000.
        /// </summary>
        public static VarInfo GreenLeafAreaPerTiller
        {
            get
            {
                return _GreenLeafAreaPerTiller;
            }
        }


        public static VarInfo TotalLeafAreaPerTiller
        {
            get
            {
                return _TotalLeafAreaPerTiller;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 100 in "m", with a default of 6.00E+00, which is 6.
        /// </summary>
        public static VarInfo StalkHeightIncludingHighestTotalExpandedLeaf
        {
            get
            {
                return _StalkHeightIncludingHighestTotalExpandedLeaf;
            }
        }


        public static VarInfo LengthOfHighestTotalExpandedLeaf
        {
            get
            {
                return _LengthOfHighestTotalExpandedLeaf;
            }
        }


        public static VarInfo RootDepth
        {
            get
            {
                return _RootDepth;
            }
        }


        /// <summary>
        /// This is the only descriptor whose value type name is "ListDouble". Its bounds, 0 to 5,
        /// and its default, 3, are single numbers and say nothing about the length of the list.
        /// </summary>
        public static VarInfo RootLengthDensity
        {
            get
            {
                return _RootLengthDensity;
            }
        }


        public static VarInfo ThermalTimeForTillerDevelopment
        {
            get
            {
                return _ThermalTimeForTillerDevelopment;
            }
        }


        public static VarInfo ThermalTimeForStalkElongation
        {
            get
            {
                return _ThermalTimeForStalkElongation;
            }
        }


        public static VarInfo NonStalkDryMass
        {
            get
            {
                return _NonStalkDryMass;
            }
        }


        /// <summary>
        /// Its default of 0 equals its lower bound, and its upper bound is 10000 in thermal time
        /// units.
        /// </summary>
        public static VarInfo ThermalTimeToEmergence
        {
            get
            {
                return _ThermalTimeToEmergence;
            }
        }


        public static VarInfo StalkStructuralMass
        {
            get
            {
                return _StalkStructuralMass;
            }
        }


        /// <summary>
        /// Integer-typed, with bounds of 0 to 5.00E+01, which is 50, and a default of 1.
        /// </summary>
        public static VarInfo NumOfDeadLeavesOnThePrimaryTiller
        {
            get
            {
                return _NumOfDeadLeavesOnThePrimaryTiller;
            }
        }


        public static VarInfo NumOfNoMoreExpandingLeavesOnThePrimaryTiller
        {
            get
            {
                return _NumOfNoMoreExpandingLeavesOnThePrimaryTiller;
            }
        }


        public static VarInfo ThermalTimeForWaterStressRecovery
        {
            get
            {
                return _ThermalTimeForWaterStressRecovery;
            }
        }


        public static VarInfo StalkFreshMass
        {
            get
            {
                return _StalkFreshMass;
            }
        }


        /// <summary>
        /// Bounds run from 0 to 1 with a default of 0. The light interception score below uses the
        /// same range, default and "unitless" units.
        /// </summary>
        public static VarInfo LodgingDamageScoreOnPhotosynthesis
        {
            get
            {
                return _LodgingDamageScoreOnPhotosynthesis;
            }
        }


        public static VarInfo LodgingDamageScoreOnLightInterception
        {
            get
            {
                return _LodgingDamageScoreOnLightInterception;
            }
        }


        public static VarInfo TrashDryMass
        {
            get
            {
                return _TrashDryMass;
            }
        }


        public static VarInfo TopsDryMass
        {
            get
            {
                return _TopsDryMass;
            }
        }


        /// <summary>
        /// Integer-typed, with bounds of 0 to 6.00E+01, which is 60, and a default of 2.00E+01,
        /// which is 20.
        /// </summary>
        public static VarInfo TotalNumberOfLeavesOnPrimaryTiller
        {
            get
            {
                return _TotalNumberOfLeavesOnPrimaryTiller;
            }
        }


        /// <summary>
        /// The last descriptor in the catalogue: Integer-typed, with bounds of 0 to 2.00E+02, which
        /// is 200, and a default of 1.
        /// </summary>
        public static VarInfo TotalNumberOfCohorts
        {
            get
            {
                return _TotalNumberOfCohorts;
            }
        }


        /// <summary>
        /// Fills the descriptors in a fixed sequence of blocks, one block per field. It is private
        /// and called only from the static constructor, so it runs once per application domain. No
        /// block reads another descriptor; each assigns only literals and the result of one type
        /// lookup, so blocks can be reordered without changing any result.
        /// </summary>
        private static void DescribeVariables()
        {

                // The Name string repeats the field name without its leading underscore. Nothing
                // in this method checks that MinValue ≤ DefaultValue ≤ MaxValue. Here 0 ≤ 5 ≤ 20
                // holds, and that order must be kept by hand when any of the three numbers
                // changes.
                _ConversionEfficiency.Name = "ConversionEfficiency";
                _ConversionEfficiency.Description = "PAR Conversion efficiency";
                // Numbers are written in scientific notation: 2.00E+01 is 20, 0.00E+00 is 0 and
                // 5.00E+00 is 5.
                _ConversionEfficiency.MaxValue = 2.00E+01;

                _ConversionEfficiency.MinValue = 0.00E+00;
                _ConversionEfficiency.DefaultValue = 5.00E+00;
                _ConversionEfficiency.Units = "g MJ-1";
                _ConversionEfficiency.URL = "http://";
                // The value type is fetched by its name string, so the text has to match a name
                // that VarInfoValueTypes knows. Fifty-one of the sixty-four blocks use "Double",
                // twelve use "Integer" and one uses "ListDouble".
                _ConversionEfficiency.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _ReferenceRootLengthDensity.Name = "ReferenceRootLengthDensity";
                _ReferenceRootLengthDensity.Description = "Reference root length density";
                _ReferenceRootLengthDensity.MaxValue = 1.00E+03;

                _ReferenceRootLengthDensity.MinValue = 0.00E+00;
                // A default of 1.00E+02, which is 100, lies within the bounds of 0 to 1000.
                _ReferenceRootLengthDensity.DefaultValue = 1.00E+02;
                _ReferenceRootLengthDensity.Units = "unitless";
                _ReferenceRootLengthDensity.URL = "http://";
                _ReferenceRootLengthDensity.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StressDays.Name = "StressDays";
                _StressDays.Description = "Number of stress days ";
                _StressDays.MaxValue = 1.00E+03;

                _StressDays.MinValue = 0.00E+00;
                // A default of 2.50E+01, which is 25, lies within 0 to 1000.
                _StressDays.DefaultValue = 2.50E+01;
                _StressDays.Units = "unitless";
                _StressDays.URL = "http://";
                _StressDays.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _PlantExtractableSoilWater.Name = "PlantExtractableSoilWater";
                _PlantExtractableSoilWater.Description = "Plant extractable soil water";
                _PlantExtractableSoilWater.MaxValue = 1.00E+03;

                _PlantExtractableSoilWater.MinValue = 0.00E+00;
                // A default of 8.00E+01, which is 80, in "mm" lies within 0 to 1000.
                _PlantExtractableSoilWater.DefaultValue = 8.00E+01;
                _PlantExtractableSoilWater.Units = "mm";
                _PlantExtractableSoilWater.URL = "http://";
                _PlantExtractableSoilWater.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TotalBiomass.Name = "TotalBiomass";
                _TotalBiomass.Description = "Total biomass";
                _TotalBiomass.MaxValue = 1.00E+05;

                _TotalBiomass.MinValue = 0.00E+00;
                _TotalBiomass.DefaultValue = 1.00E+02;
                _TotalBiomass.Units = "t ha-1";
                _TotalBiomass.URL = "http://";
                _TotalBiomass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _InterceptedPAR.Name = "InterceptedPAR";
                _InterceptedPAR.Description = "Intercepted photosynthetically active radiation";
                // The upper bound 5.00E+03 is 5000, and the default 5.00E+02 is 500, in "MJ ha-1".
                _InterceptedPAR.MaxValue = 5.00E+03;

                _InterceptedPAR.MinValue = 0.00E+00;
                _InterceptedPAR.DefaultValue = 5.00E+02;
                _InterceptedPAR.Units = "MJ ha-1";
                _InterceptedPAR.URL = "http://";
                _InterceptedPAR.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _ThermalTimeFromPlantingOrRatooning.Name = "ThermalTimeFromPlantingOrRatooning";
                _ThermalTimeFromPlantingOrRatooning.Description = "Thermal time from planting or vegetative revival (if ratoon crop) for crop emergence";
                _ThermalTimeFromPlantingOrRatooning.MaxValue = 4.00E+04;

                _ThermalTimeFromPlantingOrRatooning.MinValue = 0.00E+00;
                // The default equals the lower bound of 0, so a value left at its default sits at
                // the bottom of the range 0 to 40000.
                _ThermalTimeFromPlantingOrRatooning.DefaultValue = 0.00E+00;
                _ThermalTimeFromPlantingOrRatooning.Units = "°C day";
                _ThermalTimeFromPlantingOrRatooning.URL = "http://";
                _ThermalTimeFromPlantingOrRatooning.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _AerialDryMass.Name = "AerialDryMass";
                _AerialDryMass.Description = "Aerial dry mass";
                _AerialDryMass.MaxValue = 1.00E+03;

                _AerialDryMass.MinValue = 0.00E+00;
                _AerialDryMass.DefaultValue = 1.00E+01;
                _AerialDryMass.Units = "t ha-1";
                _AerialDryMass.URL = "http://";
                _AerialDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkDryMass.Name = "StalkDryMass";
                _StalkDryMass.Description = "Stalk dry mass";
                _StalkDryMass.MaxValue = 1.00E+03;

                _StalkDryMass.MinValue = 0.00E+00;
                // A default of 8.00E+00, which is 8, in "t ha-1" lies within 0 to 1000.
                _StalkDryMass.DefaultValue = 8.00E+00;
                _StalkDryMass.Units = "t ha-1";
                _StalkDryMass.URL = "http://";
                _StalkDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _RootBiomass.Name = "RootBiomass";
                _RootBiomass.Description = "Converting daily biomass increments roots";
                _RootBiomass.MaxValue = 1.00E+03;

                _RootBiomass.MinValue = 0.00E+00;
                _RootBiomass.DefaultValue = 1.00E+00;
                _RootBiomass.Units = "t ha-1";
                _RootBiomass.URL = "http://";
                _RootBiomass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _PlantElongation.Name = "PlantElongation";
                _PlantElongation.Description = "Plant elongation";
                _PlantElongation.MaxValue = 1.00E+04;

                _PlantElongation.MinValue = 0.00E+00;
                _PlantElongation.DefaultValue = 1.00E+01;
                _PlantElongation.Units = "cm";
                _PlantElongation.URL = "http://";
                _PlantElongation.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _PotentialRootWaterUptake.Name = "PotentialRootWaterUptake";
                _PotentialRootWaterUptake.Description = "Potential root water uptake";
                _PotentialRootWaterUptake.MaxValue = 1.00E+03;

                _PotentialRootWaterUptake.MinValue = 0.00E+00;
                _PotentialRootWaterUptake.DefaultValue = 5.00E+01;
                _PotentialRootWaterUptake.Units = "mm";
                _PotentialRootWaterUptake.URL = "http://";
                _PotentialRootWaterUptake.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _MaximumTranspiration.Name = "MaximumTranspiration";
                _MaximumTranspiration.Description = "Maximum loss of water from the aerial parts of the plant in the form of water vapour";
                _MaximumTranspiration.MaxValue = 5.00E+03;

                _MaximumTranspiration.MinValue = 0.00E+00;
                _MaximumTranspiration.DefaultValue = 1.00E+02;
                // The upper bound is 5.00E+03, which is 5000, with a default of 100 in "mm day-1".
                // These are the only units in the catalogue given per day.
                _MaximumTranspiration.Units = "mm day-1";
                _MaximumTranspiration.URL = "http://";
                _MaximumTranspiration.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _GrowthRespiration.Name = "GrowthRespiration";
                _GrowthRespiration.Description = "Amount of carbohydrates respired in processes that result in a net gain in plant biomass";
                // The upper bound is 2.00E+02, which is 200, with a default of 5 in "t ha-1".
                _GrowthRespiration.MaxValue = 2.00E+02;

                _GrowthRespiration.MinValue = 0.00E+00;
                _GrowthRespiration.DefaultValue = 5.00E+00;
                _GrowthRespiration.Units = "t ha-1";
                _GrowthRespiration.URL = "http://";
                _GrowthRespiration.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TillerPopulation.Name = "TillerPopulation";
                _TillerPopulation.Description = "Number of tillers per hectar, depending on plant density";
                // The upper bound is 1.00E+04, which is 10000, with a default of 2.50E+02, which
                // is 250.
                _TillerPopulation.MaxValue = 1.00E+04;

                _TillerPopulation.MinValue = 0.00E+00;
                _TillerPopulation.DefaultValue = 2.50E+02;
                _TillerPopulation.Units = "tiller ha-1";
                _TillerPopulation.URL = "http://";
                _TillerPopulation.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _CanopyHeight.Name = "CanopyHeight";
                _CanopyHeight.Description = "Height of the primary tiller";
                // The upper bound is 5.00E+01, which is 50, in "m", with a default of 5.
                _CanopyHeight.MaxValue = 5.00E+01;

                _CanopyHeight.MinValue = 0.00E+00;
                _CanopyHeight.DefaultValue = 5.00E+00;
                _CanopyHeight.Units = "m";
                _CanopyHeight.URL = "http://";
                _CanopyHeight.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _NonStalkAerialDryMass.Name = "NonStalkAerialDryMass";
                _NonStalkAerialDryMass.Description = "Non stalk above ground dry mass";
                _NonStalkAerialDryMass.MaxValue = 1.00E+03;

                _NonStalkAerialDryMass.MinValue = 0.00E+00;
                _NonStalkAerialDryMass.DefaultValue = 2.00E+01;
                _NonStalkAerialDryMass.Units = "t ha-1";
                _NonStalkAerialDryMass.URL = "http://";
                _NonStalkAerialDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkSucroseContent.Name = "StalkSucroseContent";
                _StalkSucroseContent.Description = "Sucrose content (percentage) in stalk dry biomass";
                // The upper bound is 1.00E+00, which is 1, making this one of the narrowest ranges
                // in the catalogue, together with the two lodging scores.
                _StalkSucroseContent.MaxValue = 1.00E+00;

                _StalkSucroseContent.MinValue = 0.00E+00;
                _StalkSucroseContent.DefaultValue = 0.00E+00;
                _StalkSucroseContent.Units = "t t-1";
                _StalkSucroseContent.URL = "http://";
                _StalkSucroseContent.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TotalStalkMass.Name = "TotalStalkMass";
                _TotalStalkMass.Description = "Cumulative dry mass of stalks";
                _TotalStalkMass.MaxValue = 1.00E+03;

                _TotalStalkMass.MinValue = 0.00E+00;
                _TotalStalkMass.DefaultValue = 1.00E+02;
                _TotalStalkMass.Units = "t ha-1";
                _TotalStalkMass.URL = "http://";
                _TotalStalkMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkSucroseMass.Name = "StalkSucroseMass";
                _StalkSucroseMass.Description = "Sucrose mass stored in the stalks";
                // The upper bound is 7.00E+01, which is 70, in "t ha-1", and the default is 0.
                _StalkSucroseMass.MaxValue = 7.00E+01;

                _StalkSucroseMass.MinValue = 0.00E+00;
                _StalkSucroseMass.DefaultValue = 0.00E+00;
                _StalkSucroseMass.Units = "t ha-1";
                _StalkSucroseMass.URL = "http://";
                _StalkSucroseMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _ActualStructuralSink.Name = "ActualStructuralSink ";
                _ActualStructuralSink.Description = "Actual structural stalk mass";
                _ActualStructuralSink.MaxValue = 1.00E+03;

                _ActualStructuralSink.MinValue = 0.00E+00;
                _ActualStructuralSink.DefaultValue = 7.00E+01;
                _ActualStructuralSink.Units = "t ha-1";
                _ActualStructuralSink.URL = "http://";
                _ActualStructuralSink.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TillerStates.Name = "TillerStates";
                _TillerStates.Description = "All variables describing the tiller within the population";
                _TillerStates.MaxValue = 0.00E+00;

                _TillerStates.MinValue = 0.00E+00;
                _TillerStates.DefaultValue = 0.00E+00;
                _TillerStates.Units = "unitless";
                _TillerStates.URL = "http://";
                _TillerStates.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _GrossPhotosynthesis.Name = "GrossPhotosynthesis";
                _GrossPhotosynthesis.Description = "Gross photosynthesis";
                _GrossPhotosynthesis.MaxValue = 1.00E+03;

                _GrossPhotosynthesis.MinValue = 0.00E+00;
                _GrossPhotosynthesis.DefaultValue = 5.00E+01;
                _GrossPhotosynthesis.Units = "t ha-1";
                _GrossPhotosynthesis.URL = "http://";
                _GrossPhotosynthesis.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _MaintenanceRespiration.Name = "MaintenanceRespiration";
                _MaintenanceRespiration.Description = "Maintenance respiration ";
                _MaintenanceRespiration.MaxValue = 1.00E+03;

                _MaintenanceRespiration.MinValue = 0.00E+00;
                _MaintenanceRespiration.DefaultValue = 5.00E+00;
                _MaintenanceRespiration.Units = "t ha-1";
                _MaintenanceRespiration.URL = "http://";
                _MaintenanceRespiration.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TotMaxTillerPopulation.Name = "TotMaxTillerPopulation";
                _TotMaxTillerPopulation.Description = "Total maximum tiller population in a hectare";
                // The upper bound is 5.00E+01, which is 50, with a default of 1.00E+01, which is
                // 10, in "tiller m-2".
                _TotMaxTillerPopulation.MaxValue = 5.00E+01;

                _TotMaxTillerPopulation.MinValue = 0.00E+00;
                _TotMaxTillerPopulation.DefaultValue = 1.00E+01;
                _TotMaxTillerPopulation.Units = "tiller m-2";
                _TotMaxTillerPopulation.URL = "http://";
                _TotMaxTillerPopulation.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _MaxNumOfGreenLeaves.Name = "MaxNumOfGreenLeaves";
                _MaxNumOfGreenLeaves.Description = "Maximum number of green leaves per tiller";
                _MaxNumOfGreenLeaves.MaxValue = 1.00E+03;

                _MaxNumOfGreenLeaves.MinValue = 0.00E+00;
                _MaxNumOfGreenLeaves.DefaultValue = 1.00E+01;
                _MaxNumOfGreenLeaves.Units = "unitless";
                _MaxNumOfGreenLeaves.URL = "http://";
                // The first "Integer" lookup. The bounds 0 to 1000 and the default 10 are still
                // stored as doubles.
                _MaxNumOfGreenLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _TotalNumOfLeaves.Name = "TotalNumOfLeaves";
                _TotalNumOfLeaves.Description = "Total number of leaves per tiller";
                _TotalNumOfLeaves.MaxValue = 1.00E+03;

                _TotalNumOfLeaves.MinValue = 0.00E+00;
                _TotalNumOfLeaves.DefaultValue = 2.00E+01;
                _TotalNumOfLeaves.Units = "unitless";
                _TotalNumOfLeaves.URL = "http://";
                _TotalNumOfLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _NumOfNoMoreExpandingLeaves.Name = "NumOfNoMoreExpandingLeaves";
                _NumOfNoMoreExpandingLeaves.Description = "Number of totally expanded leaves (dead or alive)";
                _NumOfNoMoreExpandingLeaves.MaxValue = 1.00E+03;

                _NumOfNoMoreExpandingLeaves.MinValue = 0.00E+00;
                // A default of 1.20E+01, which is 12, lies within 0 to 1000.
                _NumOfNoMoreExpandingLeaves.DefaultValue = 1.20E+01;
                _NumOfNoMoreExpandingLeaves.Units = "unitless";
                _NumOfNoMoreExpandingLeaves.URL = "http://";
                _NumOfNoMoreExpandingLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _NumOfExpandingLeaves.Name = "NumOfExpandingLeaves";
                _NumOfExpandingLeaves.Description = "Number of expanding leaves";
                _NumOfExpandingLeaves.MaxValue = 1.00E+03;

                _NumOfExpandingLeaves.MinValue = 0.00E+00;
                // A default of 1.30E+01, which is 13, lies within 0 to 1000.
                _NumOfExpandingLeaves.DefaultValue = 1.30E+01;
                _NumOfExpandingLeaves.Units = "unitless";
                _NumOfExpandingLeaves.URL = "http://";
                _NumOfExpandingLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _NumOfDeadLeaves.Name = "NumOfDeadLeaves";
                _NumOfDeadLeaves.Description = "Number of dead leaves";
                // The upper bound here is 1.00E+04, which is 10000, ten times that of the
                // neighbouring leaf counts; the default is 1.50E+01, which is 15.
                _NumOfDeadLeaves.MaxValue = 1.00E+04;

                _NumOfDeadLeaves.MinValue = 0.00E+00;
                _NumOfDeadLeaves.DefaultValue = 1.50E+01;
                _NumOfDeadLeaves.Units = "unitless";
                _NumOfDeadLeaves.URL = "http://";
                _NumOfDeadLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _GreenLeafAreaIndex.Name = "GreenLeafAreaIndex";
                _GreenLeafAreaIndex.Description = "Green leaf area index";
                _GreenLeafAreaIndex.MaxValue = 1.00E+01;

                _GreenLeafAreaIndex.MinValue = 0.00E+00;
                // A default of 2 lies within 0 to 10 in "m2 m-2".
                _GreenLeafAreaIndex.DefaultValue = 2.00E+00;
                _GreenLeafAreaIndex.Units = "m2 m-2";
                _GreenLeafAreaIndex.URL = "http://";
                _GreenLeafAreaIndex.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TotalLeafAreaIndex.Name = "TotalLeafAreaIndex";
                _TotalLeafAreaIndex.Description = "Total leaf area index";
                _TotalLeafAreaIndex.MaxValue = 2.00E+01;

                _TotalLeafAreaIndex.MinValue = 0.00E+00;
                _TotalLeafAreaIndex.DefaultValue = 5.00E+00;
                _TotalLeafAreaIndex.Units = "m2 m-2";
                _TotalLeafAreaIndex.URL = "http://";
                _TotalLeafAreaIndex.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _NumOfTillersRepresentedingCohort.Name = "NumOfTillersRepresentedingCohort";
                _NumOfTillersRepresentedingCohort.Description = "Total number of tillers represented by the object 'tiller' of uniform properties";
                _NumOfTillersRepresentedingCohort.MaxValue = 1.00E+03;

                _NumOfTillersRepresentedingCohort.MinValue = 0.00E+00;
                // A default of 1.40E+01, which is 14, lies within 0 to 1000.
                _NumOfTillersRepresentedingCohort.DefaultValue = 1.40E+01;
                _NumOfTillersRepresentedingCohort.Units = "unitless";
                _NumOfTillersRepresentedingCohort.URL = "http://";
                _NumOfTillersRepresentedingCohort.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _ThermalTimeForLeavesEmission.Name = "ThermalTimeForLeavesEmission";
                _ThermalTimeForLeavesEmission.Description = "Cumulated thermal time for leaves emission for each tiller";
                _ThermalTimeForLeavesEmission.MaxValue = 1.00E+04;

                _ThermalTimeForLeavesEmission.MinValue = 0.00E+00;
                _ThermalTimeForLeavesEmission.DefaultValue = 2.50E+02;
                _ThermalTimeForLeavesEmission.Units = "°C day";
                _ThermalTimeForLeavesEmission.URL = "http://";
                _ThermalTimeForLeavesEmission.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkHeight.Name = "StalkHeight";
                _StalkHeight.Description = "Height of the tiller";
                _StalkHeight.MaxValue = 1.00E+02;

                _StalkHeight.MinValue = 0.00E+00;
                _StalkHeight.DefaultValue = 5.00E+00;
                _StalkHeight.Units = "m";
                _StalkHeight.URL = "http://";
                _StalkHeight.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LeafAreaMax.Name = "LeafAreaMax";
                _LeafAreaMax.Description = "Maximum leaf area";
                // The upper bound is 1.00E+05, which is 100000, in "cm2", with a default of 100.
                _LeafAreaMax.MaxValue = 1.00E+05;

                _LeafAreaMax.MinValue = 0.00E+00;
                _LeafAreaMax.DefaultValue = 1.00E+02;
                _LeafAreaMax.Units = "cm2";
                _LeafAreaMax.URL = "http://";
                _LeafAreaMax.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _MaxLeafLength.Name = "MaxLeafLength";
                _MaxLeafLength.Description = "Maximum leaf length";
                _MaxLeafLength.MaxValue = 1.00E+05;

                _MaxLeafLength.MinValue = 0.00E+00;
                // A default of 1.00E+03, which is 1000, in "cm" lies within 0 to 100000.
                _MaxLeafLength.DefaultValue = 1.00E+03;
                _MaxLeafLength.Units = "cm";
                _MaxLeafLength.URL = "http://";
                _MaxLeafLength.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _MaxLeafWidth.Name = "MaxLeafWidth";
                _MaxLeafWidth.Description = "Maximum leaf width";
                _MaxLeafWidth.MaxValue = 1.00E+05;

                _MaxLeafWidth.MinValue = 0.00E+00;
                _MaxLeafWidth.DefaultValue = 1.00E+02;
                _MaxLeafWidth.Units = "cm";
                _MaxLeafWidth.URL = "http://";
                _MaxLeafWidth.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LeafLength.Name = "LeafLength";
                _LeafLength.Description = "Leaf Length";
                _LeafLength.MaxValue = 1.00E+04;

                _LeafLength.MinValue = 0.00E+00;
                _LeafLength.DefaultValue = 1.00E+02;
                _LeafLength.Units = "cm";
                _LeafLength.URL = "http://";
                _LeafLength.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LeafWidth.Name = "LeafWidth";
                _LeafWidth.Description = "Leaf Width";
                _LeafWidth.MaxValue = 1.00E+05;

                _LeafWidth.MinValue = 0.00E+00;
                _LeafWidth.DefaultValue = 1.00E+03;
                _LeafWidth.Units = "cm";
                _LeafWidth.URL = "http://";
                _LeafWidth.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LeafArea.Name = "LeafArea";
                _LeafArea.Description = "Leaf Area";
                _LeafArea.MaxValue = 1.00E+03;

                _LeafArea.MinValue = 0.00E+00;
                _LeafArea.DefaultValue = 5.00E+00;
                _LeafArea.Units = "cm2";
                _LeafArea.URL = "http://";
                _LeafArea.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _NumOfNoMoreExpandingGreenLeaves.Name = "NumOfNoMoreExpandingGreenLeaves";
                _NumOfNoMoreExpandingGreenLeaves.Description = "Number of totally expanded green leaves";
                _NumOfNoMoreExpandingGreenLeaves.MaxValue = 1.00E+03;

                _NumOfNoMoreExpandingGreenLeaves.MinValue = 0.00E+00;
                // A default of 1.10E+01, which is 11, lies within 0 to 1000.
                _NumOfNoMoreExpandingGreenLeaves.DefaultValue = 1.10E+01;
                _NumOfNoMoreExpandingGreenLeaves.Units = "unitless";
                _NumOfNoMoreExpandingGreenLeaves.URL = "http://";
                _NumOfNoMoreExpandingGreenLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _TotalNumOfGreenLeaves.Name = "TotalNumOfGreenLeaves";
                _TotalNumOfGreenLeaves.Description = "Total number of green leaves per tiller";
                _TotalNumOfGreenLeaves.MaxValue = 1.00E+03;

                _TotalNumOfGreenLeaves.MinValue = 0.00E+00;
                _TotalNumOfGreenLeaves.DefaultValue = 1.40E+01;
                _TotalNumOfGreenLeaves.Units = "unitless";
                _TotalNumOfGreenLeaves.URL = "http://";
                _TotalNumOfGreenLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _GreenLeafAreaPerTiller.Name = "GreenLeafAreaPerTiller";
                _GreenLeafAreaPerTiller.Description = "Green leaf area/tiller";
                // The upper bound is 1.00E+06, which is 1000000, the largest in the catalogue,
                // with a default of 2.00E+04, which is 20000.
                _GreenLeafAreaPerTiller.MaxValue = 1.00E+06;

                _GreenLeafAreaPerTiller.MinValue = 0.00E+00;
                _GreenLeafAreaPerTiller.DefaultValue = 2.00E+04;
                _GreenLeafAreaPerTiller.Units = "cm2";
                _GreenLeafAreaPerTiller.URL = "http://";
                _GreenLeafAreaPerTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TotalLeafAreaPerTiller.Name = "TotalLeafAreaPerTiller";
                _TotalLeafAreaPerTiller.Description = "Total leaf area/tiller";
                _TotalLeafAreaPerTiller.MaxValue = 1.00E+06;

                _TotalLeafAreaPerTiller.MinValue = 0.00E+00;
                _TotalLeafAreaPerTiller.DefaultValue = 5.00E+04;
                _TotalLeafAreaPerTiller.Units = "cm2";
                _TotalLeafAreaPerTiller.URL = "http://";
                _TotalLeafAreaPerTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkHeightIncludingHighestTotalExpandedLeaf.Name = "StalkHeightIncludingHighestTotalExpandedLeaf";
                _StalkHeightIncludingHighestTotalExpandedLeaf.Description = "Stalk height including the youngest total expanding leaf";
                _StalkHeightIncludingHighestTotalExpandedLeaf.MaxValue = 1.00E+02;

                _StalkHeightIncludingHighestTotalExpandedLeaf.MinValue = 0.00E+00;
                // A default of 6.00E+00, which is 6, in "m" lies within 0 to 100.
                _StalkHeightIncludingHighestTotalExpandedLeaf.DefaultValue = 6.00E+00;
                _StalkHeightIncludingHighestTotalExpandedLeaf.Units = "m";
                _StalkHeightIncludingHighestTotalExpandedLeaf.URL = "http://";
                _StalkHeightIncludingHighestTotalExpandedLeaf.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LengthOfHighestTotalExpandedLeaf.Name = "LengthOfHighestTotalExpandedLeaf";
                _LengthOfHighestTotalExpandedLeaf.Description = "Length of highest total expanded leaf";
                _LengthOfHighestTotalExpandedLeaf.MaxValue = 1.00E+04;

                _LengthOfHighestTotalExpandedLeaf.MinValue = 0.00E+00;
                _LengthOfHighestTotalExpandedLeaf.DefaultValue = 5.00E+01;
                _LengthOfHighestTotalExpandedLeaf.Units = "cm";
                _LengthOfHighestTotalExpandedLeaf.URL = "http://";
                _LengthOfHighestTotalExpandedLeaf.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _RootDepth.Name = "RootDepth";
                _RootDepth.Description = "Depth of the plant root";
                _RootDepth.MaxValue = 2.00E+02;

                _RootDepth.MinValue = 0.00E+00;
                _RootDepth.DefaultValue = 5.00E+01;
                _RootDepth.Units = "cm";
                _RootDepth.URL = "http://";
                _RootDepth.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _RootLengthDensity.Name = "RootLengthDensity";
                _RootLengthDensity.Description = "Root length density in each soil layer";
                _RootLengthDensity.MaxValue = 5.00E+00;

                _RootLengthDensity.MinValue = 0.00E+00;
                _RootLengthDensity.DefaultValue = 3.00E+00;
                _RootLengthDensity.Units = "cm cm-3";
                _RootLengthDensity.URL = "http://";
                // The one "ListDouble" lookup. The scalar bounds set above are the only range
                // information this descriptor carries.
                _RootLengthDensity.ValueType = VarInfoValueTypes.GetInstanceForName("ListDouble");

                _ThermalTimeForTillerDevelopment.Name = "ThermalTimeForTillerDevelopment";
                _ThermalTimeForTillerDevelopment.Description = "Cumulated thermal time after emergence (for tiller development)";
                _ThermalTimeForTillerDevelopment.MaxValue = 1.00E+04;

                _ThermalTimeForTillerDevelopment.MinValue = 0.00E+00;
                // The default is 0, the lower bound, and the upper bound is 10000.
                _ThermalTimeForTillerDevelopment.DefaultValue = 0.00E+00;
                _ThermalTimeForTillerDevelopment.Units = "�C day";
                _ThermalTimeForTillerDevelopment.URL = "http://";
                _ThermalTimeForTillerDevelopment.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _ThermalTimeForStalkElongation.Name = "ThermalTimeForStalkElongation";
                _ThermalTimeForStalkElongation.Description = "Cumulated thermal time after emergence (for stalk elongation) ";
                _ThermalTimeForStalkElongation.MaxValue = 1.00E+04;

                _ThermalTimeForStalkElongation.MinValue = 0.00E+00;
                _ThermalTimeForStalkElongation.DefaultValue = 0.00E+00;
                _ThermalTimeForStalkElongation.Units = "�C day";
                _ThermalTimeForStalkElongation.URL = "http://";
                _ThermalTimeForStalkElongation.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _NonStalkDryMass.Name = "NonStalkDryMass";
                _NonStalkDryMass.Description = "Non stalk (trash and tops) dry mass";
                // The upper bound is 1.00E+02, which is 100, in "t ha-1", and the default is 0.
                _NonStalkDryMass.MaxValue = 1.00E+02;

                _NonStalkDryMass.MinValue = 0.00E+00;
                _NonStalkDryMass.DefaultValue = 0.00E+00;
                _NonStalkDryMass.Units = "t ha-1";
                _NonStalkDryMass.URL = "http://";
                _NonStalkDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _ThermalTimeToEmergence.Name = "ThermalTimeToEmergence";
                _ThermalTimeToEmergence.Description = "Cumulated thermal time";
                _ThermalTimeToEmergence.MaxValue = 1.00E+04;

                _ThermalTimeToEmergence.MinValue = 0.00E+00;
                _ThermalTimeToEmergence.DefaultValue = 0.00E+00;
                _ThermalTimeToEmergence.Units = "�C day";
                _ThermalTimeToEmergence.URL = "http://";
                _ThermalTimeToEmergence.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkStructuralMass.Name = "StalkStructuralMass";
                _StalkStructuralMass.Description = "Non-sucrose mass of the stalks";
                _StalkStructuralMass.MaxValue = 1.00E+02;

                _StalkStructuralMass.MinValue = 0.00E+00;
                _StalkStructuralMass.DefaultValue = 0.00E+00;
                _StalkStructuralMass.Units = "t ha-1";
                _StalkStructuralMass.URL = "http://";
                _StalkStructuralMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _NumOfDeadLeavesOnThePrimaryTiller.Name = "NumOfDeadLeavesOnThePrimaryTiller";
                _NumOfDeadLeavesOnThePrimaryTiller.Description = "Number of dead leaves on the primary tiller";
                // The upper bound is 5.00E+01, which is 50, and the default is 1.
                _NumOfDeadLeavesOnThePrimaryTiller.MaxValue = 5.00E+01;

                _NumOfDeadLeavesOnThePrimaryTiller.MinValue = 0.00E+00;
                _NumOfDeadLeavesOnThePrimaryTiller.DefaultValue = 1.00E+00;
                _NumOfDeadLeavesOnThePrimaryTiller.Units = "unitless";
                _NumOfDeadLeavesOnThePrimaryTiller.URL = "http://";
                _NumOfDeadLeavesOnThePrimaryTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.Name = "NumOfNoMoreExpandingLeavesOnThePrimaryTiller";
                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.Description = "Number of no more expanding leaves on the primary tiller";
                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.MaxValue = 1.00E+02;

                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.MinValue = 0.00E+00;
                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.DefaultValue = 5.00E+00;
                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.Units = "unitless";
                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.URL = "http://";
                _NumOfNoMoreExpandingLeavesOnThePrimaryTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _ThermalTimeForWaterStressRecovery.Name = "ThermalTimeForWaterStressRecovery";
                _ThermalTimeForWaterStressRecovery.Description = "Cumulated thermal time for water stress recovery";
                // The upper bound is 2.00E+02, which is 200, the smallest among the thermal time
                // descriptors, and the default is 0.
                _ThermalTimeForWaterStressRecovery.MaxValue = 2.00E+02;

                _ThermalTimeForWaterStressRecovery.MinValue = 0.00E+00;
                _ThermalTimeForWaterStressRecovery.DefaultValue = 0.00E+00;
                _ThermalTimeForWaterStressRecovery.Units = "�C day";
                _ThermalTimeForWaterStressRecovery.URL = "http://";
                _ThermalTimeForWaterStressRecovery.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _StalkFreshMass.Name = "StalkFreshMass";
                _StalkFreshMass.Description = "Stalk fresh mass";
                // The upper bound is 3.00E+02, which is 300, in "t ha-1", and the default is 0.
                _StalkFreshMass.MaxValue = 3.00E+02;

                _StalkFreshMass.MinValue = 0.00E+00;
                _StalkFreshMass.DefaultValue = 0.00E+00;
                _StalkFreshMass.Units = "t ha-1";
                _StalkFreshMass.URL = "http://";
                _StalkFreshMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LodgingDamageScoreOnPhotosynthesis.Name = "LodgingDamageScoreOnPhotosynthesis";
                _LodgingDamageScoreOnPhotosynthesis.Description = "Lodging damage score effect on photosynthesis";
                // The range is 0 to 1 with a default of 0 in "unitless". The next block repeats
                // the same numbers for light interception.
                _LodgingDamageScoreOnPhotosynthesis.MaxValue = 1.00E+00;

                _LodgingDamageScoreOnPhotosynthesis.MinValue = 0.00E+00;
                _LodgingDamageScoreOnPhotosynthesis.DefaultValue = 0.00E+00;
                _LodgingDamageScoreOnPhotosynthesis.Units = "unitless";
                _LodgingDamageScoreOnPhotosynthesis.URL = "http://";
                _LodgingDamageScoreOnPhotosynthesis.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _LodgingDamageScoreOnLightInterception.Name = "LodgingDamageScoreOnLightInterception";
                _LodgingDamageScoreOnLightInterception.Description = "Lodging effect on light interception";
                _LodgingDamageScoreOnLightInterception.MaxValue = 1.00E+00;

                _LodgingDamageScoreOnLightInterception.MinValue = 0.00E+00;
                _LodgingDamageScoreOnLightInterception.DefaultValue = 0.00E+00;
                _LodgingDamageScoreOnLightInterception.Units = "unitless";
                _LodgingDamageScoreOnLightInterception.URL = "http://";
                _LodgingDamageScoreOnLightInterception.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TrashDryMass.Name = "TrashDryMass";
                _TrashDryMass.Description = "Trash amount of aerial dry mass";
                // The upper bound is 5.00E+01, which is 50, with a default of 1 in "t ha-1". The
                // tops block below uses the same figures.
                _TrashDryMass.MaxValue = 5.00E+01;

                _TrashDryMass.MinValue = 0.00E+00;
                _TrashDryMass.DefaultValue = 1.00E+00;
                _TrashDryMass.Units = "t ha-1";
                _TrashDryMass.URL = "http://";
                _TrashDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TopsDryMass.Name = "TopsDryMass";
                _TopsDryMass.Description = "Above ground non-stalk living biomass";
                _TopsDryMass.MaxValue = 5.00E+01;

                _TopsDryMass.MinValue = 0.00E+00;
                _TopsDryMass.DefaultValue = 1.00E+00;
                _TopsDryMass.Units = "t ha-1";
                _TopsDryMass.URL = "http://";
                _TopsDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

                _TotalNumberOfLeavesOnPrimaryTiller.Name = "TotalNumberOfLeavesOnPrimaryTiller";
                _TotalNumberOfLeavesOnPrimaryTiller.Description = "Total number of leaves on the primary tiller";
                // The upper bound is 6.00E+01, which is 60, and the default is 20, for an
                // Integer-typed count.
                _TotalNumberOfLeavesOnPrimaryTiller.MaxValue = 6.00E+01;

                _TotalNumberOfLeavesOnPrimaryTiller.MinValue = 0.00E+00;
                _TotalNumberOfLeavesOnPrimaryTiller.DefaultValue = 2.00E+01;
                _TotalNumberOfLeavesOnPrimaryTiller.Units = "unitless";
                _TotalNumberOfLeavesOnPrimaryTiller.URL = "http://";
                _TotalNumberOfLeavesOnPrimaryTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

                _TotalNumberOfCohorts.Name = "TotalNumberOfCohorts";
                _TotalNumberOfCohorts.Description = "Total number of tiller cohorts";
                _TotalNumberOfCohorts.MaxValue = 2.00E+02;

                _TotalNumberOfCohorts.MinValue = 0.00E+00;
                _TotalNumberOfCohorts.DefaultValue = 1.00E+00;
                _TotalNumberOfCohorts.Units = "unitless";
                _TotalNumberOfCohorts.URL = "http://";
                // The final assignment. Once it returns, the static constructor completes and
                // every getter is served from fully set descriptors.
                _TotalNumberOfCohorts.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

        }
    }
}
