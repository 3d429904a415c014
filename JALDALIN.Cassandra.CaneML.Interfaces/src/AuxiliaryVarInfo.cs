/*
 * Builds a fixed catalogue of metadata records for the Auxiliary domain, one static VarInfo per
 * variable, and exposes each through a read-only static property. The field initialisers create
 * the records empty, and the static constructor fills them once by calling DescribeVariables.
 * DescribeVariables sets each record's name, description, bounds, default, units, URL and value
 * type. Every getter returns the same shared object, so a caller that changes a property on a
 * returned VarInfo changes it for every other caller in the process. The three instance properties
 * answer the IVarInfoClass questions about the domain as a whole and do not read the static
 * records.
 */
namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	using System;
	using EC.DORDALIA.MARS.ModelLayer.Core;

	/// <summary>
	/// Auxiliary domain class.
	/// </summary>
	public class AuxiliaryVarInfo : IVarInfoClass
	{
		#region Private Fields
		/// <summary>
		/// Each record is allocated here but left blank, and its properties mean something only
		/// after the static constructor has run DescribeVariables. Static field initialisers run in
		/// textual order before the static constructor body, so all 36 objects exist by the time
		/// they are populated.
		/// </summary>
		private static VarInfo _PARExtinctionCoefficient = new VarInfo();
		private static VarInfo _CanopyCoverCoefficient = new VarInfo();
		private static VarInfo _IsThePlantSeverelyStressed = new VarInfo();
		private static VarInfo _TillerAuxiliary = new VarInfo();
		private static VarInfo _IsTillerAlive = new VarInfo();
		private static VarInfo _TillerID = new VarInfo();
		private static VarInfo _LeafID = new VarInfo();
		private static VarInfo _CohortID = new VarInfo();
		private static VarInfo _CanTheLeafFurtherExpand = new VarInfo();
		private static VarInfo _IsTheLeafAlive = new VarInfo();
		private static VarInfo _LayerID = new VarInfo();
		private static VarInfo _CropWaterStressForRootDepth = new VarInfo();
		private static VarInfo _RootMassBalanceCoefficient = new VarInfo();
		private static VarInfo _PartitionFractionForAerialDryMass = new VarInfo();
		private static VarInfo _StalkPartitioningCoefficient = new VarInfo();
		private static VarInfo _PartitionFractionForRoots = new VarInfo();
		private static VarInfo _MiddayLightInterception = new VarInfo();
		private static VarInfo _IntegratedLightInterception = new VarInfo();
		private static VarInfo _LightInterceptionCorrectedForLodging = new VarInfo();
		private static VarInfo _CriticalNumOfCohortsForLightInterception = new VarInfo();
		private static VarInfo _CropWaterStressCarbonAssimilation_SWDF1 = new VarInfo();
		private static VarInfo _CropWaterStressExpansiveGrowth_SWDF2 = new VarInfo();
		private static VarInfo _WaterStressOnTillerDevelopment = new VarInfo();
		private static VarInfo _WaterStressFactorInTheFirstDayOfSevereStress = new VarInfo();
		private static VarInfo _RatoonCrop = new VarInfo();
		private static VarInfo _MassEffectOnLodging = new VarInfo();
		private static VarInfo _WindEffectOnLodging = new VarInfo();
		private static VarInfo _TopsoilSaturationEffectOnLodging = new VarInfo();
		private static VarInfo _IsTheTopsoilSaturated = new VarInfo();
		private static VarInfo _AverageNumberOfLeavesPerTiller = new VarInfo();
		private static VarInfo _AverageNumberOfDeadLeavesPerTiller = new VarInfo();
		private static VarInfo _NumOfTillersRepresentedInTheCohort = new VarInfo();
		private static VarInfo _SimulationYearID = new VarInfo();
		private static VarInfo _YinPhotosynthesis = new VarInfo();
		private static VarInfo _MaximumTillerPopulation = new VarInfo();
		private static VarInfo _PlantingDay = new VarInfo();
		#endregion
		
		#region Constructor
        /// <summary>
        /// The runtime runs this once, before the first access to any static member or the first
        /// instance is created, so no property can be read while its record is still blank. If
        /// DescribeVariables throws, the type fails with TypeInitializationException and stays
        /// unusable for the rest of the process.
        /// </summary>
        static AuxiliaryVarInfo()
		{
			// Filling the records here rather than in each getter means the metadata is written
			// once and every getter stays a plain field read.
			DescribeVariables();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the description (for IVarInfoClass).
		/// </summary>
		public virtual string Description
		{
			// This is the only virtual member, so a derived class can supply its own domain text
			// while inheriting the same static variable records.
			get 
			{
				return 			"Auxiliary domain class ";
			}
		}	
		
		/// <summary>
		/// Gets the URL (for IVarInfoClass).
		/// </summary>
		public string URL
		{
			// Returns a constant literal, the same text that DescribeVariables assigns to every
			// record's URL.
			get
			{
				return "http://";
			}
		}
		
		/// <summary>
		/// Gets the domain class name (for IVarInfoClass).
		/// </summary>
		public string DomainClassOfReference
		{
			// The domain name is a fixed literal rather than being derived from the type name, so
			// renaming the class does not change what consumers see here.
			get
			{
				return "Auxiliary";
			}
		}

		/// <summary>
		/// Variable to calculate PAR extinction coefficient
		/// </summary>
		public static VarInfo PARExtinctionCoefficient
		{
			// Like every static getter in this class, this returns the shared instance itself and
			// not a copy, so assigning to its Name, bounds or default through the result alters
			// the metadata for all consumers.
			get
			{
				return _PARExtinctionCoefficient; 
			}
		}

		/// <summary>
		/// Variable for Canopy Cover
		/// </summary>
		public static VarInfo CanopyCoverCoefficient
		{
			get
			{
				return _CanopyCoverCoefficient; 
			}
		}

		/// <summary>
		/// Sum of a water stress factor for carbon assimilation during the days of severe stress.  It indicates shoot death
		/// </summary>
		public static VarInfo IsThePlantSeverelyStressed
		{
			// The record is typed Double with a range of 0 to 1000 and a default of 100.0, which
			// matches the summary's description of a summed stress factor rather than a single
			// flag.
			get
			{
				return _IsThePlantSeverelyStressed; 
			}
		}

		/// <summary>
		/// This is the varInfo of a sub-state class
		/// </summary>
		public static VarInfo TillerAuxiliary
		{
			// This record names a group of per-tiller auxiliary variables rather than a single
			// quantity, yet it is described like the others, with Double value type and all
			// numeric fields at 0.0.
			get
			{
				return _TillerAuxiliary; 
			}
		}

		/// <summary>
		/// True if the tiller is alive
		/// </summary>
		public static VarInfo IsTillerAlive
		{
			get
			{
				return _IsTillerAlive; 
			}
		}

		/// <summary>
		/// ID of the tiller
		/// </summary>
		public static VarInfo TillerID
		{
			get
			{
				// The range of 1 to 10000 leaves zero outside the valid identifiers, so tiller
				// numbering starts at 1.
				return _TillerID; 
			}
		}

		/// <summary>
		/// ID of the leaf
		/// </summary>
		public static VarInfo LeafID
		{
			get
			{
				return _LeafID; 
			}
		}

		/// <summary>
		/// ID of the cohort
		/// </summary>
		public static VarInfo CohortID
		{
			get
			{
				return _CohortID; 
			}
		}

		/// <summary>
		/// True when the leaf can expand, false when it has reached its maximum width or there are 5 younger leaves in expansion
		/// </summary>
		public static VarInfo CanTheLeafFurtherExpand
		{
			get
			{
				// The expansion rule in the summary belongs to the model code that reads this
				// variable; the record itself only carries the name, description, Double type and
				// bounds of 0.0.
				return _CanTheLeafFurtherExpand; 
			}
		}

		/// <summary>
		/// True if the leaf is alive
		/// </summary>
		public static VarInfo IsTheLeafAlive
		{
			get
			{
				return _IsTheLeafAlive; 
			}
		}

		/// <summary>
		/// ID of the layer
		/// </summary>
		public static VarInfo LayerID
		{
			get
			{
				return _LayerID; 
			}
		}

		/// <summary>
		/// Interaction factor due to water stress and its effect on root depth formation
		/// </summary>
		public static VarInfo CropWaterStressForRootDepth
		{
			get
			{
				return _CropWaterStressForRootDepth; 
			}
		}

		/// <summary>
		/// Root Mass Balance Coefficient
		/// </summary>
		public static VarInfo RootMassBalanceCoefficient
		{
			get
			{
				return _RootMassBalanceCoefficient; 
			}
		}

		/// <summary>
		/// AHB aerial dry biomass fraction partition (?)
		/// </summary>
		public static VarInfo PartitionFractionForAerialDryMass
		{
			get
			{
				return _PartitionFractionForAerialDryMass; 
			}
		}

		/// <summary>
		/// Partitioning coefficient for allocation of dry mass to stalk. It should be replaced with the SCC variable, but it has too many differences in the derived values
		/// </summary>
		public static VarInfo StalkPartitioningCoefficient
		{
			get
			{
				return _StalkPartitioningCoefficient; 
			}
		}

		/// <summary>
		/// Partitioning coefficient for allocation of dry mass to roots. If there also is water stress, this coefficient is set to an higher value than SCC
		/// </summary>
		public static VarInfo PartitionFractionForRoots
		{
			get
			{
				// The defaults for aerial dry mass (0.6) and roots (0.4) add up to 1.0. Nothing in
				// this class keeps the two summing to one when either record is changed.
				return _PartitionFractionForRoots; 
			}
		}

		/// <summary>
		/// Light interception at midday
		/// </summary>
		public static VarInfo MiddayLightInterception
		{
			get
			{
				return _MiddayLightInterception; 
			}
		}

		/// <summary>
		/// Integrated light interception
		/// </summary>
		public static VarInfo IntegratedLightInterception
		{
			get
			{
				return _IntegratedLightInterception; 
			}
		}

		/// <summary>
		/// % of intercepted Incoming Light Corrected For Lodging
		/// </summary>
		public static VarInfo LightInterceptionCorrectedForLodging
		{
			get
			{
				// The declared range is 0 to 1, so interception is held as a fraction: a value of
				// 0.5 means half of the incoming light.
				return _LightInterceptionCorrectedForLodging; 
			}
		}

		/// <summary>
		/// Critical number of cohorts intercepting the 60% of the radiation
		/// </summary>
		public static VarInfo CriticalNumOfCohortsForLightInterception
		{
			get
			{
				return _CriticalNumOfCohortsForLightInterception; 
			}
		}

		/// <summary>
		/// Water stress factor for carbon assimilation under water stress condition
		/// </summary>
		public static VarInfo CropWaterStressCarbonAssimilation_SWDF1
		{
			get
			{
				// SWDF1 defaults to 1.0, the top of its 0 to 1 range, and SWDF2 is declared with
				// the same bounds and default.
				return _CropWaterStressCarbonAssimilation_SWDF1; 
			}
		}

		/// <summary>
		/// Water stress factor for expansive growth under water stress condition
		/// </summary>
		public static VarInfo CropWaterStressExpansiveGrowth_SWDF2
		{
			get
			{
				return _CropWaterStressExpansiveGrowth_SWDF2; 
			}
		}

		/// <summary>
		/// water stress factor for tiller development under water stress condition
		/// </summary>
		public static VarInfo WaterStressOnTillerDevelopment
		{
			get
			{
				// This factor defaults to 0.0, unlike SWDF1 and SWDF2 which default to 1.0,
				// although all three share the 0 to 1 range.
				return _WaterStressOnTillerDevelopment; 
			}
		}

		/// <summary>
		/// Water stress factor for carbon assimilation in the first day of severe stress. Due to spikes in growth of a code interface between STEC and MARS driver which adds stress to a severely stressed plant 
		/// </summary>
		public static VarInfo WaterStressFactorInTheFirstDayOfSevereStress
		{
			get
			{
				// Its MaxValue of 0.25 is the lowest non-zero upper bound in the class. A value of
				// 0.3, for example, falls outside this record's range even though it is valid for
				// the 0 to 1 stress factors above.
				return _WaterStressFactorInTheFirstDayOfSevereStress; 
			}
		}

		/// <summary>
		/// Ratoon crop  true=ratoon, false=plant crop
		/// </summary>
		public static VarInfo RatoonCrop
		{
			get
			{
				// The record stores only metadata with value type Double; the code that reads the
				// variable decides how true and false map onto numbers.
				return _RatoonCrop; 
			}
		}

		/// <summary>
		/// Lodged effect due to biomass
		/// </summary>
		public static VarInfo MassEffectOnLodging
		{
			get
			{
				// This is the only record with a negative MinValue. Mass effect may run from -100
				// to 100, while the wind and topsoil saturation effects are bounded 0 to 10.
				return _MassEffectOnLodging; 
			}
		}

		/// <summary>
		/// Lodged effect due to wind
		/// </summary>
		public static VarInfo WindEffectOnLodging
		{
			get
			{
				return _WindEffectOnLodging; 
			}
		}

		/// <summary>
		/// Lodged effect due to topsoil saturation
		/// </summary>
		public static VarInfo TopsoilSaturationEffectOnLodging
		{
			get
			{
				return _TopsoilSaturationEffectOnLodging; 
			}
		}

		/// <summary>
		/// True if the topsoil (user defined) is saturated. It is assumed to be 30 cm
		/// </summary>
		public static VarInfo IsTheTopsoilSaturated
		{
			get
			{
				// The 30 cm depth in the summary is not stored anywhere in this record; only the
				// name, text, bounds and type are set.
				return _IsTheTopsoilSaturated; 
			}
		}

		/// <summary>
		/// Average number of alive leaves per tiller
		/// </summary>
		public static VarInfo AverageNumberOfLeavesPerTiller
		{
			get
			{
				return _AverageNumberOfLeavesPerTiller; 
			}
		}

		/// <summary>
		/// Average number of dead leaves per tiller
		/// </summary>
		public static VarInfo AverageNumberOfDeadLeavesPerTiller
		{
			get
			{
				return _AverageNumberOfDeadLeavesPerTiller; 
			}
		}

		/// <summary>
		/// num of tillers represented by the tiller of uniform properties
		/// </summary>
		public static VarInfo NumOfTillersRepresentedInTheCohort
		{
			get
			{
				// The units of m-2 make this the only per-area record in the class; every other
				// record uses a unitless label.
				return _NumOfTillersRepresentedInTheCohort; 
			}
		}

		/// <summary>
		/// ID for the consecutive year of the crop cycle
		/// </summary>
		public static VarInfo SimulationYearID
		{
			get
			{
				return _SimulationYearID; 
			}
		}

		/// <summary>
		/// ENUM to set the type of photosynthesys adopted in CX. if true PAR conversion efficiency is calculated with the Yin function
		/// </summary>
		public static VarInfo YinPhotosynthesis
		{
			get
			{
				// Like every other record, this one is described with value type Double, and its
				// minimum, maximum and default are all 0.0.
				return _YinPhotosynthesis; 
			}
		}

		/// <summary>
		/// It is the number of tillers in the steady-state phase of the crop growth
		/// </summary>
		public static VarInfo MaximumTillerPopulation
		{
			get
			{
				return _MaximumTillerPopulation; 
			}
		}

		/// <summary>
		/// Planting day of year, used to adjust  simulations start to day of 15 September of the relative sowing year
		/// </summary>
		public static VarInfo PlantingDay
		{
			get
			{
				// The range 1 to 366 covers every day of the year, including the last day of a
				// leap year.
				return _PlantingDay; 
			}
		}
		#endregion


		#region Private Methods
		/// <summary>
		/// Declares all variables, each version has to write its own implementation
		/// </summary>
		private static void DescribeVariables()
		{
			//Declares each single variable 
			_PARExtinctionCoefficient.Name = "PARExtinctionCoefficient";
			// Each block below makes the same eight assignments in the same order. Name is set to
			// the same text as the property that exposes the record, so a lookup by name string
			// lines up with the property name.
			_PARExtinctionCoefficient.Description = "Daily integrated PAR absorption";
			// For example, a value of 0.95 lies above this MaxValue of 0.9, while the default of
			// 0.7 sits inside the 0 to 0.9 range.
			_PARExtinctionCoefficient.MaxValue = 0.9;
			_PARExtinctionCoefficient.MinValue = 0.0;
			_PARExtinctionCoefficient.DefaultValue = 0.7;
			_PARExtinctionCoefficient.Units = "unitless"; 
			_PARExtinctionCoefficient.URL = "http://";
			// GetInstanceForName is called with the literal "Double" for every one of the 36
			// records, so all records in this class report the same value type name.
			_PARExtinctionCoefficient.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			_CanopyCoverCoefficient.Name = "CanopyCoverCoefficient";
			_CanopyCoverCoefficient.Description = "Coefficient of Canopy Cover ";
			_CanopyCoverCoefficient.MaxValue = 1000.0; 
			_CanopyCoverCoefficient.MinValue = 0.0; 
			_CanopyCoverCoefficient.DefaultValue = 10.0;
			_CanopyCoverCoefficient.Units = "unitless";
			_CanopyCoverCoefficient.URL = "http://";
			_CanopyCoverCoefficient.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_IsThePlantSeverelyStressed.Name = "IsThePlantSeverelyStressed";
			_IsThePlantSeverelyStressed.Description = "When plant is many time in stress";
			_IsThePlantSeverelyStressed.MaxValue = 1000.0;
			_IsThePlantSeverelyStressed.MinValue = 0.0;
			_IsThePlantSeverelyStressed.DefaultValue = 100.0; 
			_IsThePlantSeverelyStressed.Units = "unitless";
			_IsThePlantSeverelyStressed.URL = "http://";
			_IsThePlantSeverelyStressed.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_TillerAuxiliary.Name = "TillerAuxiliary";
			_TillerAuxiliary.Description = "All auxiliary variables describing the tiller within the population";
			// MinValue, MaxValue and DefaultValue are all 0.0 here. The other true-or-false
			// records below follow the same pattern: IsTillerAlive, CanTheLeafFurtherExpand,
			// RatoonCrop, IsTheTopsoilSaturated and YinPhotosynthesis.
			_TillerAuxiliary.MaxValue = 0.0; 
			_TillerAuxiliary.MinValue = 0.0; 
			_TillerAuxiliary.DefaultValue = 0.0; 
			_TillerAuxiliary.Units = "unitless";
			_TillerAuxiliary.URL = "http://";
			_TillerAuxiliary.ValueType = 			VarInfoValueTypes.GetInstanceForName("Double");

			_IsTillerAlive.Name = "IsTillerAlive";
			_IsTillerAlive.Description = "True if the tiller is alive (due to TillerPopulation decrease)";
			_IsTillerAlive.MaxValue = 0.0; 
			_IsTillerAlive.MinValue = 0.0; 
			_IsTillerAlive.DefaultValue = 0.0; 
			_IsTillerAlive.Units = "unitless";
			_IsTillerAlive.URL = "http://";
			_IsTillerAlive.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			_TillerID.Name = "TillerID";
			_TillerID.Description = "ID code to identify the cohort to which the tiller belongs";
			_TillerID.MaxValue = 10000.0;
			// A MinValue of 1.0 keeps zero out of the valid identifiers, and the default of 10.0
			// lies inside 1 to 10000.
			_TillerID.MinValue = 1.0; 
			_TillerID.DefaultValue = 10.0; 
			_TillerID.Units = "unitless";
			_TillerID.URL = "http://";
			_TillerID.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_LeafID.Name = "LeafID";
			_LeafID.Description = "Leaf identification code sorted by leaf emission (1 = oldest leaf)";
			// Leaf IDs run from 1, the oldest leaf by emission order, up to 70. The default of 10
			// therefore refers to the tenth leaf emitted.
			_LeafID.MaxValue = 70.0;
			_LeafID.MinValue = 1.0;
			_LeafID.DefaultValue = 10.0; 
			_LeafID.Units = "unitless";
			_LeafID.URL = "http://";
			_LeafID.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_CohortID.Name = "CohortID";
			_CohortID.Description = "ID code to identify the cohort to which the tillers belongs";
			_CohortID.MaxValue = 1000.0;
			_CohortID.MinValue = 1.0; 
			// Cohort IDs span 1 to 1000, a tenth of the span allowed for tiller IDs, with the same
			// default of 10.
			_CohortID.DefaultValue = 10.0;
			_CohortID.Units = "unitless";
			_CohortID.URL = "http://";
			_CohortID.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_CanTheLeafFurtherExpand.Name = "CanTheLeafFurtherExpand";
			_CanTheLeafFurtherExpand.Description = "True when the leaf can expand, false when it has reached its LeafAreaMax OR when there are 5 younger leaves in expansion";
			_CanTheLeafFurtherExpand.MaxValue = 0.0; 
			_CanTheLeafFurtherExpand.MinValue = 0.0; 
			_CanTheLeafFurtherExpand.DefaultValue = 0.0; 
			_CanTheLeafFurtherExpand.Units = "unitless";
			_CanTheLeafFurtherExpand.URL = "http://";
			_CanTheLeafFurtherExpand.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_IsTheLeafAlive.Name = "IsTheLeafAlive";
			_IsTheLeafAlive.Description = "True if the leaf is alive";
			_IsTheLeafAlive.MaxValue = 1000.0;
			_IsTheLeafAlive.MinValue = 0.0;
			_IsTheLeafAlive.DefaultValue = 100.0;
			_IsTheLeafAlive.Units = "unitless";
			_IsTheLeafAlive.URL = "http://";
			_IsTheLeafAlive.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_LayerID.Name = "LayerID";
			_LayerID.Description = "Layer code to identify the layer to which the layer belongs ";
			_LayerID.MaxValue = 50.0; 
			_LayerID.MinValue = 1.0; 
			// Layer IDs run 1 to 50, and the default points at layer 2.
			_LayerID.DefaultValue = 2.0; 
			_LayerID.Units = "unitless";
			_LayerID.URL = "http://";
			_LayerID.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_CropWaterStressForRootDepth.Name = "CropWaterStressForRootDepth";
			_CropWaterStressForRootDepth.Description = "Water stress affecting root depth increase";
			_CropWaterStressForRootDepth.MaxValue = 1.0; 
			_CropWaterStressForRootDepth.MinValue = 0.0; 
			// The default of 0.0 is the lower bound of the 0 to 1 range, unlike the carbon
			// assimilation and expansive growth stress factors, which default to their upper
			// bound.
			_CropWaterStressForRootDepth.DefaultValue = 0.0; 
			_CropWaterStressForRootDepth.Units = "unitless";
			_CropWaterStressForRootDepth.URL = "http://";
			_CropWaterStressForRootDepth.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			_RootMassBalanceCoefficient.Name = "RootMassBalanceCoefficient";
			_RootMassBalanceCoefficient.Description = "Root Mass Balance Coefficient";
			_RootMassBalanceCoefficient.MaxValue = 100.0; 
			_RootMassBalanceCoefficient.MinValue = 0.0; 
			// The default of 2.0 sits near the bottom of the 0 to 100 range.
			_RootMassBalanceCoefficient.DefaultValue = 2.0;
			_RootMassBalanceCoefficient.Units = "unitless";
			_RootMassBalanceCoefficient.URL = "http://";
			_RootMassBalanceCoefficient.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_PartitionFractionForAerialDryMass.Name = "PartitionFractionForAerialDryMass";
			_PartitionFractionForAerialDryMass.Description = "Partition fraction to aerial dry mass";
			_PartitionFractionForAerialDryMass.MaxValue = 1.0;
			_PartitionFractionForAerialDryMass.MinValue = 0.0;
			// The default aerial fraction of 0.6 pairs with the root fraction default of 0.4 set
			// below. Together they give 0.6 + 0.4 = 1.0 of the dry mass.
			_PartitionFractionForAerialDryMass.DefaultValue = 0.6;
			_PartitionFractionForAerialDryMass.Units = "unitless"; 
			_PartitionFractionForAerialDryMass.URL = "http://";
			_PartitionFractionForAerialDryMass.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			_StalkPartitioningCoefficient.Name = "StalkPartitioningCoefficient";
			_StalkPartitioningCoefficient.Description = "Partition fraction to stalk";
			_StalkPartitioningCoefficient.MaxValue = 1.0;
			_StalkPartitioningCoefficient.MinValue = 0.0;
			// The default stalk fraction of 0.65 is declared on its own 0 to 1 scale, independent
			// of the aerial and root fractions.
			_StalkPartitioningCoefficient.DefaultValue = 0.65;
			_StalkPartitioningCoefficient.Units = "unitless";
			_StalkPartitioningCoefficient.URL = "http://";
			_StalkPartitioningCoefficient.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_PartitionFractionForRoots.Name = "PartitionFractionForRoots";
			_PartitionFractionForRoots.Description = "Partition fractions for roots";
			_PartitionFractionForRoots.MaxValue = 1.0; 
			_PartitionFractionForRoots.MinValue = 0.0;
			_PartitionFractionForRoots.DefaultValue = 0.4;
			_PartitionFractionForRoots.Units = "unitless";
			_PartitionFractionForRoots.URL = "http://";
			_PartitionFractionForRoots.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_MiddayLightInterception.Name = "MiddayLightInterception";
			_MiddayLightInterception.Description = "Percentage of light intercepted at midday";
			_MiddayLightInterception.MaxValue = 1.0; 
			_MiddayLightInterception.MinValue = 0.0; 
			// Midday and integrated interception share the 0 to 1 range and the default of 0.5,
			// and so does the lodging-corrected value below.
			_MiddayLightInterception.DefaultValue = 0.5;
			_MiddayLightInterception.Units = "unitless";
			_MiddayLightInterception.URL = "http://";
			_MiddayLightInterception.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_IntegratedLightInterception.Name = "IntegratedLightInterception";
			_IntegratedLightInterception.Description = "Daily average of percentage light intercepted ";
			_IntegratedLightInterception.MaxValue = 1.0;
			_IntegratedLightInterception.MinValue = 0.0;
			_IntegratedLightInterception.DefaultValue = 0.5;
			_IntegratedLightInterception.Units = "unitless";
			_IntegratedLightInterception.URL = "http://";
			_IntegratedLightInterception.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_LightInterceptionCorrectedForLodging.Name = "LightInterceptionCorrectedForLodging";
			_LightInterceptionCorrectedForLodging.Description = "Light interception corrected for lodging";
			_LightInterceptionCorrectedForLodging.MaxValue = 1.0; 
			_LightInterceptionCorrectedForLodging.MinValue = 0.0; 
			_LightInterceptionCorrectedForLodging.DefaultValue = 0.5; 
			_LightInterceptionCorrectedForLodging.Units = "unitless";
			_LightInterceptionCorrectedForLodging.URL = "http://";
			_LightInterceptionCorrectedForLodging.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_CriticalNumOfCohortsForLightInterception.Name = "CriticalNumOfCohortsForLightInterception";
			_CriticalNumOfCohortsForLightInterception.Description = "Number of cohorts intercepting the 60% of incoming light. The growth of the leaves of these cohort is not limited by light";
			_CriticalNumOfCohortsForLightInterception.MaxValue = 200.0; 
			_CriticalNumOfCohortsForLightInterception.MinValue = 0.0; 
			// The default is 30 cohorts within an allowed 0 to 200.
			_CriticalNumOfCohortsForLightInterception.DefaultValue = 30.0; 
			_CriticalNumOfCohortsForLightInterception.Units = "unitless";
			_CriticalNumOfCohortsForLightInterception.URL = "http://";
			_CriticalNumOfCohortsForLightInterception.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_CropWaterStressCarbonAssimilation_SWDF1.Name = "CropWaterStressCarbonAssimilation_SWDF1";
			_CropWaterStressCarbonAssimilation_SWDF1.Description = "Water stress factor for carbon assmilation";
			_CropWaterStressCarbonAssimilation_SWDF1.MaxValue = 1.0;
			_CropWaterStressCarbonAssimilation_SWDF1.MinValue = 0.0;
			// A default at the upper bound of 1.0 is shared with the expansive growth factor
			// declared next.
			_CropWaterStressCarbonAssimilation_SWDF1.DefaultValue = 1.0; 
			_CropWaterStressCarbonAssimilation_SWDF1.Units = "unitless";
			_CropWaterStressCarbonAssimilation_SWDF1.URL = "http://";
			_CropWaterStressCarbonAssimilation_SWDF1.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_CropWaterStressExpansiveGrowth_SWDF2.Name = "CropWaterStressExpansiveGrowth_SWDF2";
			_CropWaterStressExpansiveGrowth_SWDF2.Description = "Water stress factor for expansive growth";
			_CropWaterStressExpansiveGrowth_SWDF2.MaxValue = 1.0; 
			_CropWaterStressExpansiveGrowth_SWDF2.MinValue = 0.0;
			_CropWaterStressExpansiveGrowth_SWDF2.DefaultValue = 1.0;
			_CropWaterStressExpansiveGrowth_SWDF2.Units = "unitless";
			_CropWaterStressExpansiveGrowth_SWDF2.URL = "http://";
			_CropWaterStressExpansiveGrowth_SWDF2.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			_WaterStressOnTillerDevelopment.Name = "WaterStressOnTillerDevelopment";
			_WaterStressOnTillerDevelopment.Description = "Water stress factor on tiller development";
			_WaterStressOnTillerDevelopment.MaxValue = 1.0; 
			_WaterStressOnTillerDevelopment.MinValue = 0.0;
			// The default of 0.0 is the lower bound of this record's 0 to 1 range.
			_WaterStressOnTillerDevelopment.DefaultValue = 0.0; 
			_WaterStressOnTillerDevelopment.Units = "unitless";
			_WaterStressOnTillerDevelopment.URL = "http://";
			_WaterStressOnTillerDevelopment.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_WaterStressFactorInTheFirstDayOfSevereStress.Name = "WaterStressFactorInTheFirstDayOfSevereStress";
			_WaterStressFactorInTheFirstDayOfSevereStress.Description = "Water stress factor for carbon assimilation in the first day of severe (i.e., factor below a critical value) water stress impact";
			// The 0 to 0.25 range confines this factor to the bottom quarter of the 0 to 1 scale
			// used by the other water stress records, and the default of 0.0 is its lower bound.
			_WaterStressFactorInTheFirstDayOfSevereStress.MaxValue = 0.25;
			_WaterStressFactorInTheFirstDayOfSevereStress.MinValue = 0.0;
			_WaterStressFactorInTheFirstDayOfSevereStress.DefaultValue = 0.0;
			_WaterStressFactorInTheFirstDayOfSevereStress.Units = "unitless";
			_WaterStressFactorInTheFirstDayOfSevereStress.URL = "http://";
			_WaterStressFactorInTheFirstDayOfSevereStress.ValueType =	VarInfoValueTypes.GetInstanceForName("Double");

			_RatoonCrop.Name = "RatoonCrop";
			_RatoonCrop.Description = "If true the crop is ratooned, if falso it is planted";
			_RatoonCrop.MaxValue = 0.0; 
			_RatoonCrop.MinValue = 0.0; 
			_RatoonCrop.DefaultValue = 0.0; 
			_RatoonCrop.Units = "unitless";
			_RatoonCrop.URL = "http://";
			_RatoonCrop.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");
			
			_MassEffectOnLodging.Name = "MassEffectOnLodging";
			_MassEffectOnLodging.Description = "Lodge score due to mass effect";
			_MassEffectOnLodging.MaxValue = 100.0;
			// The symmetric range of -100 to 100 with a default of 0.0 allows this score to move
			// either way from zero. The wind and saturation scores below cannot go below zero.
			_MassEffectOnLodging.MinValue = -100.0;
			_MassEffectOnLodging.DefaultValue = 0.0;
			_MassEffectOnLodging.Units = "unitless";
			_MassEffectOnLodging.URL = "http://";
			_MassEffectOnLodging.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_WindEffectOnLodging.Name = "WindEffectOnLodging";
			_WindEffectOnLodging.Description = "Lodge score due to wind effect";
			// The wind and topsoil saturation scores share the 0 to 10 range and the default of
			// 0.0.
			_WindEffectOnLodging.MaxValue = 10.0;
			_WindEffectOnLodging.MinValue = 0.0;
			_WindEffectOnLodging.DefaultValue = 0.0;
			_WindEffectOnLodging.Units = "unitless";
			_WindEffectOnLodging.URL = "http://";
			_WindEffectOnLodging.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_TopsoilSaturationEffectOnLodging.Name = "TopsoilSaturationEffectOnLodging";
			_TopsoilSaturationEffectOnLodging.Description = "Lodge score due to topsoil saturation effect";
			_TopsoilSaturationEffectOnLodging.MaxValue = 10.0;
			_TopsoilSaturationEffectOnLodging.MinValue = 0.0;
			_TopsoilSaturationEffectOnLodging.DefaultValue = 0.0;
			_TopsoilSaturationEffectOnLodging.Units = "unitlss";
			_TopsoilSaturationEffectOnLodging.URL = "http://";
			_TopsoilSaturationEffectOnLodging.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_IsTheTopsoilSaturated.Name = "IsTheTopsoilSaturated";
			_IsTheTopsoilSaturated.Description = "If true the topsoil layer (default is 30 cm) is saturated";
			_IsTheTopsoilSaturated.MaxValue = 0.0;
			_IsTheTopsoilSaturated.MinValue = 0.0;
			_IsTheTopsoilSaturated.DefaultValue = 0.0;
			_IsTheTopsoilSaturated.Units = "unitless";
			_IsTheTopsoilSaturated.URL = "http://";
			_IsTheTopsoilSaturated.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_AverageNumberOfLeavesPerTiller.Name = "AverageNumberOfLeavesPerTiller";
			_AverageNumberOfLeavesPerTiller.Description = "Average number of leaves per tiller";
			// Alive leaves per tiller may reach 60, ten more than the 50 allowed for dead leaves
			// in the next record.
			_AverageNumberOfLeavesPerTiller.MaxValue = 60.0;
			_AverageNumberOfLeavesPerTiller.MinValue = 0.0;
			_AverageNumberOfLeavesPerTiller.DefaultValue = 0.0;
			_AverageNumberOfLeavesPerTiller.Units = "unitless";
			_AverageNumberOfLeavesPerTiller.URL = "http://";
			_AverageNumberOfLeavesPerTiller.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_AverageNumberOfDeadLeavesPerTiller.Name = "AverageNumberOfDeadLeavesPerTiller";
			_AverageNumberOfDeadLeavesPerTiller.Description = "Average number of dead leaves per tiller";
			_AverageNumberOfDeadLeavesPerTiller.MaxValue = 50.0; 
			_AverageNumberOfDeadLeavesPerTiller.MinValue = 0.0;
			_AverageNumberOfDeadLeavesPerTiller.DefaultValue = 0.0;
			_AverageNumberOfDeadLeavesPerTiller.Units = "unitless";
			_AverageNumberOfDeadLeavesPerTiller.URL = "http://";
			_AverageNumberOfDeadLeavesPerTiller.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_NumOfTillersRepresentedInTheCohort.Name = "NumOfTillersRepresentedInTheCohort";
			_NumOfTillersRepresentedInTheCohort.Description = "Total number of tillers represented by the tiller of uniform properties";
			_NumOfTillersRepresentedInTheCohort.MaxValue = 100.0;
			_NumOfTillersRepresentedInTheCohort.MinValue = 0.0;
			_NumOfTillersRepresentedInTheCohort.DefaultValue = 1.0;
			// The per-square-metre units set this record apart from the unitless ones. The default
			// of 1.0 falls within the range of 0 to 100.
			_NumOfTillersRepresentedInTheCohort.Units = "m-2";
			_NumOfTillersRepresentedInTheCohort.URL = "http://";
			_NumOfTillersRepresentedInTheCohort.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");
		
			_SimulationYearID.Name = "SimulationYearID";
			_SimulationYearID.Description = "ID code identifying which consecutive year is currently being simulated";
			// Year IDs may run from 0 to 20, and the default of 1 marks the first simulated year.
			_SimulationYearID.MaxValue = 20.0;
			_SimulationYearID.MinValue = 0.0;
			_SimulationYearID.DefaultValue = 1.0;
			_SimulationYearID.Units = "unitless";
			_SimulationYearID.URL = "http://";
			_SimulationYearID.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_YinPhotosynthesis.Name = "YinPhotosynthesis";
			_YinPhotosynthesis.Description = "If true PAR conversion efficiency is calculated with the Yin function";
			_YinPhotosynthesis.MaxValue = 0.0;
			_YinPhotosynthesis.MinValue = 0.0;
			_YinPhotosynthesis.DefaultValue = 0.0;
			_YinPhotosynthesis.Units = "unitless";
			_YinPhotosynthesis.URL = "http://";
			_YinPhotosynthesis.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_MaximumTillerPopulation.Name = "MaximumTillerPopulation";
			_MaximumTillerPopulation.Description = "Maximum tiller population derived from rhizome biomass";
			// The tiller population is bounded 0 to 50, with a default of 1.0.
			_MaximumTillerPopulation.MaxValue = 50.0;
			_MaximumTillerPopulation.MinValue = 0.0;
			_MaximumTillerPopulation.DefaultValue = 1.0;
			_MaximumTillerPopulation.Units = "unitless";
			_MaximumTillerPopulation.URL = "http://";
			_MaximumTillerPopulation.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

			_PlantingDay.Name = "PlantingDay";
			_PlantingDay.Description = "Planting day of year";
			// MinValue and DefaultValue are both 1.0, so an unset planting day falls on the first
			// day of the year.
			_PlantingDay.MaxValue = 366.0; 
			_PlantingDay.MinValue = 1.0;
			_PlantingDay.DefaultValue = 1.0;
			_PlantingDay.Units = "unitless";
			_PlantingDay.URL = "http://";
			_PlantingDay.ValueType =  VarInfoValueTypes.GetInstanceForName("Double");

		}
		#endregion

		#region Public Constructor
		public AuxiliaryVarInfo(){}  
		#endregion
	}
}
