/*
 * Supplies shared metadata for the two RatesExternal values, each a static VarInfo giving name,
 * description, bounds, default, units and value type. The static constructor builds both objects
 * once and then fills them in. DomainClassOfReference ties this class to RatesExternal by name
 * only.
 */
using System;
using EC.DORDALIA.MARS.ModelLayer.Core;
namespace JALDALIN.Cassandra.CaneML.Interfaces {
	public  class RatesExternalVarInfo : IVarInfoClass {
		private static VarInfo _PotentialRootWaterUptakeFromTheSoil;
		private static VarInfo _rate;
		public virtual string Description {
			get { return  "Rates external";  }
		}
		public string URL {
			get { return  "http://";  }
		}
		public string DomainClassOfReference {
			get { return  "RatesExternal"; }
		}
		public static VarInfo PotentialRootWaterUptakeFromTheSoil {
			get { return _PotentialRootWaterUptakeFromTheSoil; }
		}
		public static VarInfo rate {
			get { return _rate; }            
		}
		/// <summary>
		/// Runs once before first use of the class; the objects must exist before DescribeVariables
		/// sets their properties, or the first assignment throws NullReferenceException.
		/// </summary>
		static RatesExternalVarInfo() {
			_PotentialRootWaterUptakeFromTheSoil = new VarInfo();
			_rate = new VarInfo();
			DescribeVariables();
		}
		private static void DescribeVariables() {
			_PotentialRootWaterUptakeFromTheSoil.Name = "PotentialRootWaterUptakeFromTheSoil";
			_PotentialRootWaterUptakeFromTheSoil.Description = "Potential root water uptake from the soil";
			// Declared range for potential uptake is 0 to 20 mm per day with default 1, so a value
			// like 25 falls outside the bounds.
			_PotentialRootWaterUptakeFromTheSoil.MaxValue = 20;
			_PotentialRootWaterUptakeFromTheSoil.MinValue = 0;
			_PotentialRootWaterUptakeFromTheSoil.DefaultValue = 1;
			_PotentialRootWaterUptakeFromTheSoil.Units = "mm d-1";
			_PotentialRootWaterUptakeFromTheSoil.URL = "http://";
			_PotentialRootWaterUptakeFromTheSoil.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
			_rate.Name = "rate";
			_rate.Description = "rate";
			_rate.MaxValue = 0;
			_rate.MinValue = 0;
			_rate.DefaultValue = 0;
			_rate.Units = "unitless";
			_rate.URL = "http://";
			_rate.ValueType = VarInfoValueTypes.GetInstanceForName("Double");
		}
	}
}
