using System;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	/// <summary>
	/// Meta - Descriptor of the domain class: <see cref="TillerAuxiliary"/>
	/// </summary>
	public class TillerAuxiliaryVarInfo : IVarInfoClass
	{
		#region Private Data

		/// <summary>
		/// These are static and shared process-wide. A change to one of these VarInfo objects is
		/// seen by every reader of tiller metadata.
		/// </summary>
		private static VarInfo _IsTillerAlive = new VarInfo();
		private static VarInfo _TillerID = new VarInfo();
		private static VarInfo _LeafAuxiliary = new VarInfo();
		private static VarInfo _CohortID = new VarInfo();
		private static VarInfo _NumOfTillersRepresentedInTheCohort = new VarInfo();

		#endregion Private Data

		#region Construction
		/// <summary>
		/// Static field initializers run before this body, so the five VarInfo objects exist when
		/// DescribeVariables fills them. This runs once, on first use of the type.
		/// </summary>
		static TillerAuxiliaryVarInfo()
		{
			DescribeVariables();
		} // MetaDataDescription
		#endregion Construction

		/// <summary>
		/// Description of the class
		/// </summary>
		public virtual string Description
		{
			get
			{
				return "Tiller auxiliaries";
			}
		} //Description

		/// <summary>
		/// Service URL
		/// </summary>
		public string URL
		{
			get { return "http://"; }
		}

		/// <summary>
		/// Name of the C# class to which refers to with this VarInfo meta-data
		/// </summary>
		public string DomainClassOfReference
		{
			get { return "TillerAuxiliary"; }
		}

    #region Properties

    /// <summary>
		/// True if the tiller is alive (due to TillerPopulation decrease)
		/// </summary>
		public static VarInfo IsTillerAlive { get { return _IsTillerAlive; } }

		/// <summary>
		/// ID code to identify the cohort to which the tiller belongs
		/// </summary>
		public static VarInfo TillerID { get { return _TillerID; } }

		/// <summary>
		/// All variables describing the leaves within a tiller
		/// </summary>
		public static VarInfo LeafAuxiliary { get { return _LeafAuxiliary; } }

		/// <summary>
		/// ID code to identify the cohort to which the tillers belongs
		/// </summary>
		public static VarInfo CohortID { get { return _CohortID; } }

		/// <summary>
		/// Total number of tillers represented by the tiller of uniform properties
		/// </summary>
		public static VarInfo NumOfTillersRepresentedInTheCohort { get { return _NumOfTillersRepresentedInTheCohort; } }


    #endregion Properties

    private static void DescribeVariables()
		{

			#region IsTillerAlive
			_IsTillerAlive.Name = "IsTillerAlive"; 
			_IsTillerAlive.Description = "True if the tiller is alive (due to TillerPopulation decrease)"; 
			_IsTillerAlive.MaxValue = 0;
			_IsTillerAlive.MinValue = 0;
			_IsTillerAlive.DefaultValue = 0;
			_IsTillerAlive.Units = "unitless"; 
			_IsTillerAlive.URL = "http://";

			_IsTillerAlive.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion IsTillerAlive

			#region TillerID
			// TillerID may reach 10000 while CohortID stops at 1000. Both are Integer and start at
			// 1, so the 0 written by ClearValues lies outside both ranges.
			_TillerID.Name = "TillerID"; 
			_TillerID.Description = "ID code to identify the cohort to which the tiller belongs"; 
			_TillerID.MaxValue = 10000;
			_TillerID.MinValue = 1;
			_TillerID.DefaultValue = 10;
			_TillerID.Units = "unitless"; 
			_TillerID.URL = "http://";

			_TillerID.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");
			#endregion TillerID

			#region LeafAuxiliary
			_LeafAuxiliary.Name = "LeafAuxiliary"; 
			_LeafAuxiliary.Description = "All variables describing the leaves within a tiller"; 
			_LeafAuxiliary.MaxValue = 0;
			_LeafAuxiliary.MinValue = 0;
			_LeafAuxiliary.DefaultValue = 0;
			_LeafAuxiliary.Units = "unitless"; 
			_LeafAuxiliary.URL = "http://";

			_LeafAuxiliary.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion LeafAuxiliary

			#region CohortID
			_CohortID.Name = "CohortID"; 
			_CohortID.Description = "ID code to identify the cohort to which the tillers belongs"; 
			_CohortID.MaxValue = 1000;
			_CohortID.MinValue = 1;
			_CohortID.DefaultValue = 10;
			_CohortID.Units = "unitless"; 
			_CohortID.URL = "http://";

			_CohortID.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");
			#endregion CohortID

			#region NumOfTillersRepresentedInTheCohort
			// The units are m-2, so this is a density per square metre, not a raw count. The
			// default of 14 means 14 tillers per square metre.
			_NumOfTillersRepresentedInTheCohort.Name = "NumOfTillersRepresentedInTheCohort"; 
			_NumOfTillersRepresentedInTheCohort.Description = "Total number of tillers represented by the tiller of uniform properties"; 
			_NumOfTillersRepresentedInTheCohort.MaxValue = 1000;
			_NumOfTillersRepresentedInTheCohort.MinValue = 0;
			_NumOfTillersRepresentedInTheCohort.DefaultValue = 14;
			_NumOfTillersRepresentedInTheCohort.Units = "m-2"; 
			_NumOfTillersRepresentedInTheCohort.URL = "http://";

			_NumOfTillersRepresentedInTheCohort.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion NumOfTillersRepresentedInTheCohort

		} //DescribeVariables
	} //MetaDescription
}//namespace
