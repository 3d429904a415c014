/*
 * Describes the state variables of a tiller and of its leaves as metadata, not live values, with
 * one class per domain class. Each class keeps one static VarInfo per variable. Its static
 * constructor calls DescribeVariables once, which sets each entry's name, description, bounds,
 * default, units and value type. Read-only static properties then hand the entries out. The
 * instance properties Description, URL and DomainClassOfReference say which domain class a catalog
 * belongs to. Because every entry is static, all instances and callers of a class share the same
 * metadata, and the first use of a class runs the whole setup.
 */
using System;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Summary description for TillerStates.
    /// </summary>
    public class TillerStatesVarInfo : IVarInfoClass
    {
		
	
		/// <summary>
		/// Every field gets its own VarInfo here. Static field initializers run in textual order
		/// before the static constructor body, so all fourteen entries exist by the time
		/// DescribeVariables writes to them.
		/// </summary>
		private static VarInfo _MaxNumOfGreenLeaves  = new VarInfo();
		/// <summary>
		/// Virtual, unlike URL and DomainClassOfReference, so a subclass can override the catalog's
		/// display text while the other two can only be hidden.
		/// </summary>
		public virtual string Description { get { return "Tiller states"; } }
		private static VarInfo _TotalNumOfLeaves  = new VarInfo();
		private static VarInfo _NumOfNoMoreExpandingLeaves  = new VarInfo();
		private static VarInfo _NumOfExpandingLeaves  = new VarInfo();
		public string URL { get { return "http://"; } }
		private static VarInfo _NumOfDeadLeaves  = new VarInfo();
		private static VarInfo _GreenLeafAreaPerTiller  = new VarInfo();
		private static VarInfo _TotalLeafAreaPerTiller  = new VarInfo();
		private static VarInfo _ThermalTimeForLeavesEmission  = new VarInfo();
		private static VarInfo _StalkHeight  = new VarInfo();
		private static VarInfo _LeafStates  = new VarInfo();
		private static VarInfo _NumOfNoMoreExpandingGreenLeaves  = new VarInfo();
		private static VarInfo _TotalNumOfGreenLeaves  = new VarInfo();
		/// <summary>
		/// Names the domain class these entries describe. It is a constant string, so renaming that
		/// class means editing it here by hand.
		/// </summary>
		public string DomainClassOfReference { get { return "TillerStates"; } }
		private static VarInfo _StalkHeightIncludingHighestTotalExpandedLeaf  = new VarInfo();
		private static VarInfo _LengthOfHighestTotalExpandedLeaf  = new VarInfo();



		/// <summary>
		/// Runs at most once, before the first instance is created or any static member is used, so
		/// callers of the static properties get entries that are already filled in.
		/// </summary>
		static TillerStatesVarInfo()
		{
			// build meta-data for the variables
			DescribeVariables();
		}


		#region Private Methods
		/// <summary>
		/// Builds meta-data for all variables owned by or referencable from
		/// instances of this class
		/// </summary>
		private static void DescribeVariables()
		{
		
			// MaxNumOfGreenLeaves
			_MaxNumOfGreenLeaves.Name = "MaxNumOfGreenLeaves";
			// Every entry gets the same seven assignments, from name through value type. A new
			// variable needs a field, a block here with all seven assignments, and a static
			// property, or it keeps whatever a fresh VarInfo holds.
			_MaxNumOfGreenLeaves.Description = "Maximum number of green leaves per tiller";
			// Range 0 to 1000 with default 10, which lies inside it. The other leaf counts in this
			// class share the 0 to 1000 range, except NumOfDeadLeaves.
			_MaxNumOfGreenLeaves.MaxValue = 1000;
			_MaxNumOfGreenLeaves.MinValue = 0;
			_MaxNumOfGreenLeaves.DefaultValue = 10;
			_MaxNumOfGreenLeaves.Units = "unitless";
			_MaxNumOfGreenLeaves.URL = "http://";
			// The value type is chosen by passing a name string. In this class every count uses
			// "Integer" and all other entries use "Double".
			_MaxNumOfGreenLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			// TotalNumOfLeaves
			_TotalNumOfLeaves.Name = "TotalNumOfLeaves";
			_TotalNumOfLeaves.Description = "Total number of leaves per tiller";
			_TotalNumOfLeaves.MaxValue = 1000;
			_TotalNumOfLeaves.MinValue = 0;
			_TotalNumOfLeaves.DefaultValue = 20;
			_TotalNumOfLeaves.Units = "unitless";
			_TotalNumOfLeaves.URL = "http://";
			_TotalNumOfLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			// NumOfNoMoreExpandingLeaves
			_NumOfNoMoreExpandingLeaves.Name = "NumOfNoMoreExpandingLeaves";
			_NumOfNoMoreExpandingLeaves.Description = "Number of totally expanded leaves (dead or alive)";
			_NumOfNoMoreExpandingLeaves.MaxValue = 1000;
			_NumOfNoMoreExpandingLeaves.MinValue = 0;
			_NumOfNoMoreExpandingLeaves.DefaultValue = 12;
			_NumOfNoMoreExpandingLeaves.Units = "unitless";
			_NumOfNoMoreExpandingLeaves.URL = "http://";
			_NumOfNoMoreExpandingLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			// NumOfExpandingLeaves
			_NumOfExpandingLeaves.Name = "NumOfExpandingLeaves";
			_NumOfExpandingLeaves.Description = "Number of expanding leaves";
			_NumOfExpandingLeaves.MaxValue = 1000;
			_NumOfExpandingLeaves.MinValue = 0;
			_NumOfExpandingLeaves.DefaultValue = 13;
			_NumOfExpandingLeaves.Units = "unitless";
			_NumOfExpandingLeaves.URL = "http://";
			_NumOfExpandingLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");


			// NumOfDeadLeaves
			_NumOfDeadLeaves.Name = "NumOfDeadLeaves";
			_NumOfDeadLeaves.Description = "Number of dead leaves";
			// The dead-leaf count alone allows up to 10000, ten times the ceiling of the other
			// counts, while its default of 15 stays small.
			_NumOfDeadLeaves.MaxValue = 10000;
			_NumOfDeadLeaves.MinValue = 0;
			_NumOfDeadLeaves.DefaultValue = 15;
			_NumOfDeadLeaves.Units = "unitless";
			_NumOfDeadLeaves.URL = "http://";
			_NumOfDeadLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			// GreenLeafAreaPerTiller
			_GreenLeafAreaPerTiller.Name = "GreenLeafAreaPerTiller";
			_GreenLeafAreaPerTiller.Description = "Green leaf area/tiller";
			_GreenLeafAreaPerTiller.MaxValue = 1E6;
			_GreenLeafAreaPerTiller.MinValue = 0;
			// Areas are in cm2, and 1 m2 is 10000 cm2, so the ceiling of 1E6 cm2 equals 100 m2 and
			// the default of 20000 cm2 equals 2 m2.
			_GreenLeafAreaPerTiller.DefaultValue = 20000;
			_GreenLeafAreaPerTiller.Units = "cm2";
			_GreenLeafAreaPerTiller.URL = "http://";
			_GreenLeafAreaPerTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// TotalLeafAreaPerTiller
			_TotalLeafAreaPerTiller.Name = "TotalLeafAreaPerTiller";
			_TotalLeafAreaPerTiller.Description = "Total leaf area/tiller";
			// Ceiling 1E5 cm2 is 10 m2, and the default of 50000 cm2 (5 m2) sits at half of it.
			_TotalLeafAreaPerTiller.MaxValue = 1E5;
			_TotalLeafAreaPerTiller.MinValue = 0;
			_TotalLeafAreaPerTiller.DefaultValue = 50000;
			_TotalLeafAreaPerTiller.Units = "cm2";
			_TotalLeafAreaPerTiller.URL = "http://";
			_TotalLeafAreaPerTiller.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// ThermalTimeForLeavesEmission
			_ThermalTimeForLeavesEmission.Name = "ThermalTimeForLeavesEmission";
			_ThermalTimeForLeavesEmission.Description = "Cumulated thermal time for leaves emission for each tiller";
			_ThermalTimeForLeavesEmission.MaxValue = 10000;
			_ThermalTimeForLeavesEmission.MinValue = 0;
			_ThermalTimeForLeavesEmission.DefaultValue = 250;
			// The degree sign is a non-ASCII character, so the source file's encoding must be kept
			// for this unit string to read correctly.
			_ThermalTimeForLeavesEmission.Units = "°C day";
			_ThermalTimeForLeavesEmission.URL = "http://";
			_ThermalTimeForLeavesEmission.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// StalkHeight
			_StalkHeight.Name = "StalkHeight";
			_StalkHeight.Description = "Height of the tiller";
			// Heights are in metres while leaf lengths in this file are in centimetres, so 0 to
			// 100 here means up to 100 m. Mixing a height with LengthOfHighestTotalExpandedLeaf
			// needs a factor of 100; its default of 50 cm is 0.5 m.
			_StalkHeight.MaxValue = 100;
			_StalkHeight.MinValue = 0;
			_StalkHeight.DefaultValue = 5;
			_StalkHeight.Units = "m";
			_StalkHeight.URL = "http://";
			_StalkHeight.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// LeafStates
			_LeafStates.Name = "LeafStates";
			// Its Name matches the DomainClassOfReference of LeafStatesVarInfo, the catalog that
			// holds the per-leaf entries.
			_LeafStates.Description = "All variables describing the leaves within a tiller";
			// MinValue and MaxValue are both 0, so the declared range admits only the single value
			// 0, which is also the default.
			_LeafStates.MaxValue = 0;
			_LeafStates.MinValue = 0;
			_LeafStates.DefaultValue = 0;
			_LeafStates.Units = "unitless";
			_LeafStates.URL = "http://";
			_LeafStates.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// NumOfNoMoreExpandingGreenLeaves
			_NumOfNoMoreExpandingGreenLeaves.Name = "NumOfNoMoreExpandingGreenLeaves";
			_NumOfNoMoreExpandingGreenLeaves.Description = "Number of totally expanded green leaves";
			_NumOfNoMoreExpandingGreenLeaves.MaxValue = 1000;
			_NumOfNoMoreExpandingGreenLeaves.MinValue = 0;
			_NumOfNoMoreExpandingGreenLeaves.DefaultValue = 11;
			_NumOfNoMoreExpandingGreenLeaves.Units = "unitless";
			_NumOfNoMoreExpandingGreenLeaves.URL = "http://";
			_NumOfNoMoreExpandingGreenLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			// TotalNumOfGreenLeaves
			_TotalNumOfGreenLeaves.Name = "TotalNumOfGreenLeaves";
			_TotalNumOfGreenLeaves.Description = "Total number of green leaves per tiller";
			_TotalNumOfGreenLeaves.MaxValue = 1000;
			_TotalNumOfGreenLeaves.MinValue = 0;
			_TotalNumOfGreenLeaves.DefaultValue = 14;
			_TotalNumOfGreenLeaves.Units = "unitless";
			_TotalNumOfGreenLeaves.URL = "http://";
			_TotalNumOfGreenLeaves.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");

			// StalkHeightIncludingHighestTotalExpandedLeaf
			_StalkHeightIncludingHighestTotalExpandedLeaf.Name = "StalkHeightIncludingHighestTotalExpandedLeaf";
			_StalkHeightIncludingHighestTotalExpandedLeaf.Description = "Stalk height including the youngest total expanding leaf";
			_StalkHeightIncludingHighestTotalExpandedLeaf.MaxValue = 100;
			_StalkHeightIncludingHighestTotalExpandedLeaf.MinValue = 0;
			// Default 6 m sits 1 m above StalkHeight's default of 5 m, and both share the 0 to 100
			// m range.
			_StalkHeightIncludingHighestTotalExpandedLeaf.DefaultValue = 6;
			_StalkHeightIncludingHighestTotalExpandedLeaf.Units = "m";
			_StalkHeightIncludingHighestTotalExpandedLeaf.URL = "http://";
			_StalkHeightIncludingHighestTotalExpandedLeaf.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// LengthOfHighestTotalExpandedLeaf
			_LengthOfHighestTotalExpandedLeaf.Name = "LengthOfHighestTotalExpandedLeaf";
			_LengthOfHighestTotalExpandedLeaf.Description = "Length of highest total expanded leaf";
			_LengthOfHighestTotalExpandedLeaf.MaxValue = 1000;
			_LengthOfHighestTotalExpandedLeaf.MinValue = 0;
			_LengthOfHighestTotalExpandedLeaf.DefaultValue = 50;
			_LengthOfHighestTotalExpandedLeaf.Units = "cm";
			_LengthOfHighestTotalExpandedLeaf.URL = "http://";
			_LengthOfHighestTotalExpandedLeaf.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
		}


		#endregion
			
	
		#region Static Properties
		/// <summary>
		/// Getters only, so callers reach each entry by name, but the backing fields can be
		/// reassigned only inside this class.
		/// </summary>
		public static VarInfo MaxNumOfGreenLeaves { get { return _MaxNumOfGreenLeaves; } }
		public static VarInfo TotalNumOfLeaves { get { return _TotalNumOfLeaves; } }
		public static VarInfo NumOfNoMoreExpandingLeaves { get { return _NumOfNoMoreExpandingLeaves; } }
		public static VarInfo NumOfExpandingLeaves { get { return _NumOfExpandingLeaves; } }
		public static VarInfo NumOfDeadLeaves { get { return _NumOfDeadLeaves; } }
		public static VarInfo GreenLeafAreaPerTiller { get { return _GreenLeafAreaPerTiller; } }
		public static VarInfo TotalLeafAreaPerTiller { get { return _TotalLeafAreaPerTiller; } }
		public static VarInfo ThermalTimeForLeavesEmission { get { return _ThermalTimeForLeavesEmission; } }
		public static VarInfo StalkHeight { get { return _StalkHeight; } }
		public static VarInfo LeafStates { get { return _LeafStates; } }
		public static VarInfo NumOfNoMoreExpandingGreenLeaves { get { return _NumOfNoMoreExpandingGreenLeaves; } }
		public static VarInfo TotalNumOfGreenLeaves { get { return _TotalNumOfGreenLeaves; } }
		public static VarInfo StalkHeightIncludingHighestTotalExpandedLeaf { get { return _StalkHeightIncludingHighestTotalExpandedLeaf; } }
		public static VarInfo LengthOfHighestTotalExpandedLeaf { get { return _LengthOfHighestTotalExpandedLeaf; } }
		#endregion
			
	}
	/// <summary>
    /// Summary description for LeafStates.
    /// </summary>
    public class LeafStatesVarInfo : IVarInfoClass
    {
		
	
		/// <summary>
		/// Seven per-leaf entries, created by their initializers before this class's static
		/// constructor fills them.
		/// </summary>
		private static VarInfo _LeafAreaMax  = new VarInfo();
		public virtual string Description { get { return "Leaf states"; } }
		private static VarInfo _MaxLeafLength  = new VarInfo();
		public string URL { get { return "http://"; } }
		private static VarInfo _MaxLeafWidth  = new VarInfo();
		private static VarInfo _LeafLength  = new VarInfo();
		private static VarInfo _LeafWidth  = new VarInfo();
		private static VarInfo _LeafArea  = new VarInfo();
		public string DomainClassOfReference { get { return "LeafStates"; } }
		private static VarInfo _ThermalTimeFromLeafAppearence  = new VarInfo();



		/// <summary>
		/// Same once-only setup as the tiller catalog: the first use of this class fills all seven
		/// entries before any property returns them.
		/// </summary>
		static LeafStatesVarInfo()
		{
			// build meta-data for the variables
			DescribeVariables();
		}


		#region Private Methods
		/// <summary>
		/// Builds meta-data for all variables owned by or referencable from
		/// instances of this class
		/// </summary>
		private static void DescribeVariables()
		{
		
			// LeafAreaMax
			_LeafAreaMax.Name = "LeafAreaMax";
			_LeafAreaMax.Description = "Maximum leaf area";
			// Lengths and widths here are in cm and areas in cm2. The ceiling of 1E5 cm2 is 10 m2,
			// and the default of 100 cm2 is 0.01 m2.
			_LeafAreaMax.MaxValue = 1E5;
			_LeafAreaMax.MinValue = 0;
			_LeafAreaMax.DefaultValue = 100;
			_LeafAreaMax.Units = "cm2";
			_LeafAreaMax.URL = "http://";
			_LeafAreaMax.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// MaxLeafLength
			_MaxLeafLength.Name = "MaxLeafLength";
			_MaxLeafLength.Description = "Maximum leaf length";
			_MaxLeafLength.MaxValue = 1E5;
			_MaxLeafLength.MinValue = 0;
			_MaxLeafLength.DefaultValue = 1000;
			_MaxLeafLength.Units = "cm";
			_MaxLeafLength.URL = "http://";
			_MaxLeafLength.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// MaxLeafWidth
			_MaxLeafWidth.Name = "MaxLeafWidth";
			_MaxLeafWidth.Description = "Maximum leaf width";
			_MaxLeafWidth.MaxValue = 1E5;
			_MaxLeafWidth.MinValue = 0;
			_MaxLeafWidth.DefaultValue = 100;
			_MaxLeafWidth.Units = "cm";
			_MaxLeafWidth.URL = "http://";
			_MaxLeafWidth.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// LeafLength
			_LeafLength.Name = "LeafLength";
			_LeafLength.Description = "Leaf Length";
			// 1E4 cm is 100 m, lower than the 1E5 ceiling used for the other lengths and widths
			// here; the default of 100 cm is 1 m.
			_LeafLength.MaxValue = 1E4;
			_LeafLength.MinValue = 0;
			_LeafLength.DefaultValue = 100;
			_LeafLength.Units = "cm";
			_LeafLength.URL = "http://";
			_LeafLength.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// LeafWidth
			_LeafWidth.Name = "LeafWidth";
			_LeafWidth.Description = "Leaf Width";
			_LeafWidth.MaxValue = 1E5;
			_LeafWidth.MinValue = 0;
			_LeafWidth.DefaultValue = 1000;
			_LeafWidth.Units = "cm";
			_LeafWidth.URL = "http://";
			_LeafWidth.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// LeafArea
			_LeafArea.Name = "LeafArea";
			_LeafArea.Description = "Leaf Area";
			// Ceiling 1E6 cm2 is 100 m2, and the default of 5000 cm2 is 0.5 m2.
			_LeafArea.MaxValue = 1E6;
			_LeafArea.MinValue = 0;
			_LeafArea.DefaultValue = 5000;
			_LeafArea.Units = "cm2";
			_LeafArea.URL = "http://";
			_LeafArea.ValueType = VarInfoValueTypes.GetInstanceForName("Double");

			// ThermalTimeFromLeafAppearence
			_ThermalTimeFromLeafAppearence.Name = "ThermalTimeFromLeafAppearence";
			// Uses the same °C day unit as the tiller's ThermalTimeForLeavesEmission, so the two
			// can be compared without conversion. Range 0 to 1E5, default 500.
			_ThermalTimeFromLeafAppearence.Description = "Cumulated termal time after leaf appearence";
			_ThermalTimeFromLeafAppearence.MaxValue = 1E5;
			_ThermalTimeFromLeafAppearence.MinValue = 0;
			_ThermalTimeFromLeafAppearence.DefaultValue = 500;
			_ThermalTimeFromLeafAppearence.Units = "°C day";
			_ThermalTimeFromLeafAppearence.URL = "http://";
			_ThermalTimeFromLeafAppearence.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
		}


		#endregion
			
	
		#region Static Properties
		/// <summary>
		/// As in the tiller catalog, the properties have getters only, so the backing fields can be
		/// reassigned only inside this class.
		/// </summary>
		public static VarInfo LeafAreaMax { get { return _LeafAreaMax; } }
		public static VarInfo MaxLeafLength { get { return _MaxLeafLength; } }
		public static VarInfo MaxLeafWidth { get { return _MaxLeafWidth; } }
		public static VarInfo LeafLength { get { return _LeafLength; } }
		public static VarInfo LeafWidth { get { return _LeafWidth; } }
		public static VarInfo LeafArea { get { return _LeafArea; } }
		public static VarInfo ThermalTimeFromLeafAppearence { get { return _ThermalTimeFromLeafAppearence; } }
		#endregion
			
	}
}
