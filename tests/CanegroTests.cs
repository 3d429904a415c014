/*
 * Runs the full CanegroC composite for two warm days in a row, passing the first day's output
 * states in as the second day's input. It checks that nothing grows before emergence and that
 * tillers exist after it.
 */
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class CanegroTests
    {
        [Fact]
        public void NothingGrowsBeforeEmergenceAndTillersAppearAfter()
        {
            var canegro = new CanegroC();
            canegro.SetParametersDefaultValue();
            var statesexternal = new StatesExternal();
            for (int k = 0; k < 10; k++)
            {
                statesexternal.SoilLayers.Add(new Layer { LayerThickness = 10, LayerBottomDepth = 10 + 10 * k, SoilWaterContent = 0.35, PermanentWiltingPoint = 0.2, FieldCapacity = 0.35, SoilPorosity = 0.5 });
                statesexternal.SoilThickness += 10;
            }
            var auxiliary = new Auxiliary();
            var exogenous = new Exogenous { DayOfYear = 10, AirTemperatureMaximum = 30, AirTemperatureMinimum = 20, MeanDailyTemperature = 25, GlobalRadiation = 22 };

            // A warm day adds 15 degree-days: from 400 the total stays below the 428 of a plant crop.
            var before = new States();
            // The first day's input is a fresh States with only the thermal time set; before
            // receives the results.
            canegro.Update(new Rates(), new States { ThermalTimeFromPlantingOrRatooning = 400 }, auxiliary, before, exogenous, new RatesExternal(), statesexternal, new ActEvents());
            Assert.Equal(415, before.ThermalTimeFromPlantingOrRatooning, 6);
            Assert.Equal(0, before.TillerPopulation);
            Assert.Empty(before.TillerStates);

            var after = new States();
            // before is now the input, and another 15 degree-days take it from 415 to 430, past
            // the 428, so tillers must appear.
            canegro.Update(new Rates(), before, auxiliary, after, exogenous, new RatesExternal(), statesexternal, new ActEvents());
            Assert.True(after.TillerPopulation > 0);
            Assert.NotEmpty(after.TillerStates);
        }
    }
}
