/*
 * Carries two external rate values, a potential root water uptake and a value named rate, as
 * mutable doubles with no range checks. ClearValues zeroes both and returns true, and Clone makes
 * a shallow copy, then passes it to the ParametersIO built in the constructor.
 */
using System;
using System.Collections.Generic;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.MetadataTypes;
using EC.DORDALIA.MARS.ParametersManagement;
namespace JALDALIN.Cassandra.CaneML.Interfaces {
	public  class RatesExternal : ICloneable, IDomainClass, IAnnotatable {
		private double _PotentialRootWaterUptakeFromTheSoil;
		private double _rate;
		private ParametersIO _parametersIO;
		public RatesExternal() {
			_parametersIO = new ParametersIO(this);
		}
		public double PotentialRootWaterUptakeFromTheSoil {
			get { return _PotentialRootWaterUptakeFromTheSoil; }
			set { _PotentialRootWaterUptakeFromTheSoil = value; }
		}
		public double rate {
			get { return _rate; }
			set { _rate = value; }
		}
		public virtual string Description {
			get { return "Rates external";  }
		}
		public virtual string URL {
			get { return "http://";  }
		}
		public virtual IDictionary<string, System.Reflection.PropertyInfo> PropertiesDescription {
			get { return _parametersIO.GetCachedProperties(typeof(IDomainClass));  }
		}
		public virtual bool ClearValues() {
			_PotentialRootWaterUptakeFromTheSoil = 0;
			_rate = 0;
			return true;
		}
		public virtual object Clone() {
			// As in Layer, MemberwiseClone skips the constructor, so the copy starts out referring
			// to this instance's ParametersIO.
			IDomainClass clonedInstance = (IDomainClass) this.MemberwiseClone();
			_parametersIO.PopulateClonedCopy(clonedInstance);
			return clonedInstance;
		}
	}
}
