using System;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	/// <summary>
	/// Meta - Descriptor of the domain class: <see cref="LeafAuxiliary"/>
	/// </summary>
	public class LeafAuxiliaryVarInfo : IVarInfoClass
	{
		#region Private Data

		/// <summary>
		/// These are static and shared by every caller. Changing a field of one of these VarInfo
		/// objects changes the metadata seen everywhere in the process.
		/// </summary>
		private static VarInfo _LeafID = new VarInfo();
		private static VarInfo _CanTheLeafFurtherExpand = new VarInfo();
		private static VarInfo _IsTheLeafAlive = new VarInfo();

		#endregion Private Data

		#region Construction
		/// <summary>
		/// Static field initializers run before this body, so the three VarInfo objects already
		/// exist when DescribeVariables fills them. The runtime runs this once per process, on
		/// first use of the type.
		/// </summary>
		static LeafAuxiliaryVarInfo()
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
				return "Leaf auxiliaries";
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
			get { return "LeafAuxiliary"; }
		}

    #region Properties

    /// <summary>
		/// Leaf identification code sorted by leaf emission (1 = oldest leaf)
		/// </summary>
		public static VarInfo LeafID { get { return _LeafID; } }

		/// <summary>
		/// True when the leaf can expand, false when it has reached its LeafAreaMax OR when there are 5 younger leaves in expansion
		/// </summary>
		public static VarInfo CanTheLeafFurtherExpand { get { return _CanTheLeafFurtherExpand; } }

		/// <summary>
		/// True if the leaf is alive
		/// </summary>
		public static VarInfo IsTheLeafAlive { get { return _IsTheLeafAlive; } }


    #endregion Properties

    private static void DescribeVariables()
		{

			#region LeafID
			// LeafID is bounded 1..70, with 1 for the first-emitted leaf. A tiller can therefore
			// be described with at most 70 leaf IDs.
			_LeafID.Name = "LeafID"; 
			_LeafID.Description = "Leaf identification code sorted by leaf emission (1 = oldest leaf)"; 
			_LeafID.MaxValue = 70;
			_LeafID.MinValue = 1;
			_LeafID.DefaultValue = 10;
			_LeafID.Units = "unitless"; 
			_LeafID.URL = "http://";

			_LeafID.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion LeafID

			#region CanTheLeafFurtherExpand
			_CanTheLeafFurtherExpand.Name = "CanTheLeafFurtherExpand"; 
			_CanTheLeafFurtherExpand.Description = "True when the leaf can expand, false when it has reached its LeafAreaMax OR when there are 5 younger leaves in expansion"; 
			_CanTheLeafFurtherExpand.MaxValue = 1000;
			_CanTheLeafFurtherExpand.MinValue = 0;
			_CanTheLeafFurtherExpand.DefaultValue = 100;
			_CanTheLeafFurtherExpand.Units = "unitless"; 
			_CanTheLeafFurtherExpand.URL = "http://";

			_CanTheLeafFurtherExpand.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion CanTheLeafFurtherExpand

			#region IsTheLeafAlive
			_IsTheLeafAlive.Name = "IsTheLeafAlive"; 
			_IsTheLeafAlive.Description = "True if the leaf is alive"; 
			_IsTheLeafAlive.MaxValue = 1000;
			_IsTheLeafAlive.MinValue = 0;
			_IsTheLeafAlive.DefaultValue = 100;
			_IsTheLeafAlive.Units = "unitless"; 
			_IsTheLeafAlive.URL = "http://";

			_IsTheLeafAlive.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion IsTheLeafAlive

		} //DescribeVariables
	} //MetaDescription
}//namespace
