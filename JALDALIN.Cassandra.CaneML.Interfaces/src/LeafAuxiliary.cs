using System;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ParametersManagement;
using System.Reflection;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Leaf auxiliaries
    /// </summary>
    public class LeafAuxiliary : System.ICloneable, IDomainClass, IAnnotatable
    {
        /// <summary>
        /// Leaf identification code sorted by leaf emission (1 = oldest leaf)
        /// </summary>
        private int _LeafID;

        /// <summary>
        /// True when the leaf can expand, false when it has reached its LeafAreaMax OR when there are 5 younger leaves in expansion
        /// </summary>
        private bool _CanTheLeafFurtherExpand;

        /// <summary>
        /// True if the leaf is alive
        /// </summary>
        private bool _IsTheLeafAlive;

        /// <summary>
        /// The parameters I/O handler
        /// </summary>
        private ParametersIO _parametersIO = null;


        /// <summary>
        /// Builds the ParametersIO handler around this instance. PropertiesDescription and Clone
        /// rely on it being set here.
        /// </summary>
        public LeafAuxiliary()
        {
            this._parametersIO = new ParametersIO(this);
        }



        /// <summary>
        /// Leaf identification code sorted by leaf emission (1 = oldest leaf)
        /// </summary>
        public int LeafID
        {
            get
            {
                return this._LeafID;
            }
            set
            {
                // Any int is stored. The 1..70 range from LeafAuxiliaryVarInfo is not enforced by
                // this setter.
                this._LeafID = value;
            }
        } // LeafID

        /// <summary>
        /// True when the leaf can expand, false when it has reached its LeafAreaMax OR when there are 5 younger leaves in expansion
        /// </summary>
        public bool CanTheLeafFurtherExpand
        {
            get
            {
                return this._CanTheLeafFurtherExpand;
            }
            set
            {
                // The description ties this flag to reaching LeafAreaMax or to five younger leaves
                // expanding. The setter applies no such rule, so whoever sets it must.
                this._CanTheLeafFurtherExpand = value;
            }
        } // CanTheLeafFurtherExpand

        /// <summary>
        /// True if the leaf is alive
        /// </summary>
        public bool IsTheLeafAlive
        {
            get
            {
                return this._IsTheLeafAlive;
            }
            set
            {
                // Only stores the flag. Nothing here clears CanTheLeafFurtherExpand when a leaf
                // stops being alive.
                this._IsTheLeafAlive = value;
            }
        } // IsTheLeafAlive

        /// <summary>
        /// Description of the class
        /// </summary>
        public virtual string Description { get { return "Leaf auxiliaries"; } }

        /// <summary>
        /// Service URL
        /// </summary>
        public virtual string URL { get { return "http://"; } }

        /// <summary>
        /// Returns the properties of _this domain class and if subclasses the properties of these
        /// </summary>
        public virtual IDictionary<string, PropertyInfo> PropertiesDescription
        {
            get
            { return _parametersIO.GetCachedProperties(typeof(IDomainClass)); }
        }

        /// <summary>
        /// Clears the data
        /// </summary>
        /// <returns>True if successful</returns>
        public virtual bool ClearValues()
        {
            // All fields are value types, so clearing leaves nothing shared behind. LeafID 0 is
            // below the described minimum of 1 and so is not a valid leaf ID.
            _LeafID = 0;
            _CanTheLeafFurtherExpand = false;
            _IsTheLeafAlive = false;

            return true;
        }

        /// <summary>
        /// Note this method: it is necessary to use it
        /// everywhere when a deep clone of the data variables and objects of the
        /// <see cref="LeafAuxiliary"/>CLASS
        /// is needed. It automatically calls also the implementation
        /// of the Clone methods in those data-types that 
        /// do implement the interface ICloneable.
        /// </summary>
        /// <remarks>
        /// Please note that what is cloned are ONLY the DATA. That is the 
        /// variables' name, values, their type and eventual associated 
        /// instruments.
        /// </remarks>
        public virtual object Clone()
        {
            // Every data field is a value type, so the clone's LeafID and both flags are
            // independent copies. Only the _parametersIO reference is copied as-is before
            // PopulateClonedCopy runs.
            LeafAuxiliary clone = (LeafAuxiliary)this.MemberwiseClone();

            //Create a clone of parameters consistently to the copy of data that has just been created
            _parametersIO.PopulateClonedCopy(clone);

            return clone;
        } // Clone

    } // LeafAuxiliary
} // Namespace
