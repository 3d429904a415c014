/*
 * Builds one shared VarInfo description for each per-layer soil variable and exposes them through
 * static read-only properties. The static constructor first allocates every VarInfo and then calls
 * DescribeVariables, which sets each one's name, description, bounds, default, units, link and
 * value type. That order matters, because DescribeVariables writes into the objects and would hit
 * null fields if it ran before they were allocated. The instance members Description, URL and
 * DomainClassOfReference implement IVarInfoClass and describe the group as a whole. Because the
 * backing fields are static, every instance and every caller reach the same stored objects.
 */
using System;


using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using CRA.AgroManagement;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	/// <summary>
	/// Groups the metadata for one soil layer's variables. No per-instance state exists, so
	/// creating several instances changes nothing the static properties return.
	/// </summary>
	public class LayerVarInfo: IVarInfoClass
	{
		/// <summary>
		/// One static field per variable, each assigned exactly once in the static constructor.
		/// Nothing else in this class reassigns them.
		/// </summary>
		private static VarInfo _SoilWaterContent;
		private static VarInfo _MaximumSoilTemperature;
		private static VarInfo _MinimumSoilTemperature;
		private static VarInfo _LayerBottomDepth;
		private static VarInfo _LayerThickness;
		private static VarInfo _SoilPorosity;
		private static VarInfo _BulkDensity;
		private static VarInfo _FieldCapacity;
		private static VarInfo _PermanentWiltingPoint;
		private static VarInfo _WeightFactorForRootDistribution;
		private static VarInfo _RootLengthDensityCoefficient;
		private static VarInfo _NitrateConcentration;
		private static VarInfo _AmmoniumConcentration;
		private static VarInfo _NitrogenStressForRootGrowth;
		private static VarInfo _AnaerobicStressForRootGrowth;
		private static VarInfo _RootLengthDensity;
		private static VarInfo _LayerID;
		private static VarInfo _WaterStressFactorForTillerDevelopment;
		private static VarInfo _WaterStressFactorForRootDevelopment;

		/// <summary>
		/// Runs once, before the first static property read or the first instance creation. Every
		/// variable's metadata is therefore complete before any caller can see it.
		/// </summary>
		static LayerVarInfo()
		{
			_SoilWaterContent = new VarInfo();
			_MaximumSoilTemperature = new VarInfo();
			_MinimumSoilTemperature = new VarInfo();
			_LayerBottomDepth = new VarInfo();
			_LayerThickness = new VarInfo();
			_SoilPorosity = new VarInfo();
			_BulkDensity = new VarInfo();
			_FieldCapacity = new VarInfo();
			_PermanentWiltingPoint = new VarInfo();
			_WeightFactorForRootDistribution = new VarInfo();
			_RootLengthDensityCoefficient = new VarInfo();
			_NitrateConcentration = new VarInfo();
			_AmmoniumConcentration = new VarInfo();
			_NitrogenStressForRootGrowth = new VarInfo();
			_AnaerobicStressForRootGrowth = new VarInfo();
			_RootLengthDensity = new VarInfo();
			_LayerID = new VarInfo();
			_WaterStressFactorForTillerDevelopment = new VarInfo();
			_WaterStressFactorForRootDevelopment = new VarInfo();
			
			// Must stay after all the allocations above. Each block in DescribeVariables
			// dereferences its field, so moving this call earlier, or adding a variable without
			// allocating it first, would throw a NullReferenceException here.
			DescribeVariables();
		}
			
									
		/// <summary>
		/// Virtual, so a subclass can override the group text. The other two instance properties
		/// are not virtual.
		/// </summary>
		public virtual string Description
		{
			get	{return "Layer properties";}			
		}
		
		/// <summary>
		/// Returns the same fixed link text that DescribeVariables assigns to every variable's URL.
		/// </summary>
		public string URL
		{
			get	{return "http://";}
		}
		
		/// <summary>
		/// Names the domain class, "Layer", that all the variables in this group belong to.
		/// </summary>
		public string DomainClassOfReference
		{
			get	{return "Layer";}
		}		
		
		/// <summary>
		/// Each static getter hands back the field set up by the static constructor. These
		/// properties have no setter, so callers cannot swap in another VarInfo through this class.
		/// </summary>
		public static VarInfo SoilWaterContent
		{
			get	{return _SoilWaterContent;}			
		}
			
		public static VarInfo MaximumSoilTemperature
		{
			get	{return _MaximumSoilTemperature;}			
		}
			
		public static VarInfo MinimumSoilTemperature
		{
			get	{return _MinimumSoilTemperature;}			
		}
			
		public static VarInfo LayerBottomDepth
		{
			get	{return _LayerBottomDepth;}			
		}
			
		public static VarInfo LayerThickness
		{
			get	{return _LayerThickness;}			
		}
			
		public static VarInfo SoilPorosity
		{
			get	{return _SoilPorosity;}			
		}
			
		public static VarInfo BulkDensity
		{
			get	{return _BulkDensity;}			
		}
			
		public static VarInfo FieldCapacity
		{
			get	{return _FieldCapacity;}			
		}
			
		public static VarInfo PermanentWiltingPoint
		{
			get	{return _PermanentWiltingPoint;}			
		}
			
		public static VarInfo WeightFactorForRootDistribution
		{
			get	{return _WeightFactorForRootDistribution;}			
		}
			
		public static VarInfo RootLengthDensityCoefficient
		{
			get	{return _RootLengthDensityCoefficient;}			
		}
			
		public static VarInfo NitrateConcentration
		{
			get	{return _NitrateConcentration;}			
		}
			
		public static VarInfo AmmoniumConcentration
		{
			get	{return _AmmoniumConcentration;}			
		}
			
		public static VarInfo NitrogenStressForRootGrowth
		{
			get	{return _NitrogenStressForRootGrowth;}			
		}
			
		public static VarInfo AnaerobicStressForRootGrowth
		{
			get	{return _AnaerobicStressForRootGrowth;}			
		}
			
		public static VarInfo RootLengthDensity
		{
			get	{return _RootLengthDensity;}			
		}
			
		public static VarInfo LayerID
		{
			get	{return _LayerID;}			
		}
			
		public static VarInfo WaterStressFactorForTillerDevelopment
		{
			get	{return _WaterStressFactorForTillerDevelopment;}			
		}
			
		public static VarInfo WaterStressFactorForRootDevelopment
		{
			get	{return _WaterStressFactorForRootDevelopment;}			
		}
			
		/// <summary>
		/// Fills each VarInfo with the same eight assignments in the same order: Name, Description,
		/// MaxValue, MinValue, DefaultValue, Units, URL, ValueType. The Name string matches the
		/// property name. Each default lies inside its own MinValue..MaxValue range, so a model
		/// initialised from defaults starts within bounds.
		/// </summary>
		private static void DescribeVariables()
		{
			 _SoilWaterContent.Name = "SoilWaterContent";
			 _SoilWaterContent.Description = "Water content of the i-th layer" ;
			 _SoilWaterContent.MaxValue = 1 ;
			 _SoilWaterContent.MinValue = 0 ;
			 // The explicit double cast marks the fractional defaults. Whole-number bounds and
			 // defaults such as 1 and 0 are written as integer literals instead.
			 _SoilWaterContent.DefaultValue = (double)0.3 ;
			 _SoilWaterContent.Units = "m3 m-3";
			 _SoilWaterContent.URL = "http://" ;
			 // The value type is looked up by its name string, "Double" here. It is resolved once
			 // per variable when the metadata is built.
			 _SoilWaterContent.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _MaximumSoilTemperature.Name = "MaximumSoilTemperature";
			 _MaximumSoilTemperature.Description = "Maximum daily soil temperature" ;
			 _MaximumSoilTemperature.MaxValue = 60 ;
			 // Both temperature variables share the range -50 to 60 °C.
			 _MaximumSoilTemperature.MinValue = -50 ;
			 _MaximumSoilTemperature.DefaultValue = 20 ;
			 _MaximumSoilTemperature.Units = "°C";
			 _MaximumSoilTemperature.URL = "http://" ;
			 _MaximumSoilTemperature.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _MinimumSoilTemperature.Name = "MinimumSoilTemperature";
			 _MinimumSoilTemperature.Description = "Minimum daily soil temperature" ;
			 _MinimumSoilTemperature.MaxValue = 60 ;
			 _MinimumSoilTemperature.MinValue = -50 ;
			 // This default is the same as the maximum temperature default, so a layer built from
			 // defaults has max = min = 20 °C.
			 _MinimumSoilTemperature.DefaultValue = 20 ;
			 _MinimumSoilTemperature.Units = "°C";
			 _MinimumSoilTemperature.URL = "http://" ;
			 _MinimumSoilTemperature.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _LayerBottomDepth.Name = "LayerBottomDepth";
			 _LayerBottomDepth.Description = "Depth from the surface to the base of the i-th soil layer" ;
			 _LayerBottomDepth.MaxValue = 1000 ;
			 _LayerBottomDepth.MinValue = 0 ;
			 // A default bottom depth of 450 cm with the LayerThickness default of 10 cm would
			 // describe the 45th layer of a stack of uniform 10 cm layers. Both values stay inside
			 // the 0..1000 cm bounds.
			 _LayerBottomDepth.DefaultValue = 450 ;
			 _LayerBottomDepth.Units = "cm";
			 _LayerBottomDepth.URL = "http://" ;
			 _LayerBottomDepth.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _LayerThickness.Name = "LayerThickness";
			 _LayerThickness.Description = "Soil layer thickness" ;
			 _LayerThickness.MaxValue = 1000 ;
			 _LayerThickness.MinValue = 0 ;
			 _LayerThickness.DefaultValue = 10 ;
			 _LayerThickness.Units = "cm";
			 _LayerThickness.URL = "http://" ;
			 _LayerThickness.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _SoilPorosity.Name = "SoilPorosity";
			 _SoilPorosity.Description = "Porosity of the i-th layer" ;
			 _SoilPorosity.MaxValue = 1 ;
			 _SoilPorosity.MinValue = 0 ;
			 // The water-related defaults are ordered: wilting point 0.2 < soil water content 0.3
			 // < field capacity 0.35 < porosity 0.4. This keeps a default layer's water between
			 // its wilting point and field capacity.
			 _SoilPorosity.DefaultValue = (double)0.4 ;
			 _SoilPorosity.Units = "m3 m-3";
			 _SoilPorosity.URL = "http://" ;
			 _SoilPorosity.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _BulkDensity.Name = "BulkDensity";
			 _BulkDensity.Description = "Bulk density" ;
			 _BulkDensity.MaxValue = 100 ;
			 _BulkDensity.MinValue = 0 ;
			 // The default bulk density of 3 g cm-3 sits well inside the wide 0..100 bound.
			 _BulkDensity.DefaultValue = 3 ;
			 _BulkDensity.Units = "g cm-3";
			 _BulkDensity.URL = "http://" ;
			 _BulkDensity.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _FieldCapacity.Name = "FieldCapacity";
			 _FieldCapacity.Description = "Field capacity" ;
			 _FieldCapacity.MaxValue = 1 ;
			 _FieldCapacity.MinValue = 0 ;
			 _FieldCapacity.DefaultValue = (double)0.35 ;
			 _FieldCapacity.Units = "m3 m-3";
			 _FieldCapacity.URL = "http://" ;
			 _FieldCapacity.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _PermanentWiltingPoint.Name = "PermanentWiltingPoint";
			 _PermanentWiltingPoint.Description = "Permanent Wilting Point" ;
			 _PermanentWiltingPoint.MaxValue = 1 ;
			 _PermanentWiltingPoint.MinValue = 0 ;
			 _PermanentWiltingPoint.DefaultValue = (double)0.2 ;
			 _PermanentWiltingPoint.Units = "m m-3";
			 _PermanentWiltingPoint.URL = "http://" ;
			 _PermanentWiltingPoint.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _WeightFactorForRootDistribution.Name = "WeightFactorForRootDistribution";
			 _WeightFactorForRootDistribution.Description = "Weight factor for root distribution" ;
			 _WeightFactorForRootDistribution.MaxValue = 1 ;
			 _WeightFactorForRootDistribution.MinValue = 0 ;
			 // Both root distribution parameters default to 0, their lower bound.
			 _WeightFactorForRootDistribution.DefaultValue = 0 ;
			 _WeightFactorForRootDistribution.Units = "unitless";
			 _WeightFactorForRootDistribution.URL = "http://" ;
			 _WeightFactorForRootDistribution.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _RootLengthDensityCoefficient.Name = "RootLengthDensityCoefficient";
			 _RootLengthDensityCoefficient.Description = "Coefficient of root length density" ;
			 _RootLengthDensityCoefficient.MaxValue = 100 ;
			 _RootLengthDensityCoefficient.MinValue = 0 ;
			 _RootLengthDensityCoefficient.DefaultValue = 0 ;
			 _RootLengthDensityCoefficient.Units = "unitless";
			 _RootLengthDensityCoefficient.URL = "http://" ;
			 _RootLengthDensityCoefficient.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _NitrateConcentration.Name = "NitrateConcentration";
			 _NitrateConcentration.Description = "Nitrate concentration in the i-th soil layer" ;
			 // Nitrate and ammonium share the same 0..30 g m-3 range and a default of 0.
			 _NitrateConcentration.MaxValue = 30 ;
			 _NitrateConcentration.MinValue = 0 ;
			 _NitrateConcentration.DefaultValue = 0 ;
			 _NitrateConcentration.Units = "g m-3";
			 _NitrateConcentration.URL = "http://" ;
			 _NitrateConcentration.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _AmmoniumConcentration.Name = "AmmoniumConcentration";
			 _AmmoniumConcentration.Description = "Ammonium concentration in the i-th soil layer" ;
			 _AmmoniumConcentration.MaxValue = 30 ;
			 _AmmoniumConcentration.MinValue = 0 ;
			 _AmmoniumConcentration.DefaultValue = 0 ;
			 _AmmoniumConcentration.Units = "g m-3";
			 _AmmoniumConcentration.URL = "http://" ;
			 _AmmoniumConcentration.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _NitrogenStressForRootGrowth.Name = "NitrogenStressForRootGrowth";
			 _NitrogenStressForRootGrowth.Description = "Nitrogen stress coefficient for root growth" ;
			 _NitrogenStressForRootGrowth.MaxValue = 1 ;
			 _NitrogenStressForRootGrowth.MinValue = 0 ;
			 // The stress coefficients default to 1, the top of their 0..1 range. The same holds
			 // for the anaerobic stress and both water stress factors below.
			 _NitrogenStressForRootGrowth.DefaultValue = 1 ;
			 _NitrogenStressForRootGrowth.Units = "unitless";
			 _NitrogenStressForRootGrowth.URL = "http://" ;
			 _NitrogenStressForRootGrowth.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _AnaerobicStressForRootGrowth.Name = "AnaerobicStressForRootGrowth";
			 _AnaerobicStressForRootGrowth.Description = "Anaerobic stress for root growth" ;
			 _AnaerobicStressForRootGrowth.MaxValue = 1 ;
			 _AnaerobicStressForRootGrowth.MinValue = 0 ;
			 _AnaerobicStressForRootGrowth.DefaultValue = 1 ;
			 _AnaerobicStressForRootGrowth.Units = "unitless";
			 _AnaerobicStressForRootGrowth.URL = "http://" ;
			 _AnaerobicStressForRootGrowth.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _RootLengthDensity.Name = "RootLengthDensity";
			 _RootLengthDensity.Description = "Root length density in the i-th soil layer" ;
			 // Root length density is bounded to 0..5 cm cm-3 and starts at 0 by default.
			 _RootLengthDensity.MaxValue = 5 ;
			 _RootLengthDensity.MinValue = 0 ;
			 _RootLengthDensity.DefaultValue = 0 ;
			 _RootLengthDensity.Units = "cm cm-3";
			 _RootLengthDensity.URL = "http://" ;
			 _RootLengthDensity.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _LayerID.Name = "LayerID";
			 _LayerID.Description = "Layer ID" ;
			 _LayerID.MaxValue = 100 ;
			 _LayerID.MinValue = 0 ;
			 _LayerID.DefaultValue = 1 ;
			 _LayerID.Units = "unitless";
			 _LayerID.URL = "http://" ;
			 // LayerID is the only variable here typed "Integer". All the others use "Double". Its
			 // default is 1 and its range is 0..100.
			 _LayerID.ValueType = VarInfoValueTypes.GetInstanceForName("Integer") ;
			 _WaterStressFactorForTillerDevelopment.Name = "WaterStressFactorForTillerDevelopment";
			 _WaterStressFactorForTillerDevelopment.Description = "Water stress factor of the i-th soil layer for tiller development" ;
			 _WaterStressFactorForTillerDevelopment.MaxValue = 1 ;
			 _WaterStressFactorForTillerDevelopment.MinValue = 0 ;
			 // Uses the same bounds and default as the root-development factor that follows. Only
			 // the Name and Description tell the two apart.
			 _WaterStressFactorForTillerDevelopment.DefaultValue = 1 ;
			 _WaterStressFactorForTillerDevelopment.Units = "unitless";
			 _WaterStressFactorForTillerDevelopment.URL = "http://" ;
			 _WaterStressFactorForTillerDevelopment.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
			 _WaterStressFactorForRootDevelopment.Name = "WaterStressFactorForRootDevelopment";
			 _WaterStressFactorForRootDevelopment.Description = "Water stress factor of the i-th soil layer for root development" ;
			 _WaterStressFactorForRootDevelopment.MaxValue = 1 ;
			 _WaterStressFactorForRootDevelopment.MinValue = 0 ;
			 _WaterStressFactorForRootDevelopment.DefaultValue = 1 ;
			 _WaterStressFactorForRootDevelopment.Units = "unitless";
			 _WaterStressFactorForRootDevelopment.URL = "http://" ;
			 // This is the last assignment, so once the static constructor returns, all nineteen
			 // variables carry a value type.
			 _WaterStressFactorForRootDevelopment.ValueType = VarInfoValueTypes.GetInstanceForName("Double") ;
		}		
	}
}
