/*
 * Exercises four Canegro sub-strategies on their own: respiration, PAR conversion efficiency,
 * trash and tops partitioning, and size growth. Each test sets default parameters, overrides the
 * few that matter and calls Update. Where the test does not fix the formula, it checks relations
 * between outputs rather than exact values. The size growth test feeds each day's states1 back in
 * as the next day's states, cloning first so the day's input is not changed.
 */
using System.Collections.Generic;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.BiomassPartitioning;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Photosynthesis;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class CanegroPartsTests
    {
        [Fact]
        public void RespirationSplitsMaintenanceByBiomassAndTakesAFractionOfGrossPhotosynthesis()
        {
            var respiration = new RespirationC();
            respiration.SetParametersDefaultValue();
            respiration.FractionOfGrossPhotosynthesisLostForGrowthRespiration = 0.3;
            var rates = new Rates { GrossPhotosynthesisRate = 0.5 };
            var states = new States { AerialDryMass = 30, RootBiomass = 10 };
            var exogenous = new Exogenous { MeanDailyTemperature = 20 };

            respiration.Update(rates, states, new Auxiliary(), new States(), exogenous, new RatesExternal(), new StatesExternal(), new ActEvents());

            // A fraction of 0.3 of a gross rate of 0.5 gives 0.15 growth respiration.
            Assert.Equal(0.15, rates.GrowthRespirationRate, 12);
            Assert.True(rates.RootBiomassMaintenanceRespirationRate > 0);
            // The expected ratio of 3 is 30 / 10, so maintenance must split in proportion to
            // aerial and root biomass.
            Assert.Equal(3, rates.AerialDryMassMaintenanceRespirationRate / rates.RootBiomassMaintenanceRespirationRate, 12);
            Assert.Equal(rates.MaintenanceRespirationRate, rates.AerialDryMassMaintenanceRespirationRate + rates.RootBiomassMaintenanceRespirationRate, 12);

            // Ten degrees warmer multiplies maintenance by Q10.
            double at20 = rates.MaintenanceRespirationRate;
            // at20 is copied out first because the second Update overwrites the same rates object.
            exogenous.MeanDailyTemperature = 30;
            respiration.Update(rates, states, new Auxiliary(), new States(), exogenous, new RatesExternal(), new StatesExternal(), new ActEvents());
            Assert.Equal(respiration.Q10ForMaintenanceRespiration * at20, rates.MaintenanceRespirationRate, 12);
        }

        [Fact]
        public void ConversionEfficiencyIsZeroAtTheBaseTemperatureAndRisesAboveIt()
        {
            var efficiency = new PARConversionEfficiency();
            efficiency.SetParametersDefaultValue();
            efficiency.MaximumRadiationConversionEfficiency = 13;
            efficiency.BaseTemperatureForPhotosynthes = 8;
            var exogenous = new Exogenous();
            var states1 = new States();
            Assert.Equal("", efficiency.TestPreConditions(new Rates(), new States(), new Auxiliary(), states1, new Exogenous { MeanDailyTemperature = 20 }, new RatesExternal(), new StatesExternal(), "test"));

            var efficiencies = new List<double>();
            // The first temperature, 8, is the base set above, so its efficiency must be zero. The
            // temperatures 11 and 14 lie above the base and must give rising values capped by the
            // maximum of 13.
            foreach (double temperature in new double[] { 8, 11, 14 })
            {
                exogenous.MeanDailyTemperature = temperature;
                // states1 is reused across the loop, so each value is copied into the list right
                // after its Update.
                efficiency.Update(new Rates(), new States(), new Auxiliary(), states1, exogenous, new RatesExternal(), new StatesExternal(), new ActEvents());
                efficiencies.Add(states1.ConversionEfficiency);
            }

            Assert.Equal(0, efficiencies[0]);
            Assert.True(efficiencies[1] > efficiencies[0]);
            Assert.True(efficiencies[2] > efficiencies[1]);
            Assert.True(efficiencies[2] <= 13);
        }

        [Fact]
        public void TrashAndTopsShareTheNonStalkMassByTheDeadLeafShare()
        {
            var partitioning = new TrashTopsDryMassPartitioning();
            partitioning.SetParametersDefaultValue();
            var states1 = new States { NonStalkAerialDryMass = 8 };
            var auxiliary = new Auxiliary { AverageNumberOfLeavesPerTiller = 12, AverageNumberOfDeadLeavesPerTiller = 3 };

            partitioning.Update(new Rates(), new States(), auxiliary, states1, new Exogenous(), new RatesExternal(), new StatesExternal(), new ActEvents());

            // With 3 dead leaves out of 12 the dead share is 0.25, so trash gets 0.25 × 8 = 2 and
            // tops get the remaining 6.
            Assert.Equal(2, states1.TrashDryMass, 12);
            Assert.Equal(6, states1.TopsDryMass, 12);
        }

        [Fact]
        public void SizeGrowthDeepensTheRootsAndRaisesTheStalksOverWarmDays()
        {
            var sizeGrowth = new SizeGrowthC();
            sizeGrowth.SetParametersDefaultValue();
            // The same rates, auxiliary and exogenous objects serve all three days; only the
            // states change from day to day.
            var rates = new Rates { PlantElongationRate = 50, RootLengthIncrement = 1 };
            var auxiliary = new Auxiliary { CropWaterStressCarbonAssimilation_SWDF1 = 1, CropWaterStressForRootDepth = 1 };
            auxiliary.TillerAuxiliary.Add(new TillerAuxiliary { IsTillerAlive = true, TillerID = 1 });
            var exogenous = new Exogenous { AirTemperatureMaximum = 30, AirTemperatureMinimum = 20 };
            var statesexternal = new StatesExternal { SoilThickness = 60 };
            // Three 20 cm layers make up the 60 cm SoilThickness set above, with every stress and
            // weight factor at 1.
            for (int i = 1; i <= 3; i++)
            {
                statesexternal.SoilLayers.Add(new Layer { LayerThickness = 20, LayerBottomDepth = 20 * i, WeightFactorForRootDistribution = 1, AnaerobicStressForRootGrowth = 1, WaterStressFactorForRootDevelopment = 1 });
            }
            var tiller = new TillerStates { NumOfNoMoreExpandingLeaves = 1 };
            tiller.LeafStates.Add(new LeafStates { LeafLength = 100 });
            var states = new States { RootDepth = 5, TillerStates = new List<TillerStates> { tiller } };

            var depths = new List<double>();
            var heights = new List<double>();
            for (int day = 0; day < 3; day++)
            {
                // Clone gives states1 its own tiller and leaf lists, so writing today's values
                // cannot alter the day's input.
                var states1 = (States)states.Clone();
                sizeGrowth.Update(rates, states, auxiliary, states1, exogenous, new RatesExternal(), statesexternal, new ActEvents());
                depths.Add(states1.RootDepth);
                heights.Add(states1.TillerStates[0].StalkHeight);
                // Today's output becomes tomorrow's input, which is how the three days build on
                // one another.
                states = states1;
            }

            Assert.True(depths[0] > 5);
            Assert.True(depths[2] > depths[1] && depths[1] > depths[0]);
            Assert.True(heights[0] > 0);
            Assert.True(heights[2] > heights[1] && heights[1] > heights[0]);
            // After the loop, states is the last day's states1, and its canopy height must exceed
            // the last stalk height.
            Assert.True(states.CanopyHeight > heights[2]);
        }
    }
}
