using System;
using System.IO;
using CRA.AgroManagement;
using EC.DORDALIA.MARS.ModelLayer.Core;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.Photosynthesis;
using JALDALIN.Cassandra.CaneML.Canegro;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using JALDALIN.Cassandra.CaneML.Interfaces;
using Xunit;

namespace Program.Tests
{
    public class CheckedUpdateTests
    {
        /// <summary>
        /// One checked step of CanegroC set up as the La Pongola program sets it, on the day of emergence, so that every
        /// sub-model runs and is checked. Returns what was written to standard error; the log goes to logFile.
        /// </summary>
        static string CheckedStep(Action<CanegroC> setParameters, string logFile)
        {
            var canegro = new CanegroC();
            canegro.SetParametersDefaultValue();
            canegro.MaximumRadiationConversionEfficiency = 10;
            setParameters(canegro);
            var statesexternal = new StatesExternal();
            for (int k = 0; k < 10; k++)
            {
                statesexternal.SoilLayers.Add(new Layer { LayerThickness = 10, LayerBottomDepth = 10 + 10 * k, SoilWaterContent = 0.35, PermanentWiltingPoint = 0.2, FieldCapacity = 0.35, SoilPorosity = 0.5, WeightFactorForRootDistribution = 1 });
                statesexternal.SoilThickness += 10;
            }
            // A warm day adds 15 degree-days: from 420 the total passes the 428 of a plant crop. The crop already holds
            // some stalk: with none, the new stalk sucrose content is 0/0.
            var states = new States { ThermalTimeFromPlantingOrRatooning = 420, StalkDryMass = 1 };
            var exogenous = new Exogenous { DayOfYear = 10, AirTemperatureMaximum = 30, AirTemperatureMinimum = 20, MeanDailyTemperature = 25, GlobalRadiation = 22 };

            return Reported(logFile, () => new CanegroAPI().Update(canegro, new Rates(), states, new Auxiliary(), new States(), exogenous, statesexternal, new RatesExternal(), new ActEvents(), true, "day 1"));
        }

        /// <summary>Runs step with standard error captured and the log sent to logFile, and returns what was written to standard error.</summary>
        static string Reported(string logFile, Action step)
        {
            TextWriter oldError = Console.Error;
            string oldLog = Preconditions.LogFilePath;
            var error = new StringWriter();
            Console.SetError(error);
            Preconditions.LogFilePath = logFile;
            try
            {
                step();
            }
            finally
            {
                Console.SetError(oldError);
                Preconditions.LogFilePath = oldLog;
            }
            return error.ToString();
        }

        [Fact]
        public void AValidStepReportsNothing()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");

            string error = CheckedStep(c => { }, log);

            Assert.Equal("", error);
            Assert.False(File.Exists(log));
        }

        [Fact]
        public void AParameterOutOfItsRangeIsReportedAndLogged()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            try
            {
                string error = CheckedStep(c => c.ModellingOptionsManager.GetParameterByName("BaseTemperatureForEmergence").CurrentValue = 35.0, log);

                string violation = "day 1: BaseTemperatureForEmergence = 35 is outside [0, 30]";
                Assert.Contains(violation, error);
                Assert.Contains("CanegroC", error);
                Assert.Contains(violation, File.ReadAllText(log));
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void ANewStateOutOfItsRangeIsReported()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            try
            {
                // A dark day whose maintenance respiration is more than the biomass left.
                var net = new NetPhotosynthesis();
                var rates = new Rates { MaintenanceRespirationRate = 0.5 };
                var states = new States { TotalBiomass = 0.2 };
                var states1 = new States();
                var auxiliary = new Auxiliary { CropWaterStressCarbonAssimilation_SWDF1 = 1 };
                net.Update(rates, states, auxiliary, states1, new Exogenous(), new RatesExternal(), new StatesExternal(), new ActEvents());

                string report = null;
                Reported(log, () => report = net.TestPostConditions(rates, states, auxiliary, states1, new Exogenous(), new RatesExternal(), new StatesExternal(), "day 1"));

                Assert.Contains("day 1: TotalBiomass = -0.3", report);
            }
            finally
            {
                File.Delete(log);
            }
        }
    }
}
