/*
 * Gathers external state for the model: the per-layer soil, root, nitrogen and stress values that
 * Layer also holds, without root length density, plus potential root water uptake, total soil
 * thickness and a SoilLayers list of Layer objects. The scalars are plain fields with no checks,
 * so the instance holds one set of single-layer values beside a list of whole Layer objects. The
 * list starts empty from its field initializer, and ClearValues swaps in a new empty one. Clone
 * shallow-copies the instance and passes the copy to the ParametersIO made in the constructor.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ParametersManagement;
namespace JALDALIN.Cassandra.CaneML.Interfaces {
	public  class StatesExternal : ICloneable, IDomainClass, IAnnotatable {
		private double _SoilWaterContent;
		private double _MaximumSoilTemperature;
		private double _MinimumSoilTemperature;
		private double _LayerBottomDepth;
		private double _PotentialRootWaterUptakeFromTheSoil;
		private double _LayerThickness;
		private double _SoilPorosity;
		private double _BulkDensity;
		private double _FieldCapacity;
		private double _PermanentWiltingPoint;
		/// <summary>
		/// Non-null from construction on, but the SoilLayers setter can replace it with any list,
		/// including null, so code that iterates SoilLayers after an assignment cannot assume a
		/// list is present.
		/// </summary>
		private List<Layer> _SoilLayers = new List<Layer>();
		private double _SoilThickness;
		private double _WeightFactorForRootDistribution;
		private double _RootLengthDensityCoefficient;
		private double _NitrateConcentration;
		private double _AmmoniumConcentration;
		private double _NitrogenStressForRootGrowth;
		private double _AnaerobicStressForRootGrowth;
		private int _LayerID;
		private double _WaterStressFactorForTillerDevelopment;
		private double _WaterStressFactorForRootDevelopment;
		private ParametersIO _parametersIO;
		public StatesExternal() {
			_parametersIO = new ParametersIO(this);
		}
		public double SoilWaterContent {
			get { return _SoilWaterContent; }
			set { _SoilWaterContent = value; }
		}
		public double MaximumSoilTemperature {
			get { return _MaximumSoilTemperature; }
			set { _MaximumSoilTemperature = value; }
		}
		public double MinimumSoilTemperature {
			get { return _MinimumSoilTemperature; }
			set { _MinimumSoilTemperature = value; }
		}
		public double LayerBottomDepth {
			get { return _LayerBottomDepth; }
			set { _LayerBottomDepth = value; }
		}
		public double PotentialRootWaterUptakeFromTheSoil {
			get { return _PotentialRootWaterUptakeFromTheSoil; }
			set { _PotentialRootWaterUptakeFromTheSoil = value; }
		}
		public double LayerThickness {
			get { return _LayerThickness; }
			set { _LayerThickness = value; }
		}
		public double SoilPorosity {
			get { return _SoilPorosity; }
			set { _SoilPorosity = value; }
		}
		public double BulkDensity {
			get { return _BulkDensity; }
			set { _BulkDensity = value; }
		}
		public double FieldCapacity {
			get { return _FieldCapacity; }
			set { _FieldCapacity = value; }
		}
		public double PermanentWiltingPoint {
			get { return _PermanentWiltingPoint; }
			set { _PermanentWiltingPoint = value; }
		}
		/// <summary>
		/// The setter stores the caller's list reference without copying, and the getter hands out
		/// the live list, so layers added or removed through either reference show up in both
		/// places.
		/// </summary>
		public List<Layer> SoilLayers {
			get { return _SoilLayers; }
			set { _SoilLayers = value; }
		}
		/// <summary>
		/// Stored on its own and not computed from SoilLayers; adding or removing layers leaves
		/// this value unchanged.
		/// </summary>
		public double SoilThickness {
			get { return _SoilThickness; }
			set { _SoilThickness = value; }
		}
		public double WeightFactorForRootDistribution {
			get { return _WeightFactorForRootDistribution; }
			set { _WeightFactorForRootDistribution = value; }
		}
		public double RootLengthDensityCoefficient {
			get { return _RootLengthDensityCoefficient; }
			set { _RootLengthDensityCoefficient = value; }
		}
		public double NitrateConcentration {
			get { return _NitrateConcentration; }
			set { _NitrateConcentration = value; }
		}
		public double AmmoniumConcentration {
			get { return _AmmoniumConcentration; }
			set { _AmmoniumConcentration = value; }
		}
		public double NitrogenStressForRootGrowth {
			get { return _NitrogenStressForRootGrowth; }
			set { _NitrogenStressForRootGrowth = value; }
		}
		public double AnaerobicStressForRootGrowth {
			get { return _AnaerobicStressForRootGrowth; }
			set { _AnaerobicStressForRootGrowth = value; }
		}
		public int LayerID {
			get { return _LayerID; }
			set { _LayerID = value; }
		}
		public double WaterStressFactorForTillerDevelopment {
			get { return _WaterStressFactorForTillerDevelopment; }
			set { _WaterStressFactorForTillerDevelopment = value; }
		}
		public double WaterStressFactorForRootDevelopment {
			get { return _WaterStressFactorForRootDevelopment; }
			set { _WaterStressFactorForRootDevelopment = value; }
		}
		public virtual string Description {
			get { return "States external";  }
		}
		public virtual string URL {
			get { return "http://";  }
		}
		/// <summary>
		/// Same lookup as in Layer, through the ParametersIO bound to this instance.
		/// </summary>
		public virtual IDictionary<string, System.Reflection.PropertyInfo> PropertiesDescription {
			get { return _parametersIO.GetCachedProperties(typeof(IDomainClass));  }
		}
		/// <summary>
		/// Like the constructor, this sets SoilLayers to a new empty list, so layers can be added
		/// after ClearValues without first assigning a list.
		/// </summary>
		public virtual bool ClearValues() {
			_SoilWaterContent = 0;
			_MaximumSoilTemperature = 0;
			_MinimumSoilTemperature = 0;
			_LayerBottomDepth = 0;
			_PotentialRootWaterUptakeFromTheSoil = 0;
			_LayerThickness = 0;
			_SoilPorosity = 0;
			_BulkDensity = 0;
			_FieldCapacity = 0;
			_PermanentWiltingPoint = 0;
			// Replacing the list rather than emptying it leaves untouched any list a caller passed
			// in through SoilLayers, and any clone still sharing the old list keeps its layers.
			_SoilLayers = new List<Layer>();
			_SoilThickness = 0;
			_WeightFactorForRootDistribution = 0;
			_RootLengthDensityCoefficient = 0;
			_NitrateConcentration = 0;
			_AmmoniumConcentration = 0;
			_NitrogenStressForRootGrowth = 0;
			_AnaerobicStressForRootGrowth = 0;
			_LayerID = 0;
			_WaterStressFactorForTillerDevelopment = 0;
			_WaterStressFactorForRootDevelopment = 0;
			return true;
		}
		/// <summary>
		/// Declared to return object per ICloneable, so callers cast the result back to
		/// StatesExternal.
		/// </summary>
		public virtual object Clone() {
			// MemberwiseClone copies the SoilLayers reference, not the list or its Layer objects,
			// so until PopulateClonedCopy runs, the copy and the original share one list and the
			// same layers; copying an individual layer takes Layer.Clone.
			IDomainClass clonedInstance = (IDomainClass) this.MemberwiseClone();
			// Called on the original's ParametersIO with the copy, after every field including the
			// shared list reference has been copied.
			_parametersIO.PopulateClonedCopy(clonedInstance);
			return clonedInstance;
		}
	}
}
