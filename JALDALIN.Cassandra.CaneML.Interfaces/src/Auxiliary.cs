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
    /// Holds the per-day auxiliary values of the crop model: stress factors, partitioning
    /// fractions, light interception, lodging effects and run flags. Properties only store values,
    /// and none of the ranges given in the summaries is checked here.
    /// </summary>
    public class Auxiliary : ICloneable, IDomainClass, IAnnotatable
    {
        // Names of properties that strategies declare as inputs or outputs.
        public const string PropertyName_WaterStressOnTillerDevelopment = "WaterStressOnTillerDevelopment";


        #region Class variables
        private double _PARExtinctionCoefficient;
        private double _CanopyCoverCoefficient;
        private bool _IsThePlantSeverelyStressed;
        /// <summary>
        /// New instances start with an empty list, and ClearValues puts back another, so tillers
        /// can be added without a null check.
        /// </summary>
        private List<TillerAuxiliary> _TillerAuxiliary = new List<TillerAuxiliary>();
        private bool _IsTillerAlive;
        private int _TillerID;
        private double _LeafID;
        private int _CohortID;
        private bool _CanTheLeafFurtherExpand;
        private bool _IsTheLeafAlive;
        private int _LayerID;
        private double _CropWaterStressForRootDepth;
        private double _RootMassBalanceCoefficient;
        private double _PartitionFractionForAerialDryMass;
        private double _StalkPartitioningCoefficient;
        private double _PartitionFractionForRoots;
        private double _MiddayLightInterception;
        private double _IntegratedLightInterception;
        private double _LightInterceptionCorrectedForLodging;
        private int _CriticalNumOfCohortsForLightInterception;
        private double _CropWaterStressCarbonAssimilation_SWDF1;
        private double _CropWaterStressExpansiveGrowth_SWDF2;
        private double _WaterStressOnTillerDevelopment;
        private double _WaterStressFactorInTheFirstDayOfSevereStress;
        private bool _RatoonCrop;
        private double _MassEffectOnLodging;
        private double _WindEffectOnLodging;
        private double _TopsoilSaturationEffectOnLodging;
        private bool _IsTheTopsoilSaturated;
        private double _AverageNumberOfLeavesPerTiller;
        private double _AverageNumberOfDeadLeavesPerTiller;
        private double _NumOfTillersRepresentedInTheCohort;
        private int _SimulationYearID;
        private bool _YinPhotosynthesis;
        private double _MaximumTillerPopulation;
        private int _PlantingDay;

        private ParametersIO _parametersIO;
        #endregion

        #region Class constructor
        public Auxiliary()
        {
            // The ParametersIO is bound to this instance here. PropertiesDescription and Clone
            // both depend on it.
            _parametersIO = new ParametersIO(this);
        }
        #endregion

        #region Class public properties
      
        /// <summary>
        /// PAR extinction coefficient                                         []
        /// </summary>
        public double PARExtinctionCoefficient
        {
            get { return _PARExtinctionCoefficient; }
            set { _PARExtinctionCoefficient = value; }
        }

        /// <summary>
        /// Canopy cover coefficient                                           []
        /// </summary>
        public double CanopyCoverCoefficient
        {
            get { return _CanopyCoverCoefficient; }
            set { _CanopyCoverCoefficient = value; }
        }

        /// <summary>
        /// Indicates if the plant is severely stressed                        []
        /// </summary>
        public bool IsThePlantSeverelyStressed
        {
            get { return _IsThePlantSeverelyStressed; }
            set { _IsThePlantSeverelyStressed = value; }
        }

        /// <summary>
        /// Vector of tillers states                                           []
        /// </summary>
        public List<TillerAuxiliary> TillerAuxiliary
        {
            get { return _TillerAuxiliary; }
            // The list is stored by reference, not copied, and null is accepted.
            set { _TillerAuxiliary = value; }
        }

        /// <summary>
        /// Flag indicates if the tiller is alive                              []
        /// </summary>
        public bool IsTillerAlive
        {
            get { return _IsTillerAlive; }
            set { _IsTillerAlive = value; }
        }

        /// <summary>
        /// Tiller identity                                                    []
        /// </summary>
        public int TillerID
        {
            get { return _TillerID; }
            set { _TillerID = value; }
        }

        /// <summary>
        /// Identifier for the leaf youngest leaf in the                       []
        /// tiller population
        /// </summary>
        public double LeafID
        {
            get { return _LeafID; }
            set { _LeafID = value; }
        }

        /// <summary>
        /// Cohort identifier                                                  []
        /// </summary>
        public int CohortID
        {
            get { return _CohortID; }
            set { _CohortID = value; }
        }

        /// <summary>
        /// Indicates if the leaf has reached maximum leaf area                []
        /// </summary>
        public bool CanTheLeafFurtherExpand
        {
            get { return _CanTheLeafFurtherExpand; }
            set { _CanTheLeafFurtherExpand = value; }
        }

        /// <summary>
        /// Indicates if the leaf is alive                                     []
        /// </summary>
        public bool IsTheLeafAlive
        {
            get { return _IsTheLeafAlive; }
            set { _IsTheLeafAlive = value; }
        }

        /// <summary>
        /// Layer identifier                                                   []
        /// </summary>
        public int LayerID
        {
            get { return _LayerID; }
            set { _LayerID = value; }
        }

        /// <summary>
        /// Crop water stress for root depth (SWDF4)                           []
        /// </summary>
        public double CropWaterStressForRootDepth
        {
            get { return _CropWaterStressForRootDepth; }
            set { _CropWaterStressForRootDepth = value; }
        }

        /// <summary>
        /// Root mass balance coefficient                                      []
        /// </summary>
        public double RootMassBalanceCoefficient
        {
            get { return _RootMassBalanceCoefficient; }
            set { _RootMassBalanceCoefficient = value; }
        }

        /// <summary>
        /// Partition Fraction for aerial dry mass                             []
        /// </summary>
        public double PartitionFractionForAerialDryMass
        {
            get { return _PartitionFractionForAerialDryMass; }
            set { _PartitionFractionForAerialDryMass = value; }
        }

        /// <summary>
        /// Stalk partitioning coefficient                                     []
        /// </summary>
        public double StalkPartitioningCoefficient
        {
            get { return _StalkPartitioningCoefficient; }
            set { _StalkPartitioningCoefficient = value; }
        }

        /// <summary>
        /// Partition fraction for roots                                       []
        /// </summary>
        public double PartitionFractionForRoots
        {
            get { return _PartitionFractionForRoots; }
            set { _PartitionFractionForRoots = value; }
        }

        /// <summary>
        /// Light interception corrected for plant lodging (fractional)        []
        /// </summary>
        public double MiddayLightInterception
        {
            get { return _MiddayLightInterception; }
            set { _MiddayLightInterception = value; }
        }                

        /// <summary>
        /// Integrated light interception                                      []
        /// </summary>
        public double IntegratedLightInterception
        {
            get { return _IntegratedLightInterception; }
            set { _IntegratedLightInterception = value; }
        }                

        /// <summary>
        /// Light interception corrected for lodging                          []
        /// </summary>
        public double LightInterceptionCorrectedForLodging
        {
            get { return _LightInterceptionCorrectedForLodging; }
            set { _LightInterceptionCorrectedForLodging = value; }
        }

        /// <summary>
        /// Food cohort critical for light interception                        []
        /// </summary>
        public int CriticalNumOfCohortsForLightInterception
        {
            get { return _CriticalNumOfCohortsForLightInterception; }
            set { _CriticalNumOfCohortsForLightInterception = value; }
        }

        /// <summary>
        /// Crop water stress for carbon assimilation (SWDF1)                  []
        /// </summary>
        public double CropWaterStressCarbonAssimilation_SWDF1
        {
            get { return _CropWaterStressCarbonAssimilation_SWDF1; }
            set { _CropWaterStressCarbonAssimilation_SWDF1 = value; }
        }

        /// <summary>
        /// Crop water stress for expansive growth (SWDF2)                     []
        /// </summary>
        public double CropWaterStressExpansiveGrowth_SWDF2
        {
            get { return _CropWaterStressExpansiveGrowth_SWDF2; }
            set { _CropWaterStressExpansiveGrowth_SWDF2 = value; }
        }           

        /// <summary>
        /// Water stress factor corresponding to the minumum of SWDF1 and SWDF2[]
        /// from the previous day multiplied by the SWDF_Recovery_Factor
        /// </summary>
        public double WaterStressOnTillerDevelopment
        {
            get { return _WaterStressOnTillerDevelopment; }
            // Per the summary, this is set elsewhere as the smaller of the previous day's SWDF1
            // and SWDF2 times a recovery factor. For example, min(0.7, 0.5) × 0.8 = 0.4. This
            // class only stores the result.
            set { _WaterStressOnTillerDevelopment = value; }
        }        

        /// <summary>
        /// Water stress factor in the first day of severe water stress event  []
        /// calculated as the minimum of SWDF1 and SWDF2 in the first day of
        /// severe stress (i.e. stress relief)
        /// </summary>
        public double WaterStressFactorInTheFirstDayOfSevereStress
        {
            get { return _WaterStressFactorInTheFirstDayOfSevereStress; }
            set { _WaterStressFactorInTheFirstDayOfSevereStress = value; }
        }
        /// <summary>
        /// Indicate if it is a ratoon crop                                    []
        /// </summary>
        public bool RatoonCrop
        {
            get { return _RatoonCrop; }
            set { _RatoonCrop = value; }
        }

        /// <summary>
        /// Mass effect on lodging according to the 
        /// values of RakeCropRatio and TotalNumOfTillers                      []
        /// </summary>
        public double MassEffectOnLodging
        {
            get { return _MassEffectOnLodging; }
            set { _MassEffectOnLodging = value; }
        }

        /// <summary>
        /// Wind effect on lodging according                                   []
        /// to the value of WindForLodgingScore
        /// </summary>
        public double WindEffectOnLodging
        {
            get { return _WindEffectOnLodging; }
            set { _WindEffectOnLodging = value; }
        }

        /// <summary>
        /// Topsoil saturation effect on lodging                               []
        /// according to the value of IsTopsoilSaturated
        /// </summary>
        public double TopsoilSaturationEffectOnLodging
        {
            get { return _TopsoilSaturationEffectOnLodging; }
            set { _TopsoilSaturationEffectOnLodging = value; }
        }        

        /// <summary>
        /// Boolean to check whether the topsoil is saturatedi.e. the crop I  []
        /// first layer is equal to saturation. This will occur in the case
        /// of heavy rainfall (big rainfall event or a series of 
        /// small consecutive events) 
        /// </summary>
        public bool IsTheTopsoilSaturated
        {
            get { return _IsTheTopsoilSaturated; }
            set { _IsTheTopsoilSaturated = value; }
        }

        /// <summary>
        /// average number of leaves per tiller cohort.                        []
        /// It is needd because wit standard output writing frequency the 
        /// length of the vectors can change from one call to the other
        /// </summary>
        public double AverageNumberOfLeavesPerTiller
        {
            get { return _AverageNumberOfLeavesPerTiller; }
            set { _AverageNumberOfLeavesPerTiller = value; }
        }

        /// <summary>
        /// average number of dead leaves per tiller of a cohort               []
        /// take values = or > than 0.
        /// </summary>
        public double AverageNumberOfDeadLeavesPerTiller
        {
            get { return _AverageNumberOfDeadLeavesPerTiller; }
            // The lower bound of zero given in the summary is not checked, and a negative value is
            // stored as given.
            set { _AverageNumberOfDeadLeavesPerTiller = value; }
        }

        /// <summary>
        /// Number of tillers representend in a cohort (average              []
        /// values betwen 0. and 1.)
        /// </summary>
        public double NumOfTillersRepresentedInTheCohort
        {
            get { return _NumOfTillersRepresentedInTheCohort; }
            // The range of 0 to 1 in the summary is not enforced; the setter stores any value.
            // States keeps a similarly named field as an int, so copying this value into it with a
            // cast truncates, turning 0.6 into 0.
            set { _NumOfTillersRepresentedInTheCohort = value; }
        }

        /// <summary>
        /// Id of the year of simulation (0 for the first year)                []
        /// </summary>
        public int SimulationYearID
        {
            get { return _SimulationYearID; }
            // The summary makes 0 the first simulation year, and 0 is also the value of a new or
            // cleared instance. An unset year cannot be told apart from the first year.
            set { _SimulationYearID = value; }
        }

        /// <summary>
        /// Boolean that indicates which phtosynthesis algorithm to use.       []
        /// true for Yin and Struik and false for Kropff
        /// </summary>
        public bool YinPhotosynthesis
        {
            get { return _YinPhotosynthesis; }
            set { _YinPhotosynthesis = value; }
        }

        /// <summary>
        /// Maximum number of tillers per plant considering also the tillers   []
        /// that have possibly been killed during the crop cycle
        /// </summary>
        public double MaximumTillerPopulation
        {
            get { return _MaximumTillerPopulation; }
            set { _MaximumTillerPopulation = value; }
        }        

        /// <summary>
        /// Crop planting day                                                  []
        /// </summary>
        public int PlantingDay
        {
            // Also 0 after construction or ClearValues, so a zero planting day can mean either not
            // set or an actual value of 0.
            get { return _PlantingDay; }
            set { _PlantingDay = value; }
        }
        #endregion

        #region IDomainClass Members
        /// <summary>
        /// Describe this domain class
        /// </summary>
        public virtual string Description
        {
            // The returned text ends with a space, so any comparison against this description must
            // include it.
            get { return "Auxiliary domain class "; }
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
                // Requires _parametersIO, which the constructor assigns and ClearValues does not
                // touch.
                return this._parametersIO.GetCachedProperties(typeof(IDomainClass));
            }
        }

        /// <summary>
        /// Clear all values of public properties of this domain class
        /// </summary>
        public virtual Boolean ClearValues()
        {
            // Every field must be reset here, because one that is omitted keeps its value after a
            // reset. Flags go back to false, numbers to 0 and TillerAuxiliary to an empty list,
            // matching a new instance.
            _PARExtinctionCoefficient = 0;
            _CanopyCoverCoefficient = 0;
            _IsThePlantSeverelyStressed = false;
            // As in States, the tiller list is replaced by a new empty list, so elements can be
            // added or read after a reset as on a new instance.
            this._TillerAuxiliary = new List<TillerAuxiliary>();
            _IsTillerAlive = false;
            _TillerID = 0;
            _LeafID = 0;
            _CohortID = 0;
            _CanTheLeafFurtherExpand = false;
            _IsTheLeafAlive = false;
            _LayerID = 0;
            _CropWaterStressForRootDepth = 0;
            _RootMassBalanceCoefficient = 0;
            _PartitionFractionForAerialDryMass = 0;
            _StalkPartitioningCoefficient = 0;
            _PartitionFractionForRoots = 0;
            _MiddayLightInterception = 0;
            _IntegratedLightInterception = 0;
            _LightInterceptionCorrectedForLodging = 0;
            _CriticalNumOfCohortsForLightInterception = 0;
            _CropWaterStressCarbonAssimilation_SWDF1 = 0;
            _CropWaterStressExpansiveGrowth_SWDF2 = 0;
            _WaterStressOnTillerDevelopment = 0;
            _WaterStressFactorInTheFirstDayOfSevereStress = 0;
            // After a reset the crop reads as not a ratoon crop, the same as a new instance, until
            // this is set again.
            _RatoonCrop = false;
            _MassEffectOnLodging = 0;
            _WindEffectOnLodging = 0;
            _TopsoilSaturationEffectOnLodging = 0;
            _IsTheTopsoilSaturated = false;
            _AverageNumberOfLeavesPerTiller = 0;
            _AverageNumberOfDeadLeavesPerTiller = 0;
            _NumOfTillersRepresentedInTheCohort = 0;
            _SimulationYearID = 0;
            // Clearing this flag selects the false branch, which the property summary assigns to
            // the Kropff algorithm. A cleared or newly built instance therefore reads as Kropff
            // until the flag is set again.
            _YinPhotosynthesis = false;
            _MaximumTillerPopulation = 0;
            _PlantingDay = 0;

            // Always returns true; no path reports a failed reset.
            return true;
        }
        /// <summary>
        /// The Clone operation enables callers to make copy of this object
        /// it overrides the standard MemberwiseClone method by performing a
        /// deep copy of mutable properties
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone copies the TillerAuxiliary list by reference. Without the next step,
            // the clone and the original would share one list, and adding or removing a tiller
            // entry in one would show in the other.
            var ret = (IDomainClass)MemberwiseClone();
            // The shallow copy is passed to this instance's ParametersIO, which the summary above
            // says deep-copies the mutable members.
            this._parametersIO.PopulateClonedCopy(ret);
            return ret;
        }

        #endregion
    }
}
