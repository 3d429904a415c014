/*
 * Holds one tiller's state as plain integer counts and double-valued measures, plus a list of
 * per-leaf LeafStates objects, all exposed through get/set properties with no validation. A
 * ParametersIO helper is built around the instance in the constructor. PropertiesDescription and
 * Clone later go through that helper. ClearValues returns every field to zero and the leaf list to
 * a new empty list, so one instance can be reused between runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ParametersManagement;
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using System.Collections;
using CRA.AgroManagement;
namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	public class TillerStates : ICloneable, IDomainClass, IAnnotatable
	{
		int _MaxNumOfGreenLeaves;
		int _TotalNumOfLeaves;
		int _NumOfNoMoreExpandingLeaves;
		int _NumOfExpandingLeaves;
		int _NumOfDeadLeaves;
		double _GreenLeafAreaPerTiller;
		double _TotalLeafAreaPerTiller;
		double _ThermalTimeForLeavesEmission;
		double _StalkHeight;
		/// <summary>
		/// Starting with an empty list means a freshly built instance never hands out a null
		/// LeafStates, although the setter can still store null or a list shared with other
		/// objects.
		/// </summary>
		List<LeafStates> _LeafStates = new List<LeafStates>();
		private ParametersIO _parametersIO;
		int _NumOfNoMoreExpandingGreenLeaves;
		int _TotalNumOfGreenLeaves;
		double _StalkHeightIncludingHighestTotalExpandedLeaf;
		double _LengthOfHighestTotalExpandedLeaf;

		public TillerStates()
		{
			// The helper receives this instance, so every later call through _parametersIO acts on
			// the object that created it.
			_parametersIO = new ParametersIO(this);

		}

		#region Properties

		public int MaxNumOfGreenLeaves
		{
			get
			{
				return _MaxNumOfGreenLeaves;
			}
			set
			{
				_MaxNumOfGreenLeaves = value;
			}
		}

		public int TotalNumOfLeaves
		{
			get
			{
				return _TotalNumOfLeaves;
			}
			set
			{
				_TotalNumOfLeaves = value;
			}
		}

		public int NumOfNoMoreExpandingLeaves
		{
			get
			{
				return _NumOfNoMoreExpandingLeaves;
			}
			set
			{
				_NumOfNoMoreExpandingLeaves = value;
			}
		}

		public int NumOfExpandingLeaves
		{
			get
			{
				return _NumOfExpandingLeaves;
			}
			set
			{
				_NumOfExpandingLeaves = value;
			}
		}

		public int NumOfDeadLeaves
		{
			get
			{
				return _NumOfDeadLeaves;
			}
			set
			{
				_NumOfDeadLeaves = value;
			}
		}

		public double GreenLeafAreaPerTiller
		{
			get
			{
				return _GreenLeafAreaPerTiller;
			}
			set
			{
				_GreenLeafAreaPerTiller = value;
			}
		}

		public double TotalLeafAreaPerTiller
		{
			get
			{
				return _TotalLeafAreaPerTiller;
			}
			set
			{
				_TotalLeafAreaPerTiller = value;
			}
		}

		public double ThermalTimeForLeavesEmission
		{
			get
			{
				return _ThermalTimeForLeavesEmission;
			}
			set
			{
				_ThermalTimeForLeavesEmission = value;
			}
		}

		public double StalkHeight
		{
			get
			{
				return _StalkHeight;
			}
			set
			{
				_StalkHeight = value;
			}
		}

		/// <summary>
		/// The getter returns the stored list itself, so callers that add or remove items change
		/// this object's state directly, and the setter keeps the reference it is given without
		/// copying.
		/// </summary>
		public List<LeafStates> LeafStates
		{
			get
			{
				return _LeafStates;
			}
			set
			{
				_LeafStates = value;
			}
		}

		public int NumOfNoMoreExpandingGreenLeaves
		{
			get
			{
				return _NumOfNoMoreExpandingGreenLeaves;
			}
			set
			{
				_NumOfNoMoreExpandingGreenLeaves = value;
			}
		}

		public int TotalNumOfGreenLeaves
		{
			get
			{
				return _TotalNumOfGreenLeaves;
			}
			set
			{
				_TotalNumOfGreenLeaves = value;
			}
		}

		public double StalkHeightIncludingHighestTotalExpandedLeaf
		{
			get
			{
				return _StalkHeightIncludingHighestTotalExpandedLeaf;
			}
			set
			{
				_StalkHeightIncludingHighestTotalExpandedLeaf = value;
			}
		}

		public double LengthOfHighestTotalExpandedLeaf
		{
			get
			{
				return _LengthOfHighestTotalExpandedLeaf;
			}
			set
			{
				_LengthOfHighestTotalExpandedLeaf = value;
			}
		}



		#endregion


		public virtual string Description
		{
			get
			{
				return "Tiller states";
			}
		}

		public virtual string URL
		{
			get
			{
				return "http://";
			}
		}

		#region IDomainClass Members

		public virtual IDictionary<string, PropertyInfo> PropertiesDescription
		{
			// Passing IDomainClass as the only entry in the type array scopes the property lookup
			// to that interface, and the dictionary returned is whatever ParametersIO gives back
			// for it.
			get { return _parametersIO.GetCachedProperties(new Type[] { typeof(IDomainClass) }); }
		}

		public virtual bool ClearValues()
		{
			//clear all variables
			_MaxNumOfGreenLeaves = 0;
			_TotalNumOfLeaves = 0;
			_NumOfNoMoreExpandingLeaves = 0;
			_NumOfExpandingLeaves = 0;
			_NumOfDeadLeaves = 0;
			_GreenLeafAreaPerTiller = 0;
			_TotalLeafAreaPerTiller = 0;
			_ThermalTimeForLeavesEmission = 0;
			_StalkHeight = 0;
			// As in the constructor, LeafStates is reset to a new empty list.
			_LeafStates = new List<LeafStates>();
			_NumOfNoMoreExpandingGreenLeaves = 0;
			_TotalNumOfGreenLeaves = 0;
			_StalkHeightIncludingHighestTotalExpandedLeaf = 0;
			_LengthOfHighestTotalExpandedLeaf = 0;
			// No step can fail, so the result is true every time.
			return true;
		}

		public virtual object Clone()
		{
			// MemberwiseClone copies fields shallowly, so at this point the clone shares this
			// object's LeafStates list and ParametersIO reference.
			IDomainClass clone = (IDomainClass)this.MemberwiseClone();
			// The shallow clone is passed to the helper before it is returned, so any further
			// population of the copy happens here.
			_parametersIO.PopulateClonedCopy(clone);

			return clone;
		}

		#endregion
	}
	
}
