using System;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ParametersManagement;
using System.Reflection;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
    /// <summary>
    /// Exogenous variables
    /// </summary>
    public class Exogenous : System.ICloneable, IDomainClass, IAnnotatable
    {
        // Names of properties that strategies declare as inputs or outputs.
        public const string PropertyName_AirTemperatureMaximum = "AirTemperatureMaximum";
        public const string PropertyName_AirTemperatureMinimum = "AirTemperatureMinimum";

        /// <summary>
        /// Maximum air temperature in a day
        /// </summary>
        private double _AirTemperatureMaximum;

        /// <summary>
        /// Minimum air temperature in a day
        /// </summary>
        private double _AirTemperatureMinimum;

        /// <summary>
        /// Day of the year
        /// </summary>
        private int _DayOfYear;

        /// <summary>
        /// Mean air temperature in a day
        /// </summary>
        private double _MeanDailyTemperature;

        /// <summary>
        /// Total amount of solar energy falling on a horizontal surface
        /// </summary>
        private double _GlobalRadiation;

        /// <summary>
        /// Evapotranspiration from the reference surface
        /// </summary>
        private double _ReferenceEvapotranspiration;

        /// <summary>
        /// Precipitation in a day
        /// </summary>
        private double _Precipitation;

        /// <summary>
        /// Daily mean wind speed at reference height
        /// </summary>
        private double _WindSpeed;

        /// <summary>
        /// The parameters I/O handler
        /// </summary>
        private ParametersIO _parametersIO = null;


        /// <summary>
        /// Builds the ParametersIO handler around this instance. PropertiesDescription and Clone
        /// both depend on it.
        /// </summary>
        public Exogenous()
        {
            this._parametersIO = new ParametersIO(this);
        }



        /// <summary>
        /// Maximum air temperature in a day
        /// </summary>
        public double AirTemperatureMaximum
        {
            get
            {
                return this._AirTemperatureMaximum;
            }
            set
            {
                // The setters are independent. Given a day with AirTemperatureMaximum 30 and
                // AirTemperatureMinimum 18, MeanDailyTemperature is not derived here and must be
                // set separately. Nothing keeps the maximum at or above the minimum either.
                this._AirTemperatureMaximum = value;
            }
        } // AirTemperatureMaximum

        /// <summary>
        /// Minimum air temperature in a day
        /// </summary>
        public double AirTemperatureMinimum
        {
            get
            {
                return this._AirTemperatureMinimum;
            }
            set
            {
                this._AirTemperatureMinimum = value;
            }
        } // AirTemperatureMinimum

        /// <summary>
        /// Day of the year
        /// </summary>
        public int DayOfYear
        {
            get
            {
                return this._DayOfYear;
            }
            set
            {
                // This is a plain int with no range check. ExogenousVarInfo describes it as
                // 1..366.
                this._DayOfYear = value;
            }
        } // DayOfYear

        /// <summary>
        /// Mean air temperature in a day
        /// </summary>
        public double MeanDailyTemperature
        {
            get
            {
                return this._MeanDailyTemperature;
            }
            set
            {
                this._MeanDailyTemperature = value;
            }
        } // MeanDailyTemperature

        /// <summary>
        /// Total amount of solar energy falling on a horizontal surface
        /// </summary>
        public double GlobalRadiation
        {
            get
            {
                return this._GlobalRadiation;
            }
            set
            {
                this._GlobalRadiation = value;
            }
        } // GlobalRadiation

        /// <summary>
        /// Evapotranspiration from the reference surface
        /// </summary>
        public double ReferenceEvapotranspiration
        {
            get
            {
                return this._ReferenceEvapotranspiration;
            }
            set
            {
                this._ReferenceEvapotranspiration = value;
            }
        } // ReferenceEvapotranspiration

        /// <summary>
        /// Precipitation in a day
        /// </summary>
        public double Precipitation
        {
            get
            {
                return this._Precipitation;
            }
            set
            {
                this._Precipitation = value;
            }
        } // Precipitation

        /// <summary>
        /// Daily mean wind speed at reference height
        /// </summary>
        public double WindSpeed
        {
            get
            {
                return this._WindSpeed;
            }
            set
            {
                this._WindSpeed = value;
            }
        } // WindSpeed

        /// <summary>
        /// Description of the class
        /// </summary>
        public virtual string Description { get { return "Exogenous"; } }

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
            // Zero is inside the described range of every double input here. DayOfYear 0, however,
            // is below its minimum of 1, so a cleared instance needs a day set before any range
            // test.
            _AirTemperatureMaximum = 0.0;
            _AirTemperatureMinimum = 0.0;
            _DayOfYear = 0;
            _MeanDailyTemperature = 0.0;
            _GlobalRadiation = 0.0;
            _ReferenceEvapotranspiration = 0.0;
            _Precipitation = 0.0;
            _WindSpeed = 0.0;

            return true;
        }

        /// <summary>
        /// Note this method: it is necessary to use it
        /// everywhere when a deep clone of the data variables and objects of the
        /// <see cref="Exogenous"/>CLASS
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
            // All eight inputs are value types, so the clone holds independent copies. Changing
            // the clone's weather leaves this day's values untouched. The clone starts with this
            // instance's _parametersIO reference before PopulateClonedCopy runs.
            Exogenous clone = (Exogenous)this.MemberwiseClone();

            //Create a clone of parameters consistently to the copy of data that has just been created
            _parametersIO.PopulateClonedCopy(clone);

            return clone;
        } // Clone

    } // Exogenous
} // Namespace
