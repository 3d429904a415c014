using System;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ParametersManagement;
using System.Reflection;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Leaf states
    /// </summary>
    public class LeafStates : System.ICloneable, IDomainClass, IAnnotatable
    {
        /// <summary>
        /// None of these seven doubles is validated here. Any value, including a negative number or
        /// NaN, is stored as given.
        /// </summary>
        private double _LeafAreaMax;

        private double _MaxLeafLength;

        private double _MaxLeafWidth;

        private double _LeafLength;

        private double _LeafWidth;

        private double _LeafArea;

        /// <summary>
        /// The property keeps the spelling ThermalTimeFromLeafAppearence. Lookups by name through
        /// PropertiesDescription must use exactly that string.
        /// </summary>
        private double _ThermalTimeFromLeafAppearence;

        /// <summary>
        /// The parameters I/O handler
        /// </summary>
        private ParametersIO _parametersIO = null;


        public LeafStates()
        {
            this._parametersIO = new ParametersIO(this);
        }



        /// <summary>
        /// Stored independently of MaxLeafLength and MaxLeafWidth. Nothing here recomputes it when
        /// either of them changes.
        /// </summary>
        public double LeafAreaMax
        {
            get
            {
                return this._LeafAreaMax;
            }
            set
            {
                this._LeafAreaMax = value;
            }
        } // LeafAreaMax

        public double MaxLeafLength
        {
            get
            {
                return this._MaxLeafLength;
            }
            set
            {
                this._MaxLeafLength = value;
            }
        } // MaxLeafLength

        public double MaxLeafWidth
        {
            get
            {
                return this._MaxLeafWidth;
            }
            set
            {
                this._MaxLeafWidth = value;
            }
        } // MaxLeafWidth

        public double LeafLength
        {
            get
            {
                return this._LeafLength;
            }
            set
            {
                this._LeafLength = value;
            }
        } // LeafLength

        public double LeafWidth
        {
            get
            {
                return this._LeafWidth;
            }
            set
            {
                this._LeafWidth = value;
            }
        } // LeafWidth

        /// <summary>
        /// Not derived from LeafLength and LeafWidth here. A caller that changes either dimension
        /// must update LeafArea as well.
        /// </summary>
        public double LeafArea
        {
            get
            {
                return this._LeafArea;
            }
            set
            {
                this._LeafArea = value;
            }
        } // LeafArea

        public double ThermalTimeFromLeafAppearence
        {
            get
            {
                return this._ThermalTimeFromLeafAppearence;
            }
            set
            {
                this._ThermalTimeFromLeafAppearence = value;
            }
        } // ThermalTimeFromLeafAppearence

        /// <summary>
        /// Description of the class
        /// </summary>
        public virtual string Description { get { return "Leaf states"; } }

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
            // Every dimension and the thermal time go to 0. A cleared leaf therefore reads as
            // having no size and no elapsed thermal time.
            _LeafAreaMax = 0.0;
            _MaxLeafLength = 0.0;
            _MaxLeafWidth = 0.0;
            _LeafLength = 0.0;
            _LeafWidth = 0.0;
            _LeafArea = 0.0;
            _ThermalTimeFromLeafAppearence = 0.0;

            return true;
        }

        /// <summary>
        /// Note this method: it is necessary to use it
        /// everywhere when a deep clone of the data variables and objects of the
        /// <see cref="LeafStates"/>CLASS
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
            // All fields are doubles, so the clone's sizes and thermal time are independent
            // copies. Only the _parametersIO reference is copied as-is before PopulateClonedCopy.
            LeafStates clone = (LeafStates)this.MemberwiseClone();

            //Create a clone of parameters consistently to the copy of data that has just been created
            _parametersIO.PopulateClonedCopy(clone);

            return clone;
        } // Clone

    } // LeafStates
} // Namespace
