/*
 * Checks the crop water stress strategy through one-day runs on shared fields. xUnit builds a new
 * instance of the test class for each test, so every test starts from the field values and changes
 * only what it needs. RunDay makes a fresh strategy with default parameters on every call and
 * passes the same fields to Update each time. Repeated calls within one test therefore see the
 * same inputs, apart from the fields the test changed.
 */
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class CropWaterStressTests
    {
        readonly States states = new States { TotalLeafAreaIndex = 3, RootDepth = 15 };
        readonly States states1 = new States();
        readonly Auxiliary auxiliary = new Auxiliary { PARExtinctionCoefficient = 0.5 };
        readonly Exogenous exogenous = new Exogenous { ReferenceEvapotranspiration = 6, AirTemperatureMaximum = 30, AirTemperatureMinimum = 18 };
        readonly RatesExternal ratesexternal = new RatesExternal { PotentialRootWaterUptakeFromTheSoil = 10 };
        readonly StatesExternal statesexternal = new StatesExternal();

        // Adds the next 10 cm layer (field capacity 0.35, wilting point 0.20).
        void AddLayer(double soilWaterContent)
        {
            // Layers are appended from the top down; with n layers present, the new layer ends at
            // 10 × (n + 1) cm, so the second one ends at 20.
            int n = statesexternal.SoilLayers.Count;
            statesexternal.SoilLayers.Add(new Layer { LayerThickness = 10, LayerBottomDepth = 10 * (n + 1), FieldCapacity = 0.35, PermanentWiltingPoint = 0.20, SoilWaterContent = soilWaterContent });
        }

        void RunDay()
        {
            var cropWaterStress = new CropWaterStressC();
            cropWaterStress.SetParametersDefaultValue();
            cropWaterStress.Update(new Rates(), states, auxiliary, states1, exogenous, ratesexternal, statesexternal, new ActEvents());
        }

        [Fact]
        public void StressDaysGrowOnADryDayAndAreResetByEnoughRain()
        {
            ratesexternal.PotentialRootWaterUptakeFromTheSoil = 1; // well below the maximum transpiration
            // states stays the input on both runs, so the first, dry day gives 4 + 1 = 5 and the
            // rainy day resets to 0 instead of counting on from 5.
            states.StressDays = 4;

            RunDay();
            Assert.Equal(5, states1.StressDays);

            exogenous.Precipitation = 25; // the default RainfallRequiredToResetStressDay
            RunDay();
            Assert.Equal(0, states1.StressDays);
        }

        [Fact]
        public void ADryRootedLayerLowersTheStressOnTillers()
        {
            AddLayer(0.35);
            AddLayer(0.20); // 10-20 cm, reached by the 15 cm roots

            RunDay();

            Assert.True(auxiliary.WaterStressOnTillerDevelopment < 1);
        }

        [Fact]
        public void RootedLayersAtFieldCapacityLeaveNoStressOnTillers()
        {
            AddLayer(0.35);
            AddLayer(0.35);
            AddLayer(0.20); // 20-30 cm, below the roots: does not count

            RunDay();

            // The two layers reached by the 15 cm roots, 0-10 and 10-20 cm, are both at field
            // capacity, so the factor must be exactly 1.
            Assert.Equal(1, auxiliary.WaterStressOnTillerDevelopment);
        }

        [Fact]
        public void NoUptakeAndNoCanopyLeaveGrowthUnstressed()
        {
            states.TotalLeafAreaIndex = 0; // no transpiration demand yet
            ratesexternal.PotentialRootWaterUptakeFromTheSoil = 0;

            RunDay();

            Assert.Equal(1, auxiliary.CropWaterStressCarbonAssimilation_SWDF1);
            Assert.Equal(1, auxiliary.CropWaterStressExpansiveGrowth_SWDF2);
        }
    }
}
