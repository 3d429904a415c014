/*
 * Computes one step of light interception and intercepted PAR. A midday fraction from green leaf
 * area index is turned into a daily integrated fraction, reduced for lodging, applied to half of
 * global radiation and added to the running total.
 */
using System;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Core;
using EC.DORDALIA.MARS.ModelLayer.Strategy;

using JALDALIN.Cassandra.CaneML.Interfaces;

namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis
{
	public partial class InterceptedPAR
	{
    #region Public methods

		public void Estimate(
			Rates					rates,
			States					states,
			Auxiliary				auxiliary,
			States					states1,
			Exogenous				exogenous,
			RatesExternal			ratesexternal,
			StatesExternal			statesexternal,
			ActEvents				actevents)
		{
            auxiliary.MiddayLightInterception = 1 - Math.Exp(-auxiliary.PARExtinctionCoefficient * states.GreenLeafAreaIndex);
            // Cubic in the midday fraction, capped at 0.99; e.g. midday 0.777 gives 0.777 × 1.013
            // ≈ 0.787.
            auxiliary.IntegratedLightInterception = Math.Min(auxiliary.MiddayLightInterception * (1.389 - 1.05 * auxiliary.MiddayLightInterception + 0.728 * Math.Pow(auxiliary.MiddayLightInterception, 2)), 0.99);
            // correction due to lodging
            auxiliary.LightInterceptionCorrectedForLodging = auxiliary.IntegratedLightInterception * (1 - states1.LodgingDamageScoreOnLightInterception * this.InterceptionReductionAtFullLodging);
            rates.InterceptedPARRate = auxiliary.LightInterceptionCorrectedForLodging * exogenous.GlobalRadiation * 0.5;
            // New accumulated state is the previous total plus this step's rate.
            states1.InterceptedPAR = states.InterceptedPAR + rates.InterceptedPARRate;
		}
		#endregion
	}
}
