using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ParametersManagement;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Container for the daily state of the sugarcane crop model. It only stores values: no
    /// property computes, validates or clamps anything. Any relation between fields, such as green
    /// leaf counts against total leaf counts, is kept only by the code that writes them.
    /// </summary>
    public class States : ICloneable, IDomainClass, IAnnotatable
    {
        // Names of properties that strategies declare as inputs or outputs.
        public const string PropertyName_ThermalTimeForTillerDevelopment = "ThermalTimeForTillerDevelopment";
        public const string PropertyName_TotMaxTillerPopulation = "TotMaxTillerPopulation";
        public const string PropertyName_TillerPopulation = "TillerPopulation";

    
        #region Class variables
        /// <summary>
        /// The field order here matches the reset order in ClearValues. Keeping the two aligned
        /// makes a missing reset easy to spot.
        /// </summary>
        private double _ConversionEfficiency;
        private double _ReferenceRootLengthDensity;
        private double _StressDays;
        private double _PlantExtractableSoilWater;
        private double _TotalBiomass;
        private double _InterceptedPAR;
        private double _ThermalTimeFromPlantingOrRatooning;
        private double _AerialDryMass;
        private double _StalkDryMass;
        private double _RootBiomass;
        private double _PlantElongation;
        private double _PotentialRootWaterUptake;
        private double _MaximumTranspiration;
        private double _GrowthRespiration;
        private double _TillerPopulation;
        private double _CanopyHeight;
        private double _NonStalkAerialDryMass;
        private double _StalkSucroseContent;
        private double _TotalStalkMass;
        private double _StalkSucroseMass;
        private double _ActualStructuralSink;
        /// <summary>
        /// Starts as an empty list, so a new instance can be filled without a null check.
        /// ClearValues keeps this guarantee, because it replaces the field with another empty list.
        /// </summary>
        private List<TillerStates> _TillerStates = new List<TillerStates>();
        private double _GrossPhotosynthesis;
        private double _MaintenanceRespiration;
        private double _TotMaxTillerPopulation;
        private int _MaxNumOfGreenLeaves;
        private int _TotalNumOfLeaves;
        private int _NumOfNoMoreExpandingLeaves;
        private int _NumOfExpandingLeaves;
        private int _NumOfDeadLeaves;
        private double _GreenLeafAreaIndex;
        private double _TotalLeafAreaIndex;
        private int _NumOfTillersRepresentedingCohort;
        private double _ThermalTimeForLeavesEmission;
        private double _StalkHeight;
        private double _LeafAreaMax;
        private double _MaxLeafLength;
        private double _MaxLeafWidth;
        private double _LeafLength;
        private double _LeafWidth;
        private double _LeafArea;
        private int _NumOfNoMoreExpandingGreenLeaves;
        private int _TotalNumOfGreenLeaves;
        private double _GreenLeafAreaPerTiller;
        private double _TotalLeafAreaPerTiller;
        private double _StalkHeightIncludingHighestTotalExpandedLeaf;
        private double _LengthOfHighestTotalExpandedLeaf;
        private double _RootDepth;
        /// <summary>
        /// Starts as an empty list, and ClearValues replaces it with another empty one. It is
        /// therefore only null if a caller assigns null through the setter.
        /// </summary>
        private List<double> _RootLengthDensity = new List<double>();
        private double _ThermalTimeForTillerDevelopment;
        private double _ThermalTimeForStalkElongation;
        private double _NonStalkDryMass;
        private double _ThermalTimeToEmergence;
        private double _StalkStructuralMass;
        private int _NumOfDeadLeavesOnThePrimaryTiller;
        private int _NumOfNoMoreExpandingLeavesOnThePrimaryTiller;
        private double _ThermalTimeForWaterStressRecovery;
        private double _StalkFreshMass;
        private double _LodgingDamageScoreOnPhotosynthesis;
        private double _LodgingDamageScoreOnLightInterception;
        private double _TrashDryMass;
        private double _TopsDryMass;
        private int _TotalNumberOfLeavesOnPrimaryTiller;
        private int _TotalNumberOfCohorts;

        /// <summary>
        /// Assigned once in the constructor and never reassigned in this class. ClearValues leaves
        /// it untouched, so a reset instance can still describe and clone itself.
        /// </summary>
        private ParametersIO _parametersIO;
        #endregion

        #region Class constructor
        public States()
        {
            // The ParametersIO is bound to this instance at construction. PropertiesDescription
            // and Clone both go through it, so it must exist before either is used.
            _parametersIO = new ParametersIO(this);
        }
        #endregion

        #region Class public properties
        /// <summary>
        /// Conversion efficiency                                              []
        /// </summary>
        public double ConversionEfficiency
        {
            // Like every property here, this is a bare accessor over its field. The empty brackets
            // that end each summary carry no unit, so a value's unit is fixed by the code that
            // writes it, not by this class.
            get { return _ConversionEfficiency; }
            set { _ConversionEfficiency = value; }
        }

        /// <summary>
        /// Reference root length density                                      []
        /// </summary>
        public double ReferenceRootLengthDensity
        {
            get { return _ReferenceRootLengthDensity; }
            set { _ReferenceRootLengthDensity = value; }
        }

        /// <summary>
        /// Number of days with water shortage                                 []
        /// </summary>
        public double StressDays
        {
            // A double although the summary counts days, so it can hold fractional values.
            // Comparisons with whole day counts cannot assume an integer.
            get { return _StressDays; }
            set { _StressDays = value; }
        }

        /// <summary>
        /// Plant extractable soil water                                       []
        /// </summary>
        public double PlantExtractableSoilWater
        {
            get { return _PlantExtractableSoilWater; }
            set { _PlantExtractableSoilWater = value; }
        }

        /// <summary>
        /// Total biomass of the current simulation                            []
        /// </summary>
        public double TotalBiomass
        {
            get { return _TotalBiomass; }
            set { _TotalBiomass = value; }
        }

        /// <summary>
        /// Intercepted PAR from the canopy                                    []
        /// </summary>
        public double InterceptedPAR
        {
            get { return _InterceptedPAR; }
            set { _InterceptedPAR = value; }
        }

        /// <summary>
        /// Thermal time from planting or ratooning                            []
        /// </summary>
        public double ThermalTimeFromPlantingOrRatooning
        {
            // A plain stored value with no accumulation logic in this class. ClearValues sets it
            // back to 0, so after a reset the count starts from zero.
            get { return _ThermalTimeFromPlantingOrRatooning; }
            set { _ThermalTimeFromPlantingOrRatooning = value; }
        }

        /// <summary>
        /// Aerial dry biomass                                                 []
        /// </summary>
        public double AerialDryMass
        {
            get { return _AerialDryMass; }
            set { _AerialDryMass = value; }
        }

        /// <summary>
        /// Stalk dry biomass                                                  []
        /// </summary>
        public double StalkDryMass
        {
            get { return _StalkDryMass; }
            set { _StalkDryMass = value; }
        }

        /// <summary>
        /// Living roots at current tempo                                      []
        /// </summary>
        public double RootBiomass
        {
            get { return _RootBiomass; }
            set { _RootBiomass = value; }
        }

        /// <summary>
        /// Plant elongation (growth)                                          []
        /// </summary>
        public double PlantElongation
        {
            get { return _PlantElongation; }
            set { _PlantElongation = value; }
        }

        /// <summary>
        /// Potential root water uptake                                        []
        /// </summary>
        public double PotentialRootWaterUptake
        {
            get { return _PotentialRootWaterUptake; }
            set { _PotentialRootWaterUptake = value; }
        }

        /// <summary>
        /// Potential daily crop transpiration                                 []
        /// </summary>
        public double MaximumTranspiration
        {
            get { return _MaximumTranspiration; }
            set { _MaximumTranspiration = value; }
        }

        /// <summary>
        /// Growth respiration                                                 []
        /// </summary>
        public double GrowthRespiration
        {
            get { return _GrowthRespiration; }
            set { _GrowthRespiration = value; }
        }

        /// <summary>
        /// Tiller population considering planting density and mortality       []
        /// </summary>
        public double TillerPopulation
        {
            get { return _TillerPopulation; }
            set { _TillerPopulation = value; }
        }

        /// <summary>
        /// Plant height from the ground to the bottom green leaf              []
        /// </summary>
        public double CanopyHeight
        {
            get { return _CanopyHeight; }
            set { _CanopyHeight = value; }
        }

        /// <summary>
        /// Accumulated aerial dry mass since emergence                        []
        /// </summary>
        public double NonStalkAerialDryMass
        {
            get { return _NonStalkAerialDryMass; }
            set { _NonStalkAerialDryMass = value; }
        }

        /// <summary>
        /// Sucrose content of stalk mass                                      []
        /// </summary>
        public double StalkSucroseContent
        {
            get { return _StalkSucroseContent; }
            set { _StalkSucroseContent = value; }
        }

        /// <summary>
        /// Total stalk biomass dry weight                                     []
        /// </summary>
        public double TotalStalkMass
        {
            get { return _TotalStalkMass; }
            set { _TotalStalkMass = value; }
        }

        /// <summary>
        /// Sucrose mass in the stalk                                          []
        /// </summary>
        public double StalkSucroseMass
        {
            get { return _StalkSucroseMass; }
            set { _StalkSucroseMass = value; }
        }

        /// <summary>
        /// Actual realized sink for structural dry mass                       []
        /// </summary>
        public double ActualStructuralSink
        {
            get { return _ActualStructuralSink; }
            set { _ActualStructuralSink = value; }
        }

        /// <summary>
        /// String of tiller states                                            []
        /// </summary>
        public List<TillerStates> TillerStates
        {
            get { return _TillerStates; }
            // The setter stores the caller's list by reference, with no copy and no null check.
            // Later changes the caller makes to that list show up here, and assigning null is
            // accepted.
            set { _TillerStates = value; }
        }    
    
        /// <summary>
        /// Gross photosynthesis                                               []
        /// </summary>
        public double GrossPhotosynthesis
        {
            get { return _GrossPhotosynthesis; }
            set { _GrossPhotosynthesis = value; }
        }

        /// <summary>
        /// Amount of respiration associated with structure maintenance and   []
        /// stalk sucrose storage
        /// </summary>
        public double MaintenanceRespiration
        {
            get { return _MaintenanceRespiration; }
            set { _MaintenanceRespiration = value; }
        }

        /// <summary>
        /// Total number of tillers in the current simulation annual crop      []
        /// </summary>
        public double TotMaxTillerPopulation
        {
            get { return _TotMaxTillerPopulation; }
            set { _TotMaxTillerPopulation = value; }
        }

        /// <summary>
        /// The actual number of green leaves which can be produced per tiller[]
        /// (which for the primary tiller will be the same as 
        /// PotentialNumberOfGreenLeaves, but some later tillers may have lower 
        /// leaf longevity which can prevent the production of all potential 
        /// green leaves)
        /// </summary>
        public int MaxNumOfGreenLeaves
        {
            get { return _MaxNumOfGreenLeaves; }
            set { _MaxNumOfGreenLeaves = value; }
        }

        /// <summary>
        /// Total number of leaves                                             []
        /// </summary>
        public int TotalNumOfLeaves
        {
            get { return _TotalNumOfLeaves; }
            set { _TotalNumOfLeaves = value; }
        }

        /// <summary>
        /// The number of leaves that have ceased expanding                    []
        /// </summary>
        public int NumOfNoMoreExpandingLeaves
        {
            get { return _NumOfNoMoreExpandingLeaves; }
            set { _NumOfNoMoreExpandingLeaves = value; }
        }

        /// <summary>
        /// Sum of all the leaves in the tiller cohort that are still still    []
        /// considered for the rate calculation
        /// </summary>
        public int NumOfExpandingLeaves
        {
            get { return _NumOfExpandingLeaves; }
            set { _NumOfExpandingLeaves = value; }
        }

        /// <summary>
        /// Number of dead leaves                                              []
        /// </summary>
        public int NumOfDeadLeaves
        {
            get { return _NumOfDeadLeaves; }
            set { _NumOfDeadLeaves = value; }
        }

        /// <summary>
        /// Green leaf area index                                              []
        /// </summary>
        public double GreenLeafAreaIndex
        {
            get { return _GreenLeafAreaIndex; }
            set { _GreenLeafAreaIndex = value; }
        }

        /// <summary>
        /// Total leaf area index                                              []
        /// </summary>
        public double TotalLeafAreaIndex
        {
            get { return _TotalLeafAreaIndex; }
            set { _TotalLeafAreaIndex = value; }
        }

        /// <summary>
        /// Number of tillers representend in a cohort                         []
        /// </summary>
        public int NumOfTillersRepresentedingCohort
        {
            // Stored as an int, whereas the similarly named NumOfTillersRepresentedInTheCohort in
            // Auxiliary is a double. Copying the double into this property needs an explicit cast,
            // which truncates toward zero: 0.8 becomes 0.
            get { return _NumOfTillersRepresentedingCohort; }
            set { _NumOfTillersRepresentedingCohort = value; }
        }

        /// <summary>
        /// Thermal time from the emergence of the last leaf                   []
        /// </summary>
        public double ThermalTimeForLeavesEmission
        {
            get { return _ThermalTimeForLeavesEmission; }
            set { _ThermalTimeForLeavesEmission = value; }
        }

        /// <summary>
        /// Stalk height                                                       []
        /// </summary>
        public double StalkHeight
        {
            get { return _StalkHeight; }
            set { _StalkHeight = value; }
        }

        /// <summary>
        /// Leaf area max                                                      []
        /// </summary>
        public double LeafAreaMax
        {
            get { return _LeafAreaMax; }
            set { _LeafAreaMax = value; }
        }

        /// <summary>
        /// Maximum leaf length                                                []
        /// </summary>
        public double MaxLeafLength
        {
            get { return _MaxLeafLength; }
            set { _MaxLeafLength = value; }
        }

        /// <summary>
        /// Maximum leaf width                                                 []
        /// </summary>
        public double MaxLeafWidth
        {
            get { return _MaxLeafWidth; }
            set { _MaxLeafWidth = value; }
        }

        /// <summary>
        /// Leaf length                                                        []
        /// </summary>
        public double LeafLength
        {
            get { return _LeafLength; }
            set { _LeafLength = value; }
        }

        /// <summary>
        /// Leaf width                                                         []
        /// </summary>
        public double LeafWidth
        {
            get { return _LeafWidth; }
            set { _LeafWidth = value; }
        }

        /// <summary>
        /// Leaf area                                                          []
        /// </summary>
        public double LeafArea
        {
            get { return _LeafArea; }
            set { _LeafArea = value; }
        }

        /// <summary>
        /// Number of leaves in a tiller cohort                                []
        /// that no more expand
        /// </summary>
        public int NumOfNoMoreExpandingGreenLeaves
        {
            get { return _NumOfNoMoreExpandingGreenLeaves; }
            set { _NumOfNoMoreExpandingGreenLeaves = value; }
        }

        /// <summary>
        /// Total number of green leaves                                       []
        /// </summary>
        public int TotalNumOfGreenLeaves
        {
            get { return _TotalNumOfGreenLeaves; }
            set { _TotalNumOfGreenLeaves = value; }
        }

        /// <summary>
        /// Green leaf area per tiller                                         []
        /// </summary>
        public double GreenLeafAreaPerTiller
        {
            get { return _GreenLeafAreaPerTiller; }
            set { _GreenLeafAreaPerTiller = value; }
        }

        /// <summary>
        /// Total leaf area per tiller                                         []
        /// </summary>
        public double TotalLeafAreaPerTiller
        {
            get { return _TotalLeafAreaPerTiller; }
            set { _TotalLeafAreaPerTiller = value; }
        }

        /// <summary>
        /// Stalk height including highest total expanded leaf                 []
        /// </summary>
        public double StalkHeightIncludingHighestTotalExpandedLeaf
        {
            get { return _StalkHeightIncludingHighestTotalExpandedLeaf; }
            set { _StalkHeightIncludingHighestTotalExpandedLeaf = value; }
        }

        /// <summary>
        /// Length of highest total expanded leaf                              []
        /// </summary>
        public double LengthOfHighestTotalExpandedLeaf
        {
            get { return _LengthOfHighestTotalExpandedLeaf; }
            set { _LengthOfHighestTotalExpandedLeaf = value; }
        }

        /// <summary>
        /// Root depth                                                         []
        /// </summary>
        public double RootDepth
        {
            get { return _RootDepth; }
            set { _RootDepth = value; }
        }

        /// <summary>
        /// Root length density                                                []
        /// </summary>
        public List<double> RootLengthDensity
        {
            get { return _RootLengthDensity; }
            // As with TillerStates, the list is stored by reference rather than copied, and null
            // is accepted even though this class itself never leaves the field null.
            set { _RootLengthDensity = value; }
        }

        /// <summary>
        /// Thermal time for the development of a new tiller                   []
        /// </summary>
        public double ThermalTimeForTillerDevelopment
        {
            get { return _ThermalTimeForTillerDevelopment; }
            set { _ThermalTimeForTillerDevelopment = value; }
        }                

        /// <summary>
        /// Thermal time for stalk elongation                                  []
        /// </summary>
        public double ThermalTimeForStalkElongation
        {
            get { return _ThermalTimeForStalkElongation; }
            set { _ThermalTimeForStalkElongation = value; }
        }

        /// <summary>
        /// Plant nonstalk dry mass                                            []
        /// </summary>
        public double NonStalkDryMass
        {
            get { return _NonStalkDryMass; }
            set { _NonStalkDryMass = value; }
        }

        /// <summary>
        /// Thermal time to emergence                                          []
        /// </summary>
        public double ThermalTimeToEmergence
        {
            get { return _ThermalTimeToEmergence; }
            set { _ThermalTimeToEmergence = value; }
        }         

        /// <summary>
        /// Structural dry mass in the stalk                                   []
        /// </summary>
        public double StalkStructuralMass
        {
            get { return _StalkStructuralMass; }
            set { _StalkStructuralMass = value; }
        }

        /// <summary>
        /// Number of dead leaves on the primary tiller                        []
        /// </summary>
        public int NumOfDeadLeavesOnThePrimaryTiller
        {
            get { return _NumOfDeadLeavesOnThePrimaryTiller; }
            set { _NumOfDeadLeavesOnThePrimaryTiller = value; }
        }

        /// <summary>
        /// Number of leaves in the primary tiller that no more expand         []
        /// </summary>
        public int NumOfNoMoreExpandingLeavesOnThePrimaryTiller
        {
            get { return _NumOfNoMoreExpandingLeavesOnThePrimaryTiller; }
            set { _NumOfNoMoreExpandingLeavesOnThePrimaryTiller = value; }
        } 

        /// <summary>
        /// Thermal time for water stress recovey                              []
        /// </summary>
        public double ThermalTimeForWaterStressRecovery
        {
            get { return _ThermalTimeForWaterStressRecovery; }
            set { _ThermalTimeForWaterStressRecovery = value; }
        }

        /// <summary>
        /// Fresh Mass of stalk                                                []
        /// </summary>
        public double StalkFreshMass
        {
            get { return _StalkFreshMass; }
            set { _StalkFreshMass = value; }
        }     

        /// <summary>
        /// Lodging damage score on photosynthesis process                     []
        /// </summary>
        public double LodgingDamageScoreOnPhotosynthesis
        {
            get { return _LodgingDamageScoreOnPhotosynthesis; }
            set { _LodgingDamageScoreOnPhotosynthesis = value; }
        }

        /// <summary>
        /// Lodging damage score on light interception                         []
        /// </summary>
        public double LodgingDamageScoreOnLightInterception
        {
            get { return _LodgingDamageScoreOnLightInterception; }
            set { _LodgingDamageScoreOnLightInterception = value; }
        }

        /// <summary>
        /// Trash dry biomass                                                  []
        /// </summary>
        public double TrashDryMass
        {
            get { return _TrashDryMass; }
            set { _TrashDryMass = value; }
        }                

        /// <summary>
        ///  Tops dry biomass                                                  []
        /// </summary>
        public double TopsDryMass
        {
            get { return _TopsDryMass; }
            set { _TopsDryMass = value; }
        }

        /// <summary>
        /// Total number of leaves in the primary tiller                       []
        /// </summary>
        public int TotalNumberOfLeavesOnPrimaryTiller
        {
            get { return _TotalNumberOfLeavesOnPrimaryTiller; }
            set { _TotalNumberOfLeavesOnPrimaryTiller = value; }
        }

        /// <summary>
        /// Total number of cohorts                                            []
        /// </summary>
        public int TotalNumberOfCohorts
        {
            get { return _TotalNumberOfCohorts; }
            set { _TotalNumberOfCohorts = value; }
        } 

        
        #endregion

        #region IDomainClass Members
        /// <summary>
        /// Describe this domain class
        /// </summary>
        public virtual string Description
        {
            // Returns a constant that is the same for every instance and is unaffected by
            // ClearValues or Clone.
            get { return "Crop states"; }
        }

        /// <summary>
        /// URL of this domain class
        /// If a domain class has no explicit documentation then this property
        /// may return an URL that points to the HTML serialized documentation
        /// of this assembly
        /// </summary>
        public virtual string URL
        {
            get
            {
                return @"http://";
            }
        }
        /// <summary>
        /// Describe properties of this domain class
        /// </summary>
        public virtual IDictionary<string, PropertyInfo> PropertiesDescription
        {
            get
            {
                // The dictionary is requested from the ParametersIO assigned in the constructor,
                // with the IDomainClass type as argument. It therefore depends on _parametersIO
                // having been set.
                return this._parametersIO.GetCachedProperties(typeof(IDomainClass));
            }
        }

        /// <summary>
        /// Clear all values of public properties of this domain class
        /// </summary>
        public virtual Boolean ClearValues()
        {
            // Every field declared above must also be reset here. A field left out of this list
            // keeps its value through a reset. Numbers return to 0 and both lists to an empty
            // list, which matches a freshly constructed object.
            _ConversionEfficiency = 0;
            _ReferenceRootLengthDensity = 0;
            _StressDays = 0;
            _PlantExtractableSoilWater = 0;
            _TotalBiomass = 0;
            _InterceptedPAR = 0;
            _ThermalTimeFromPlantingOrRatooning = 0;
            _AerialDryMass = 0;
            _StalkDryMass = 0;
            _RootBiomass = 0;
            _PlantElongation = 0;
            _PotentialRootWaterUptake = 0;
            _MaximumTranspiration = 0;
            _GrowthRespiration = 0;
            _TillerPopulation = 0;
            _CanopyHeight = 0;
            _NonStalkAerialDryMass = 0;
            _StalkSucroseContent = 0;
            _TotalStalkMass = 0;
            _StalkSucroseMass = 0;
            _ActualStructuralSink = 0;
            // The tiller list is replaced by a new empty list, so code that adds to it or iterates
            // over it after a reset works as it does on a freshly constructed object.
            this._TillerStates = new List<TillerStates>();
            _GrossPhotosynthesis = 0;
            _MaintenanceRespiration = 0;
            _TotMaxTillerPopulation = 0;
            _MaxNumOfGreenLeaves = 0;
            _TotalNumOfLeaves = 0;
            _NumOfNoMoreExpandingLeaves = 0;
            _NumOfExpandingLeaves = 0;
            _NumOfDeadLeaves = 0;
            _GreenLeafAreaIndex = 0;
            _TotalLeafAreaIndex = 0;
            _NumOfTillersRepresentedingCohort = 0;
            _ThermalTimeForLeavesEmission = 0;
            _StalkHeight = 0;
            _LeafAreaMax = 0;
            _MaxLeafLength = 0;
            _MaxLeafWidth = 0;
            _LeafLength = 0;
            _LeafWidth = 0;
            _LeafArea = 0;
            _NumOfNoMoreExpandingGreenLeaves = 0;
            _TotalNumOfGreenLeaves = 0;
            _GreenLeafAreaPerTiller = 0;
            _TotalLeafAreaPerTiller = 0;
            _StalkHeightIncludingHighestTotalExpandedLeaf = 0;
            _LengthOfHighestTotalExpandedLeaf = 0;
            _RootDepth = 0;
            // The root length density list is replaced by a new empty list rather than cleared in
            // place. A caller that kept a reference to the previous list still sees the old layer
            // values, and that list is no longer the one this object holds.
            _RootLengthDensity = new List<double>();
            _ThermalTimeForTillerDevelopment = 0;
            _ThermalTimeForStalkElongation = 0;
            _NonStalkDryMass = 0;
            _ThermalTimeToEmergence = 0;
            _StalkStructuralMass = 0;
            _NumOfDeadLeavesOnThePrimaryTiller = 0;
            _NumOfNoMoreExpandingLeavesOnThePrimaryTiller = 0;
            _ThermalTimeForWaterStressRecovery = 0;
            _StalkFreshMass = 0;
            _LodgingDamageScoreOnPhotosynthesis = 0;
            _LodgingDamageScoreOnLightInterception = 0;
            _TrashDryMass = 0;
            _TopsDryMass = 0;
            _TotalNumberOfLeavesOnPrimaryTiller = 0;
            _TotalNumberOfCohorts = 0;

            // There is no failure path. The method always returns true, so the result cannot be
            // used to detect an incomplete reset.
            return true;
        }
        /// <summary>
        /// The Clone operation enables callers to make copy of this object
        /// it overrides the standard MemberwiseClone method by performing a
        /// deep copy of mutable properties
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone alone is a shallow copy. The two List fields and _parametersIO are
            // copied as references, so on its own it would leave the clone and this instance
            // sharing the same tiller and root lists. The cast always succeeds because this class
            // implements IDomainClass.
            var ret = (IDomainClass)MemberwiseClone();
            // The shallow copy is passed to the ParametersIO created for this instance. According
            // to the summary above, that step deep-copies the mutable members.
            this._parametersIO.PopulateClonedCopy(ret);
            // Returned as object to satisfy ICloneable, so callers cast it back to States.
            return ret;
        }

        #endregion
    }
}
