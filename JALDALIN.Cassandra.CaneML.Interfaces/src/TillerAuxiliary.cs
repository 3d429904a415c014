using System;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ParametersManagement;
using System.Reflection;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Tiller auxiliaries
    /// </summary>
    public class TillerAuxiliary : System.ICloneable, IDomainClass, IAnnotatable
    {
        /// <summary>
        /// True if the tiller is alive (due to TillerPopulation decrease)
        /// </summary>
        private bool _IsTillerAlive;

        /// <summary>
        /// ID code to identify the cohort to which the tiller belongs
        /// </summary>
        private int _TillerID;

        /// <summary>
        /// All variables describing the leaves within a tiller
        /// </summary>
        private List<LeafAuxiliary> _LeafAuxiliary = new List<LeafAuxiliary>();

        /// <summary>
        /// ID code to identify the cohort to which the tillers belongs
        /// </summary>
        private int _CohortID;

        /// <summary>
        /// Total number of tillers represented by the tiller of uniform properties
        /// </summary>
        private double _NumOfTillersRepresentedInTheCohort;

        /// <summary>
        /// The parameters I/O handler
        /// </summary>
        private ParametersIO _parametersIO = null;


        /// <summary>
        /// Builds the ParametersIO handler around this instance. PropertiesDescription and Clone
        /// both call it, so it has to exist for the whole life of the object.
        /// </summary>
        public TillerAuxiliary()
        {
            this._parametersIO = new ParametersIO(this);
        }



        /// <summary>
        /// True if the tiller is alive (due to TillerPopulation decrease)
        /// </summary>
        public bool IsTillerAlive
        {
            get
            {
                return this._IsTillerAlive;
            }
            set
            {
                this._IsTillerAlive = value;
            }
        } // IsTillerAlive

        /// <summary>
        /// ID code to identify the cohort to which the tiller belongs
        /// </summary>
        public int TillerID
        {
            get
            {
                return this._TillerID;
            }
            set
            {
                this._TillerID = value;
            }
        } // TillerID

        /// <summary>
        /// All variables describing the leaves within a tiller
        /// </summary>
        public List<LeafAuxiliary> LeafAuxiliary
        {
            // Returns the live list, not a copy. Adding or removing leaves through it changes this
            // tiller directly.
            get
            {
                return this._LeafAuxiliary;
            }
            // Any list is accepted, including null. The empty list from the field initializer is
            // replaced, not filled.
            set
            {
                this._LeafAuxiliary = value;
            }
        } // LeafAuxiliary

        /// <summary>
        /// ID code to identify the cohort to which the tillers belongs
        /// </summary>
        public int CohortID
        {
            get
            {
                return this._CohortID;
            }
            set
            {
                this._CohortID = value;
            }
        } // CohortID

        /// <summary>
        /// Total number of tillers represented by the tiller of uniform properties
        /// </summary>
        public double NumOfTillersRepresentedInTheCohort
        {
            get
            {
                return this._NumOfTillersRepresentedInTheCohort;
            }
            set
            {
                // Stored as a double, so a cohort can stand for a fractional density such as 13.5
                // tillers per square metre (the VarInfo gives units m-2).
                this._NumOfTillersRepresentedInTheCohort = value;
            }
        } // NumOfTillersRepresentedInTheCohort

        /// <summary>
        /// Description of the class
        /// </summary>
        public virtual string Description { get { return "Tiller auxiliaries"; } }

        /// <summary>
        /// Service URL
        /// </summary>
        public virtual string URL { get { return "http://"; } }

        /// <summary>
        /// Returns the properties of _this domain class and if subclasses the properties of these
        /// </summary>
        public virtual IDictionary<string, PropertyInfo> PropertiesDescription
        {
            // Delegates to the ParametersIO handler created in the constructor. This class keeps
            // no property cache of its own.
            get
            { return _parametersIO.GetCachedProperties(typeof(IDomainClass)); }
        }

        /// <summary>
        /// Clears the data
        /// </summary>
        /// <returns>True if successful</returns>
        public virtual bool ClearValues()
        {
            // Zero lies below the described minimum of 1 for both TillerID and CohortID, so
            // cleared IDs are not valid identifiers.
            _IsTillerAlive = false;
            _TillerID = 0;
            // As in the constructor, the leaf list becomes a new empty list, so leaves can be
            // added or counted after a clear.
            _LeafAuxiliary = new List<LeafAuxiliary>();
            _CohortID = 0;
            _NumOfTillersRepresentedInTheCohort = 0.0;

            return true;
        }

        /// <summary>
        /// Note this method: it is necessary to use it
        /// everywhere when a deep clone of the data variables and objects of the
        /// <see cref="TillerAuxiliary"/>CLASS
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
            // MemberwiseClone copies the list reference, not the list. Unless PopulateClonedCopy
            // replaces it, the clone and the original share the same LeafAuxiliary objects. The
            // clone also starts with this instance's _parametersIO reference.
            TillerAuxiliary clone = (TillerAuxiliary)this.MemberwiseClone();

            //Create a clone of parameters consistently to the copy of data that has just been created
            _parametersIO.PopulateClonedCopy(clone);

            return clone;
        } // Clone

    } // TillerAuxiliary
} // Namespace
