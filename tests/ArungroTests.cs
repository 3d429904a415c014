using System;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class ArungroTests
    {
        /// <summary>
        /// Runs the first day after emergence of a ratoon crop holding rootBiomass, set up as the Arungro console sets it,
        /// and returns the auxiliary values; states1 receives the day's states.
        /// </summary>
        static Auxiliary FirstDayAfterEmergence(double rootBiomass, States states1)
        {
            // Set up as the Arungro console does: defaults, then its own parameter values.
            var arungro = new ArungroC();
            arungro.SetParametersDefaultValue();
            arungro.BaseTemperatureForEmergence = 8;
            arungro.BaseTemperatureForTillerDevelopment = 7;
            arungro.MaximumNumberOfLeavesPerTiller = 21;
            arungro.MaximumRadiationConversionEfficiency = 13;
            arungro.BaseTemperatureForPhotosynthesis = 8;

            var statesexternal = new StatesExternal();
            for (int k = 0; k < 10; k++)
            {
                statesexternal.SoilLayers.Add(new Layer { LayerThickness = 10, LayerBottomDepth = 10 + 10 * k, SoilWaterContent = 0.35, PermanentWiltingPoint = 0.2, FieldCapacity = 0.35, SoilPorosity = 0.5 });
                statesexternal.SoilThickness += 10;
            }

            // A ratoon crop 200 degree-days after ratooning: today's warm day takes it past the
            // 203 needed for emergence, into the window where the tiller maximum is set.
            var states = new States { ThermalTimeFromPlantingOrRatooning = 200, RootBiomass = rootBiomass };
            var auxiliary = new Auxiliary { RatoonCrop = true, SimulationYearID = 1 };
            var exogenous = new Exogenous { DayOfYear = 120, AirTemperatureMaximum = 25, AirTemperatureMinimum = 15, MeanDailyTemperature = 20, GlobalRadiation = 18 };

            arungro.Update(new Rates(), states, auxiliary, states1, exogenous, new RatesExternal(), statesexternal, new ActEvents());
            return auxiliary;
        }

        [Fact]
        public void TheFirstDayAfterEmergenceGrowsTillers()
        {
            var states1 = new States();

            FirstDayAfterEmergence(10, states1);

            Assert.True(states1.TillerPopulation > 0);
        }

        [Fact]
        public void RootBiomassPastTheOptimumLowersTheTillerMaximumToNoneAboveTheMaximum()
        {
            // Defaults: 32 tillers/m2, optimum 10 and maximum 20 kg/m2. At 15 the curve gives 32 × (1.5 × 0.5)^0.8.
            Assert.Equal(32 * Math.Pow(0.75, 0.8), FirstDayAfterEmergence(15, new States()).MaximumTillerPopulation, 9);
            Assert.Equal(0, FirstDayAfterEmergence(25, new States()).MaximumTillerPopulation);
        }

        [Fact]
        public void TheExtinctionCoefficientFollowsTheLeavesOnThePrimaryTiller()
        {
            var interception = new PARInterceptionC();
            interception.SetParametersDefaultValue();
            var states = new States { TotalNumberOfLeavesOnPrimaryTiller = 10, GreenLeafAreaIndex = 2 };
            var states1 = new States { TotalNumberOfLeavesOnPrimaryTiller = 10 };
            var auxiliary = new Auxiliary();

            interception.Update(new Rates(), states, auxiliary, states1, new Exogenous { GlobalRadiation = 20 }, new RatesExternal(), new StatesExternal(), new ActEvents());

            Assert.Equal(0.013 * 10 + interception.MinimumCanopyExtinctionCoefficient, auxiliary.PARExtinctionCoefficient, 12);
        }
    }
}
