/*
 * Holds one set of rate and increment values as mutable doubles, plus two lists of doubles, each
 * exposed through a plain get/set property with no validation. A ParametersIO helper, created in
 * the constructor and bound to this instance, is used both to describe the properties through
 * reflection and to finish a clone. ClearValues returns every value field to its starting state.
 * Clone begins with a shallow copy that the helper then completes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ModelLayer.Core;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ParametersManagement;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	/// <summary>
    /// Class generated just to show schema of DomainClasses
	/// </summary>
	public class Rates : ICloneable, IDomainClass, IAnnotatable
	{
		
		
		#region Constructor
		
		public Rates()
		{
			// The helper is built from this instance before any other member runs.
			// PropertiesDescription and Clone both dereference _parametersIO without a null check,
			// and nothing else in this class assigns it.
			_parametersIO = new ParametersIO(this);
		}
		#endregion

		#region Private attributes
		
		/// <summary>
		/// These doubles start at 0 by C# default, the same value ClearValues writes back, so a new
		/// instance and a cleared one hold equal scalars.
		/// </summary>
		private double _TotalBiomassRate;
		private double _AerialDryMassIncrement;
		private double _RootBiomassRate;
		private double _StalkBiomassRate;
		private double _InterceptedPARRate;
		private double _MaximumTranspirationRate;
		private double _PotentialRootWaterUptakeRate;
		private double _GrossPhotosynthesisRate;
		private double _MaintenanceRespirationRate;
		private double _AerialDryMassMaintenanceRespirationRate;
		private double _RootBiomassMaintenanceRespirationRate;
		private double _GrowthRespirationRate;
		private double _PlantElongationRate;
		private double _StalkSucroseMassIncrement;
		private double _ActualStructuralSinkIncrement;
		private double _RootDepthRate;
		/// <summary>
		/// Both lists start empty rather than null, so callers can add to them right away on a
		/// fresh instance.
		/// </summary>
		private List<double> _RootLengthDensityGrowth = new List<double>();
		private List<double> _RootLengthDensityDeath = new List<double>();
		private double _NonStalkBiomassRate;
		private double _StalkStructuralMassIncrement;
		private double _RootLengthIncrement;
		/// <summary>
		/// Only this helper field survives ClearValues; the reset touches every other field.
		/// </summary>
		private ParametersIO _parametersIO;
		
		#endregion

		#region Public properties

		public double TotalBiomassRate
		{
			get{ return _TotalBiomassRate;}
			set{ _TotalBiomassRate = value;}
		}
		public double AerialDryMassIncrement
		{
			get{ return _AerialDryMassIncrement;}
			set{ _AerialDryMassIncrement = value;}
		}
		public double RootBiomassRate
		{
			get{ return _RootBiomassRate;}
			set{ _RootBiomassRate = value;}
		}
		public double StalkBiomassRate
		{
			get{ return _StalkBiomassRate;}
			set{ _StalkBiomassRate = value;}
		}
		public double InterceptedPARRate
		{
			get{ return _InterceptedPARRate;}
			set{ _InterceptedPARRate = value;}
		}
		public double MaximumTranspirationRate
		{
			get{ return _MaximumTranspirationRate;}
			set{ _MaximumTranspirationRate = value;}
		}
		public double PotentialRootWaterUptakeRate
		{
			get{ return _PotentialRootWaterUptakeRate;}
			set{ _PotentialRootWaterUptakeRate = value;}
		}
		public double GrossPhotosynthesisRate
		{
			get{ return _GrossPhotosynthesisRate;}
			set{ _GrossPhotosynthesisRate = value;}
		}
		public double MaintenanceRespirationRate
		{
			get{ return _MaintenanceRespirationRate;}
			set{ _MaintenanceRespirationRate = value;}
		}
		public double AerialDryMassMaintenanceRespirationRate
		{
			get{ return _AerialDryMassMaintenanceRespirationRate;}
			set{ _AerialDryMassMaintenanceRespirationRate = value;}
		}
		public double RootBiomassMaintenanceRespirationRate
		{
			get{ return _RootBiomassMaintenanceRespirationRate;}
			set{ _RootBiomassMaintenanceRespirationRate = value;}
		}
		public double GrowthRespirationRate
		{
			get{ return _GrowthRespirationRate;}
			set{ _GrowthRespirationRate = value;}
		}
		public double PlantElongationRate
		{
			get{ return _PlantElongationRate;}
			set{ _PlantElongationRate = value;}
		}
		public double StalkSucroseMassIncrement
		{
			get{ return _StalkSucroseMassIncrement;}
			set{ _StalkSucroseMassIncrement = value;}
		}
		public double ActualStructuralSinkIncrement
		{
			get{ return _ActualStructuralSinkIncrement;}
			set{ _ActualStructuralSinkIncrement = value;}
		}
		public double RootDepthRate
		{
			get{ return _RootDepthRate;}
			set{ _RootDepthRate = value;}
		}
		/// <summary>
		/// The getter hands out the stored list itself, so calling Add on the returned list changes
		/// this object. The setter accepts any reference, including null, which the next
		/// ClearValues call replaces with an empty list.
		/// </summary>
		public List<double> RootLengthDensityGrowth
		{
			get{ return _RootLengthDensityGrowth;}
			set{ _RootLengthDensityGrowth = value;}
		}
		public List<double> RootLengthDensityDeath
		{
			get{ return _RootLengthDensityDeath;}
			set{ _RootLengthDensityDeath = value;}
		}
		public double NonStalkBiomassRate
		{
			get{ return _NonStalkBiomassRate;}
			set{ _NonStalkBiomassRate = value;}
		}
		public double StalkStructuralMassIncrement
		{
			get{ return _StalkStructuralMassIncrement;}
			set{ _StalkStructuralMassIncrement = value;}
		}
		public double RootLengthIncrement
		{
			get{ return _RootLengthIncrement;}
			set{ _RootLengthIncrement = value;}
		}
		#endregion
		
		#region ParameterIO Region
		/// <summary>
		/// Fixed text, virtual so a derived class can return its own.
		/// </summary>
		public virtual string Description
		{
			get{ return "Rates";}
		}
		public virtual string URL
		{
			get{ return "http://";}
		}
		
		/// <summary>
		/// The mapping of property names to PropertyInfo comes from the helper, requested with the
		/// IDomainClass interface type rather than this object's runtime type.
		/// </summary>
		public virtual IDictionary<string,PropertyInfo> PropertiesDescription
		{
			get{return _parametersIO.GetCachedProperties(typeof(IDomainClass));}
		}
		
		#endregion

		/// <summary>
		/// Used to clear out all the input and state variables (in DomainClassificationType) 
		///	of a given TransferFunction Domain Class (Called out from TransferFunction.ClearInputsInState). 
		/// </summary>
		/// <returns>True if the domain class in question is a state or input, otherwise false</returns>
		public virtual bool ClearValues()
		{
			// Each scalar is set to 0 regardless of its sign or size. For example, a
			// TotalBiomassRate of 12.5 left over from an earlier step reads 0 afterwards.
			_TotalBiomassRate= 0;
			_AerialDryMassIncrement= 0;
			_RootBiomassRate= 0;
			_StalkBiomassRate= 0;
			_InterceptedPARRate= 0;
			_MaximumTranspirationRate= 0;
			_PotentialRootWaterUptakeRate= 0;
			_GrossPhotosynthesisRate= 0;
			_MaintenanceRespirationRate= 0;
			_AerialDryMassMaintenanceRespirationRate= 0;
			_RootBiomassMaintenanceRespirationRate= 0;
			_GrowthRespirationRate= 0;
			_PlantElongationRate= 0;
			_StalkSucroseMassIncrement= 0;
			_ActualStructuralSinkIncrement= 0;
			_RootDepthRate= 0;
			// The lists are replaced, not emptied in place. A caller that kept the old list from
			// the getter still sees its old values, while this object now points to a new empty
			// list.
			_RootLengthDensityGrowth= new List<double>();
			_RootLengthDensityDeath= new List<double>();
			_NonStalkBiomassRate= 0;
			_StalkStructuralMassIncrement= 0;
			_RootLengthIncrement= 0;
			// There is no branch that returns false, so every call reports true.
			return true;
		}
		
		/// <summary>
		/// The method is overridden to ensure that the array of 
		/// shared double values gets populated in the cloned object.
		/// </summary>
		public virtual object Clone()
		{
			//---> Do generic Cloning
			IDomainClass clonedObject = (IDomainClass)(this.MemberwiseClone());
			
			// MemberwiseClone is shallow, so the clone starts with both List<double> instances and
			// the _parametersIO reference of this object. This object's ParametersIO then fills in
			// the copy, giving it lists and a ParametersIO of its own.
			_parametersIO.PopulateClonedCopy(clonedObject);
			
			//---> Return cloned object
			return clonedObject;
		}

	}
}
