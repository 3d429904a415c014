/*
 * Presents the sub-strategies' parameters as properties of the composite. Each property reads or
 * writes the value held by the sub-strategy instance that owns it, so a value set here is the one
 * Estimate uses. The reset method restores defaults both in the options manager and in every
 * sub-strategy.
 */
using EC.DORDALIA.MARS.ModelLayer.Strategy;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
    public partial class RootGrowthC
    {
        /// <summary>
        /// Parameter setter
        /// </summary>
        public double RootDepthIncreasePerGrowingDegreeDay { 
            // No copy is stored in the composite: reading and writing go straight to the root
            // depth sub-strategy.
            get {
                return _RootDepth.RootDepthIncreasePerGrowingDegreeDay;
            }
            set {
                _RootDepth.RootDepthIncreasePerGrowingDegreeDay=value;
            }
        }
        /// <summary>
        /// Parameter setter
        /// </summary>
        public double BaseTemperatureForRootExtension { 
            get {
                return _RootDepth.BaseTemperatureForRootExtension;
            }
            set {
                _RootDepth.BaseTemperatureForRootExtension=value;
            }
        }
        /// <summary>
        /// Parameter setter
        /// </summary>
        public double CutOffTemperatureForRootExtension { 
            get {
                return _RootDepth.CutOffTemperatureForRootExtension;
            }
            set {
                _RootDepth.CutOffTemperatureForRootExtension=value;
            }
        }
        /// <summary>
        /// Parameter setter
        /// </summary>
        public double MaxRootLengthDensity { 
            // The density limits belong to the root length density sub-strategy, which the
            // per-layer loop in Estimate calls.
            get {
                return _RootLengthDensity.MaxRootLengthDensity;
            }
            set {
                _RootLengthDensity.MaxRootLengthDensity=value;
            }
        }
        /// <summary>
        /// Parameter setter
        /// </summary>
        public double MinRootLengthDensity { 
            get {
                return _RootLengthDensity.MinRootLengthDensity;
            }
            set {
                _RootLengthDensity.MinRootLengthDensity=value;
            }
        }
        
        /// <summary>
        /// The options manager is reset first and then each of the three sub-strategies, including
        /// the density coefficient one, which exposes no parameter through this class.
        /// </summary>
        public void SetParametersDefaultValue()
        {
            this.modellingOptionsManager.SetParametersDefaultValue();
            _RootDepth.SetParametersDefaultValue();
            _RootLengthDensityCoefficient.SetParametersDefaultValue();
            _RootLengthDensity.SetParametersDefaultValue();
        }
    }
}
