/*
 * Holds the values of one soil layer as plain mutable numbers: water content, temperature
 * extremes, depth and thickness, porosity, bulk density, water limits, root and nitrogen values,
 * and stress factors. Every property reads and writes its own backing field with no checks, so any
 * double, including negative values or NaN, is stored as given. The constructor creates a
 * ParametersIO bound to this instance, and both PropertiesDescription and Clone go through it.
 * ClearValues resets every value field to zero, while Clone starts from a shallow field copy
 * before handing that copy to ParametersIO.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ParametersManagement;
namespace JALDALIN.Cassandra.CaneML.Interfaces {
	public  class Layer : ICloneable, IDomainClass, IAnnotatable {
		private double _SoilWaterContent;
		private double _MaximumSoilTemperature;
		private double _MinimumSoilTemperature;
		private double _LayerBottomDepth;
		private double _LayerThickness;
		private double _SoilPorosity;
		private double _BulkDensity;
		private double _FieldCapacity;
		private double _PermanentWiltingPoint;
		private double _WeightFactorForRootDistribution;
		private double _RootLengthDensityCoefficient;
		private double _NitrateConcentration;
		private double _AmmoniumConcentration;
		private double _NitrogenStressForRootGrowth;
		private double _AnaerobicStressForRootGrowth;
		private double _RootLengthDensity;
		private int _LayerID;
		private double _WaterStressFactorForTillerDevelopment;
		private double _WaterStressFactorForRootDevelopment;
		/// <summary>
		/// Created once per instance in the constructor and never reassigned in this class;
		/// ClearValues leaves it alone, so a cleared layer keeps using the same ParametersIO.
		/// </summary>
		private ParametersIO _parametersIO;
		/// <summary>
		/// Passing this binds the helper to the instance being built, which is why
		/// PropertiesDescription and Clone can call it without arguments identifying the layer.
		/// </summary>
		public Layer() {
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
		public double RootLengthDensity {
			get { return _RootLengthDensity; }
			set { _RootLengthDensity = value; }
		}
		/// <summary>
		/// The only integer value here; ClearValues sets it to 0, the same value a newly
		/// constructed Layer starts with.
		/// </summary>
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
			get { return "Layer properties";  }
		}
		public virtual string URL {
			get { return "http://";  }
		}
		/// <summary>
		/// Delegates to this instance's ParametersIO, passing the IDomainClass type, and returns
		/// that helper's name-to-PropertyInfo dictionary as it comes back.
		/// </summary>
		public virtual IDictionary<string, System.Reflection.PropertyInfo> PropertiesDescription {
			get { return _parametersIO.GetCachedProperties(typeof(IDomainClass));  }
		}
		/// <summary>
		/// Sets all nineteen value fields to zero, LayerID included, and returns true in every
		/// case, so testing the result tells a caller nothing.
		/// </summary>
		public virtual bool ClearValues() {
			_SoilWaterContent = 0;
			_MaximumSoilTemperature = 0;
			_MinimumSoilTemperature = 0;
			_LayerBottomDepth = 0;
			_LayerThickness = 0;
			_SoilPorosity = 0;
			_BulkDensity = 0;
			_FieldCapacity = 0;
			_PermanentWiltingPoint = 0;
			_WeightFactorForRootDistribution = 0;
			_RootLengthDensityCoefficient = 0;
			_NitrateConcentration = 0;
			_AmmoniumConcentration = 0;
			_NitrogenStressForRootGrowth = 0;
			_AnaerobicStressForRootGrowth = 0;
			_RootLengthDensity = 0;
			_LayerID = 0;
			_WaterStressFactorForTillerDevelopment = 0;
			_WaterStressFactorForRootDevelopment = 0;
			return true;
		}
		/// <summary>
		/// Declared to return object to satisfy ICloneable, so callers must cast the result back to
		/// Layer.
		/// </summary>
		public virtual object Clone() {
			// MemberwiseClone copies every field bit for bit without running the constructor, so
			// right after this line the copy's _parametersIO still refers to the original's
			// ParametersIO.
			IDomainClass clonedInstance = (IDomainClass) this.MemberwiseClone();
			// Called on this instance's ParametersIO with the copy as argument, only after all
			// fields have been copied.
			_parametersIO.PopulateClonedCopy(clonedInstance);
			return clonedInstance;
		}
	}
}
