/*
 * Checks that each stress switch of the Arungro composite changes its result. Every test builds
 * two crops that differ only in one switch, runs both, and compares a value read back from the
 * objects that Update was given. A Crop holds one ArungroC with its inputs. Run passes each day's
 * new States on as the next day's input, while the same Auxiliary, Rates, Exogenous and external
 * objects are reused every day. The last test calls AbioticStressesC directly and sets its water
 * flag by name rather than through the property.
 */
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class StressSwitchTests
    {
        // One ArungroC set up as the Arungro console does, on a ratoon crop 200 degree-days after
        // ratooning (emergence on the first warm day), over 10 soil layers of 10 cm.
        class Crop
        {
            public readonly ArungroC Arungro = new ArungroC();
            /// <summary>
            /// Not readonly, because Run replaces it every day; values set on it before Run are the
            /// first day's input only.
            /// </summary>
            public States States = new States { ThermalTimeFromPlantingOrRatooning = 200, RootBiomass = 10 };
            public readonly Auxiliary Auxiliary = new Auxiliary { RatoonCrop = true, SimulationYearID = 1 };
            /// <summary>
            /// Reused unchanged on every day, so each day of a run has the same weather.
            /// </summary>
            public readonly Exogenous Exogenous = new Exogenous { DayOfYear = 120, AirTemperatureMaximum = 25, AirTemperatureMinimum = 15, MeanDailyTemperature = 20, GlobalRadiation = 18, ReferenceEvapotranspiration = 6 };
            public readonly Rates Rates = new Rates();
            public readonly RatesExternal RatesExternal = new RatesExternal();
            public readonly StatesExternal StatesExternal = new StatesExternal();

            public Crop(double soilWaterContent)
            {
                // The defaults go in first and the console's own values after them, so these five
                // assignments are the ones that hold.
                Arungro.SetParametersDefaultValue();
                Arungro.BaseTemperatureForEmergence = 8;
                Arungro.BaseTemperatureForTillerDevelopment = 7;
                Arungro.MaximumNumberOfLeavesPerTiller = 21;
                Arungro.MaximumRadiationConversionEfficiency = 13;
                Arungro.BaseTemperatureForPhotosynthesis = 8;
                for (int k = 0; k < 10; k++)
                {
                    // Every layer gets the same water content, so the constructor argument alone
                    // sets how wet the whole profile is.
                    StatesExternal.SoilLayers.Add(new Layer { LayerThickness = 10, LayerBottomDepth = 10 + 10 * k, SoilWaterContent = soilWaterContent, PermanentWiltingPoint = 0.2, FieldCapacity = 0.35, SoilPorosity = 0.5, WeightFactorForRootDistribution = 1 });
                    StatesExternal.SoilThickness += 10;
                }
            }

            // Runs the days one after the other: each day's new state is the next day's input.
            public void Run(int days)
            {
                for (int day = 0; day < days; day++)
                {
                    // A fresh States for Update to fill, while yesterday's state stays the input.
                    var states1 = new States();
                    Arungro.Update(Rates, States, Auxiliary, states1, Exogenous, RatesExternal, StatesExternal, new ActEvents());
                    States = states1;
                }
            }
        }

        [Fact]
        public void DrySoilGivesLessAerialDryMassWithWaterStressOn()
        {
            // A drying soil: a third of its available water is left, enough for the tillers, but
            // the roots can take up only 0.1 mm a day.
            var unstressed = new Crop(0.25);
            // With wilting point 0.2 and field capacity 0.35, a content of 0.25 leaves (0.25 −
            // 0.2) / (0.35 − 0.2) = 1/3 of the available water.
            var stressed = new Crop(0.25);
            // Both crops get the same uptake, so the water switch on the next line is their only
            // difference.
            unstressed.RatesExternal.PotentialRootWaterUptakeFromTheSoil = stressed.RatesExternal.PotentialRootWaterUptakeFromTheSoil = 0.1;
            stressed.Arungro.IsTheWaterStressSimulated = true;

            unstressed.Run(40);
            stressed.Run(40);

            // It still grows, only less.
            Assert.True(0 < stressed.States.AerialDryMass && stressed.States.AerialDryMass < unstressed.States.AerialDryMass);
        }

        [Fact]
        public void LowSoilNitrogenLowersTheLayersRootGrowthFactorWithNitrogenOn()
        {
            // Nitrogen stress is part of the root stress, which runs with water stress on.
            var withoutNitrogen = new Crop(0.35);
            var withNitrogen = new Crop(0.35);
            // The loop gives both crops the same setup, so the nitrogen switch set after it is the
            // only difference.
            foreach (var crop in new[] { withoutNitrogen, withNitrogen })
            {
                crop.Arungro.IsTheWaterStressSimulated = true;
                crop.RatesExternal.PotentialRootWaterUptakeFromTheSoil = 10;
                // Only the top layer gets nitrogen, and the assertion reads that same layer.
                crop.StatesExternal.SoilLayers[0].AmmoniumConcentration = 1;
                crop.StatesExternal.SoilLayers[0].NitrateConcentration = 2;
            }
            withNitrogen.Arungro.IsTheNitrogenBalanceSimulated = true;

            withoutNitrogen.Run(1);
            withNitrogen.Run(1);

            Assert.True(withNitrogen.StatesExternal.SoilLayers[0].NitrogenStressForRootGrowth < withoutNitrogen.StatesExternal.SoilLayers[0].NitrogenStressForRootGrowth);
        }

        [Fact]
        public void StrongWindOnAHeavyCropLowersTheInterceptionWithLodgingOn()
        {
            // Wind of 5 (5 * 86.4 = 432, above the critical 200) and a stalk fresh/dry mass ratio
            // that puts the aerial mass term 80 * 100 / 30 = 267 above the threshold of 220.
            var upright = new Crop(0.35);
            var lodged = new Crop(0.35);
            foreach (var crop in new[] { upright, lodged })
            {
                // These values are set on the starting States, so they are the first day's input;
                // one day of Run is enough for the comparison.
                crop.Exogenous.WindSpeed = 5;
                crop.States.AerialDryMass = 80;
                crop.States.StalkDryMass = 30;
                crop.States.StalkFreshMass = 100;
                crop.States.GreenLeafAreaIndex = 3;
            }
            lodged.Arungro.IsTheLodgingSimulated = true;

            upright.Run(1);
            lodged.Run(1);

            Assert.True(lodged.Auxiliary.LightInterceptionCorrectedForLodging < upright.Auxiliary.LightInterceptionCorrectedForLodging);
        }

        [Fact]
        public void TheWaterFlagSetAsAParameterSwitchesTheStressOn()
        {
            var abioticStresses = new AbioticStressesC();
            abioticStresses.SetParametersDefaultValue();
            // Sets the flag through the parameter manager by name, giving it the integer 1 instead
            // of setting the bool property.
            abioticStresses.ModellingOptionsManager.GetParameterByName(CropWaterStressC.IsTheWaterStressSimulatedVarInfoName).CurrentValue = 1;
            var auxiliary = new Auxiliary { PARExtinctionCoefficient = 0.29 };

            abioticStresses.Update(new Rates(), new States { TotalLeafAreaIndex = 3 }, auxiliary, new States(), new Exogenous { ReferenceEvapotranspiration = 6 }, new RatesExternal { PotentialRootWaterUptakeFromTheSoil = 0.1 }, new StatesExternal(), new ActEvents());

            // A value below 1 shows that the water stress was applied to carbon assimilation.
            Assert.True(auxiliary.CropWaterStressCarbonAssimilation_SWDF1 < 1);
        }
    }
}
