/*
 * Computes root growth for one step by running three root sub-strategies in a fixed order and
 * sharing data through the domain objects passed in. Root depth is updated first. A density
 * coefficient is then computed for every soil layer, and those coefficients are summed into
 * RootMassBalanceCoefficient. Root length density is then updated only for the layers from the
 * surface down to the one holding the root depth. Each per-layer sub-call reads that layer's
 * values from scalar fields on statesexternal, so each layer is copied into those fields before
 * its call. The condition tests combine the sub-strategies' messages with the composite's own
 * check.
 */
using System;
using System.Linq;
using EC.DORDALIA.MARS.ModelLayer.Core;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite
{
    public partial class RootGrowthC
    {
        /// <summary>
        /// Sub-strategy instances owned by this composite; they hold their own parameter values,
        /// and the property wrappers and Estimate both act on these same objects.
        /// </summary>
        private JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootDepth _RootDepth = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootDepth();
        private JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensityCoefficient _RootLengthDensityCoefficient = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensityCoefficient();
        private JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensity _RootLengthDensity = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensity();

		/// <summary>
		/// Static pass-throughs to the sub-strategies' parameter metadata, usable without creating
		/// a composite.
		/// </summary>
		public static VarInfo RootDepthIncreasePerGrowingDegreeDayVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootDepth.RootDepthIncreasePerGrowingDegreeDayVarInfo; } }
		public static VarInfo  BaseTemperatureForRootExtensionVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootDepth.BaseTemperatureForRootExtensionVarInfo; } }
		public static VarInfo  CutOffTemperatureForRootExtensionVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootDepth.CutOffTemperatureForRootExtensionVarInfo; } }
		public static VarInfo  MaxRootLengthDensityVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensity.MaxRootLengthDensityVarInfo; } }
		public static VarInfo  MinRootLengthDensityVarInfo { get { return JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.RootLengthDensity.MinRootLengthDensityVarInfo; } }
	
        public string TestPostConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {
            try
            {
            	// The computed value is copied into the shared VarInfo first, so the range
            	// condition judges this step's output rather than a stale value.
            	JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.RootMassBalanceCoefficient.CurrentValue = auxiliary.RootMassBalanceCoefficient;
                ConditionsCollection conditions = new ConditionsCollection();
                Preconditions tester = new Preconditions();
                RangeBasedCondition varCondition = new RangeBasedCondition(JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.RootMassBalanceCoefficient);
                // The range condition is added only if its type supports the variable's value
                // type; otherwise the composite checks nothing of its own.
                bool applicable = varCondition.ApplicableVarInfoValueTypes.Contains(JALDALIN.Cassandra.CaneML.Interfaces.AuxiliaryVarInfo.RootMassBalanceCoefficient.ValueType);
                if (applicable)
                {
                    conditions.AddCondition(varCondition);
                }
                string postConditions = String.Empty;
                
                // Each sub-strategy returns a message string, and any non-empty result is
                // concatenated and reported together below.
                postConditions += _RootDepth.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootDepth");
                postConditions += _RootLengthDensityCoefficient.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootLengthDensityCoefficient");
                postConditions += _RootLengthDensity.TestPostConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootLengthDensity");
                if (postConditions != String.Empty)
                {
                    tester.TestsOut(postConditions, true, "After RootGrowthC");
                }
                // Only the composite's own condition is verified here, so the returned string
                // excludes the sub-strategy messages, which are only sent to TestsOut.
                string unsatisfied = tester.VerifyPostconditions(conditions, callID);
                if (!string.IsNullOrEmpty(unsatisfied))
                {
                    tester.TestsOut(unsatisfied, true, "PostConditions variables are not satisfied in " + this.GetType().Name);
                }
                return unsatisfied;
            }
            catch (Exception exc)
            {
                string msg = "Error while verifying the strategy's call " + this.GetType().Name + " output";
                throw new Exception(msg, exc);
            }
        }

        public string TestPreConditions(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, string callID)
        {
            try
            {
				// No conditions are added to this collection, so VerifyPreconditions receives an
				// empty set and only the sub-strategy checks above can produce messages.
				ConditionsCollection conditions = new ConditionsCollection();
                Preconditions tester = new Preconditions();
                string preConditions = String.Empty;
                
        	    preConditions += _RootDepth.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootDepth");
        	    preConditions += _RootLengthDensityCoefficient.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootLengthDensityCoefficient");
        	    preConditions += _RootLengthDensity.TestPreConditions(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, "RootLengthDensity");
                if (preConditions != String.Empty)
                {
                    tester.TestsOut(preConditions, true, "From the call RootGrowthC");
                }
                string unsatisfied = tester.VerifyPreconditions(conditions, callID);
                if (!string.IsNullOrEmpty(unsatisfied))
                {
                    tester.TestsOut(unsatisfied, true, "PreConditions variables are not satisfied in " + this.GetType().Name);
                }
                return unsatisfied;
            }
            catch (Exception exc)
            {
                string msg = "Error while verifying the strategy's call " + this.GetType().Name + " input";
                throw new Exception(msg, exc);
            }
        }

       public void Update(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
        {
            try
            {
                // Update only wraps Estimate, and rethrows any failure with the strategy name plus
                // the original exception type and message.
                Estimate(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            }
            catch (Exception exc)
            {
                string msg = "Error while calling the strategy " + this.GetType().Name + " This is the method " + "Update" + ": " + exc.GetType().FullName + " " + exc.Message;
                throw new Exception(msg, exc);
            }
        }

        public void Estimate(JALDALIN.Cassandra.CaneML.Interfaces.Rates rates, JALDALIN.Cassandra.CaneML.Interfaces.States states, JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary auxiliary, JALDALIN.Cassandra.CaneML.Interfaces.States states1, JALDALIN.Cassandra.CaneML.Interfaces.Exogenous exogenous, JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal ratesexternal, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal statesexternal, CRA.AgroManagement.ActEvents actevents)
        {
            int layerID = 0;
            // Root depth must run first because the layer search below reads states1.RootDepth
            // after this call.
            _RootDepth.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
            // On the first call, the four per-layer lists are sized to one zero entry per soil
            // layer. The check looks only at states.RootLengthDensity, so the other lists are not
            // resized if that one is already filled.
            if (states.RootLengthDensity.Count == 0)
{ for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
{ states.RootLengthDensity.Add(0);
states1.RootLengthDensity.Add(0);
rates.RootLengthDensityDeath.Add(0);
rates.RootLengthDensityGrowth.Add(0); }
}
// ToList gives states1 its own copy of the densities, so later writes to states1 do not change the
// list held by states.
states1.RootLengthDensity = states.RootLengthDensity.ToList();
double sumWeightedRootLengthDensity = 0;
// Each layer's values are copied into the shared scalar fields before the coefficient sub-strategy
// runs, and its result is read back from the scalar field into the layer. Reordering these steps
// would pair a coefficient with another layer's inputs.
for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
{ statesexternal.LayerThickness = statesexternal.SoilLayers[i].LayerThickness;
statesexternal.LayerBottomDepth = statesexternal.SoilLayers[i].LayerBottomDepth;
statesexternal.WeightFactorForRootDistribution = statesexternal.SoilLayers[i].WeightFactorForRootDistribution;
statesexternal.AnaerobicStressForRootGrowth = statesexternal.SoilLayers[i].AnaerobicStressForRootGrowth;
statesexternal.WaterStressFactorForRootDevelopment = statesexternal.SoilLayers[i].WaterStressFactorForRootDevelopment;
_RootLengthDensityCoefficient.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
statesexternal.SoilLayers[i].RootLengthDensityCoefficient = statesexternal.RootLengthDensityCoefficient;
sumWeightedRootLengthDensity += statesexternal.SoilLayers[i].RootLengthDensityCoefficient;
 }
// For example, a RootLengthIncrement of 6 with coefficients 1, 2 and 3 gives 6 / 6 = 1. With no
// layers the sum stays 0, and the double division yields infinity or NaN instead of throwing.
auxiliary.RootMassBalanceCoefficient = rates.RootLengthIncrement / sumWeightedRootLengthDensity;
// The root depth falls in a layer when it lies between that layer's top (bottom minus thickness)
// and its bottom. layerID becomes one more than the matching index, and the last match wins. For
// example, with 10-thick layers ending at 10, 20 and 30, a depth of 15 gives 2, and a depth of 20
// matches both indexes 1 and 2 and gives 3. A depth outside every layer leaves it 0.
for (int i = 0; i < statesexternal.SoilLayers.Count; i++)
{ if (states1.RootDepth <= statesexternal.SoilLayers[i].LayerBottomDepth
        && states1.RootDepth >= statesexternal.SoilLayers[i].LayerBottomDepth - statesexternal.SoilLayers[i].LayerThickness)
 { layerID = i + 1; } }
// Density is updated only for the layers from the surface down to the one containing the root tip,
// and deeper layers are left untouched.
for (int i = 0; i < layerID; i++)
{ statesexternal.RootLengthDensityCoefficient = statesexternal.SoilLayers[i].RootLengthDensityCoefficient;
statesexternal.LayerThickness = statesexternal.SoilLayers[i].LayerThickness;
// LayerID receives the zero-based index, unlike the local layerID, which is a count of layers.
statesexternal.LayerID = i;
_RootLengthDensity.Update(rates, states, auxiliary, states1, exogenous, ratesexternal, statesexternal, actevents);
}
        }
    }
}
