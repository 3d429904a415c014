/*
 * Describes each property of Exogenous as a shared VarInfo record holding its name, description,
 * allowed range, default value, units, URL and value type. One static VarInfo field exists per
 * Exogenous property. The static constructor fills all of them once through DescribeVariables,
 * before any member of the class is first used. The static properties return these same shared
 * instances, so a change a caller makes to one is seen by every other caller. The instance members
 * only return constant strings that tie this descriptor to the Exogenous class.
 */
using System;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Interfaces
{
	/// <summary>
	/// Meta - Descriptor of the domain class: <see cref="Exogenous"/>
	/// </summary>
	public class ExogenousVarInfo : IVarInfoClass
	{
		#region Private Data

		/// <summary>
		/// Static field initializers run before the static constructor body, so every descriptor
		/// exists by the time DescribeVariables sets its fields.
		/// </summary>
		private static VarInfo _AirTemperatureMaximum = new VarInfo();
		private static VarInfo _AirTemperatureMinimum = new VarInfo();
		private static VarInfo _DayOfYear = new VarInfo();
		private static VarInfo _MeanDailyTemperature = new VarInfo();
		private static VarInfo _GlobalRadiation = new VarInfo();
		private static VarInfo _ReferenceEvapotranspiration = new VarInfo();
		private static VarInfo _Precipitation = new VarInfo();
		private static VarInfo _WindSpeed = new VarInfo();

		#endregion Private Data

		#region Construction
		/// <summary>
		/// The runtime runs this at most once per application domain, before the first static
		/// property read or instance creation, so callers never see an unfilled descriptor.
		/// </summary>
		static ExogenousVarInfo()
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
				return "Exogenous";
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
			// Returns the same text as Description, which is the name of the domain class these
			// descriptors pair with.
			get { return "Exogenous"; }
		}

    #region Properties

    /// <summary>
		/// Maximum air temperature in a day
		/// </summary>
		public static VarInfo AirTemperatureMaximum { get { return _AirTemperatureMaximum; } }

		/// <summary>
		/// Minimum air temperature in a day
		/// </summary>
		public static VarInfo AirTemperatureMinimum { get { return _AirTemperatureMinimum; } }

		/// <summary>
		/// Day of the year
		/// </summary>
		public static VarInfo DayOfYear { get { return _DayOfYear; } }

		/// <summary>
		/// Mean air temperature in a day
		/// </summary>
		public static VarInfo MeanDailyTemperature { get { return _MeanDailyTemperature; } }

		/// <summary>
		/// Total amount of solar energy falling on a horizontal surface
		/// </summary>
		public static VarInfo GlobalRadiation { get { return _GlobalRadiation; } }

		/// <summary>
		/// Evapotranspiration from the reference surface
		/// </summary>
		public static VarInfo ReferenceEvapotranspiration { get { return _ReferenceEvapotranspiration; } }

		/// <summary>
		/// Precipitation in a day
		/// </summary>
		public static VarInfo Precipitation { get { return _Precipitation; } }

		/// <summary>
		/// Daily mean wind speed at reference height
		/// </summary>
		public static VarInfo WindSpeed { get { return _WindSpeed; } }


    #endregion Properties

    private static void DescribeVariables()
		{

			#region AirTemperatureMaximum
			// Each Name equals the matching Exogenous property name; for example,
			// "AirTemperatureMaximum" matches Exogenous.PropertyName_AirTemperatureMaximum.
			_AirTemperatureMaximum.Name = "AirTemperatureMaximum"; 
			_AirTemperatureMaximum.Description = "Maximum air temperature in a day"; 
			// The range for maximum temperature is -50 to 100 °C, and the default of 20 lies
			// inside it.
			_AirTemperatureMaximum.MaxValue = 100;
			_AirTemperatureMaximum.MinValue = -50;
			_AirTemperatureMaximum.DefaultValue = 20;
			_AirTemperatureMaximum.Units = "°C"; 
			_AirTemperatureMaximum.URL = "http://";

			_AirTemperatureMaximum.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion AirTemperatureMaximum

			#region AirTemperatureMinimum
			_AirTemperatureMinimum.Name = "AirTemperatureMinimum"; 
			_AirTemperatureMinimum.Description = "Minimum air temperature in a day"; 
			// The upper bound for minimum temperature is 55 °C, below the 100 °C bound for maximum
			// temperature, while both share the -50 °C lower bound.
			_AirTemperatureMinimum.MaxValue = 55;
			_AirTemperatureMinimum.MinValue = -50;
			_AirTemperatureMinimum.DefaultValue = 10;
			_AirTemperatureMinimum.Units = "°C"; 
			_AirTemperatureMinimum.URL = "http://";

			_AirTemperatureMinimum.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion AirTemperatureMinimum

			#region DayOfYear
			_DayOfYear.Name = "DayOfYear"; 
			_DayOfYear.Description = "Day of the year"; 
			// The range 1 to 366 allows the extra day of a leap year.
			_DayOfYear.MaxValue = 366;
			_DayOfYear.MinValue = 1;
			_DayOfYear.DefaultValue = 10;
			_DayOfYear.Units = "unitless"; 
			_DayOfYear.URL = "http://";

			// This is the only descriptor typed "Integer", matching the int type of
			// Exogenous.DayOfYear; every other descriptor here is "Double".
			_DayOfYear.ValueType = VarInfoValueTypes.GetInstanceForName("Integer");
			#endregion DayOfYear

			#region MeanDailyTemperature
			_MeanDailyTemperature.Name = "MeanDailyTemperature"; 
			_MeanDailyTemperature.Description = "Mean air temperature in a day"; 
			_MeanDailyTemperature.MaxValue = 100;
			_MeanDailyTemperature.MinValue = -50;
			_MeanDailyTemperature.DefaultValue = 30;
			_MeanDailyTemperature.Units = "°C"; 
			_MeanDailyTemperature.URL = "http://";

			_MeanDailyTemperature.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion MeanDailyTemperature

			#region GlobalRadiation
			_GlobalRadiation.Name = "GlobalRadiation"; 
			_GlobalRadiation.Description = "Total amount of solar energy falling on a horizontal surface"; 
			// Global radiation is bounded to 0 to 35 MJ m-2, with a default of 20.
			_GlobalRadiation.MaxValue = 35;
			_GlobalRadiation.MinValue = 0;
			_GlobalRadiation.DefaultValue = 20;
			_GlobalRadiation.Units = "MJ m-2"; 
			_GlobalRadiation.URL = "http://";

			_GlobalRadiation.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion GlobalRadiation

			#region ReferenceEvapotranspiration
			_ReferenceEvapotranspiration.Name = "ReferenceEvapotranspiration"; 
			_ReferenceEvapotranspiration.Description = "Evapotranspiration from the reference surface"; 
			// Reference evapotranspiration and precipitation share the 0 to 1000 mm range but
			// differ in default: 100 mm here and 5 mm for precipitation.
			_ReferenceEvapotranspiration.MaxValue = 1000;
			_ReferenceEvapotranspiration.MinValue = 0;
			_ReferenceEvapotranspiration.DefaultValue = 100;
			_ReferenceEvapotranspiration.Units = "mm"; 
			_ReferenceEvapotranspiration.URL = "http://";

			_ReferenceEvapotranspiration.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion ReferenceEvapotranspiration

			#region Precipitation
			_Precipitation.Name = "Precipitation"; 
			_Precipitation.Description = "Precipitation in a day"; 
			_Precipitation.MaxValue = 1000;
			_Precipitation.MinValue = 0;
			_Precipitation.DefaultValue = 5;
			_Precipitation.Units = "mm"; 
			_Precipitation.URL = "http://";

			_Precipitation.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion Precipitation

			#region WindSpeed
			_WindSpeed.Name = "WindSpeed"; 
			_WindSpeed.Description = "Daily mean wind speed at reference height"; 
			// Wind speed is bounded to 0 to 40 m s-1, and the default of 1 sits near the low end.
			_WindSpeed.MaxValue = 40;
			_WindSpeed.MinValue = 0;
			_WindSpeed.DefaultValue = 1;
			_WindSpeed.Units = "m s-1"; 
			_WindSpeed.URL = "http://";

			_WindSpeed.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			#endregion WindSpeed

		} //DescribeVariables
	} //MetaDescription
}//namespace
