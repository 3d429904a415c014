/*
 * Runs a crop-growth strategy one day at a time over daily weather read from a CSV file, and
 * prints a summary part way through. Main builds an ArungroSample and calls EstimateArungro. That
 * method sets the strategy parameters, builds a ten-layer synthetic soil inside se, and has
 * ReadInput fill static weather arrays. It then loads each row into ex, rolls the state objects
 * forward and calls Update. The component objects are instance fields shared by the soil setup and
 * the daily loop. The row count and weather arrays are static and exist only after ReadInput has
 * run.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using JALDALIN.Cassandra.CaneML.Arungro;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite;

namespace ConsoleArungro_Anzola
{
    class Program
    {
        /// <summary>
        /// Prints a banner, then hands the whole run to ArungroSample.EstimateArungro, which blocks
        /// on console input when it prints its summary.
        /// </summary>
        static void Main(string[] args)
        {
            Console.WriteLine("-----------------------------------------------------------------");
            Console.WriteLine("JALDALIN.Crop.Arungro sample application");
            Console.WriteLine();
            Console.WriteLine("Sample application to run the Arungro component as Canegro extension");
            Console.WriteLine("This is just a sample application simulating 1-year growth and development in Norhtern Italy");
            Console.WriteLine("and development of Arundo Donax L. in Norhtern Italy");
            Console.WriteLine("-----------------------------------------------------------------");
            ArungroSample a = new ArungroSample();
            a.EstimateArungro(); 
        }
    }

    /// <summary>
    /// Holds the weather arrays as static fields and the model's component objects as instance
    /// fields, so one instance performs one simulation.
    /// </summary>
    class ArungroSample
    {
        #region Class Members
        /// Number of measured data
        private static int NumberOfRows = 0;
        /// Measured DayOfYear
        private static double[] _dayOfYear;
        /// Measured global radiation
        private static double[] _globalRadiation;
        /// Measured maximum air temperature
        private static double[] _airTemperatureMaximum;
        /// Measured minimum air temperature
        private static double[] _airTemperatureMinimum;
        /// Measured precipitation
        private static double[] _precipitation;
        /// Measured wind speed
        private static double[] _windSpeed;
        #endregion

        #region set interfaces
        /// <summary>
        /// The soil setup and every daily Update call receive these same objects, so values written
        /// to se or ax during soil setup are still there on the first simulated day.
        /// </summary>
        private Auxiliary ax = new Auxiliary();
        private Exogenous ex = new Exogenous();
        private Rates r = new Rates();
        private RatesExternal re = new RatesExternal();
        private States s1 = new States();
        /// <summary>
        /// s and s1 are swapped every day: s holds the states entering the day and s1 receives the
        /// day's results.
        /// </summary>
        private States s = new States();
        private StatesExternal se = new StatesExternal();
        private ActEvents ae = new ActEvents();
        #endregion

        public void EstimateArungro()
        {
            ArungroAPI SimTest = new ArungroAPI();
            // Defaults are set first, so the assignments below override the parameters they name
            // and every other parameter keeps its default.
            ArungroC cr = new ArungroC();
            cr.SetParametersDefaultValue();

            #region set initial values for parameters for cr strategy
            cr.BaseTemperatureForEmergence = 8;
            cr.BaseTemperatureForTillerDevelopment = 7;
            cr.BaseTemperatureForPlantExtension = 8;
            cr.BaseTemperatureForLeafEmission = 8;
            cr.UnstressedPlantExtensionRate = 0.18;
            cr.MaxLeafWidthPerLeafNumber2 = 0;
            cr.MaxLeafWidthPerLeafNumber1 = 0;
            cr.MaxLeafWidthPerLeafNumber3 = 60;
            cr.MaxLeafLengthPerLeafNumber2 = 0;
            cr.MaxLeafLengthPerLeafNumber1 = 0;
            cr.MaxLeafLengthPerLeafNumber3 = 60;
            cr.MaximumNumberOfGreenLeavesUnderWellWaterConditions = 20;
            cr.MaximumNumberOfLeavesPerTiller = 21;
            cr.MaximumNumberOfExpandingLeaves = 7;
            cr.MaximumRadiationConversionEfficiency = 13;
            cr.BaseTemperatureForPhotosynthesis = 8;
            cr.PartitionFractionAtHighTemperature = 0.84;
            ax.RatoonCrop = true;
            // Initial root biomass goes into s1 because the first loop pass moves s1 into s, so
            // this value becomes the starting state of day one.
            s1.RootBiomass = 10;
            ax.SimulationYearID = 1;
            #endregion

            // Soil setup runs before ReadInput, so no input row has been copied into ex yet when
            // the layers are built.
            SynthteticSoilInitialization();
            DateTime dt = new DateTime(2010, 1, 1); //For Canegro running from January, year 2010

            #region read in necessary input data
            ReadInput();
            #endregion

            // One pass per data row of the CSV, with the header excluded; NumberOfRows is known
            // only after ReadInput has counted the rows.
            for (int i = 0; i < NumberOfRows; i++)
            {
                // The stored day is a double parsed from an integer field, so Convert.ToInt32
                // returns the same whole number.
                ex.DayOfYear = Convert.ToInt32(_dayOfYear[i]);
                ex.GlobalRadiation = _globalRadiation[i];
                ex.AirTemperatureMaximum = _airTemperatureMaximum[i];
                ex.AirTemperatureMinimum = _airTemperatureMinimum[i];
                // The mean temperature is the midpoint of the daily extremes, for example a
                // maximum of 20 and a minimum of 10 give 15.
                ex.MeanDailyTemperature = (_airTemperatureMaximum[i] + _airTemperatureMinimum[i]) / 2;
                ex.Precipitation = _precipitation[i];
                ex.WindSpeed = _windSpeed[i];
                // The previous day's result object becomes today's input, and a fresh States
                // object receives today's output. Reusing the old object as output would overwrite
                // the inputs that Update reads.
                s = s1;
                s1 = new States();

                // s is passed as the incoming states and s1 as the new object, and the summary
                // below reads its values from s1.
                cr.Update(r, s, ax, s1, ex, re, se, ae);

                #region output Arungro's results
                // The summary is printed once, after the row with index 300 (the 301st row), and
                // the run waits for Enter before continuing with any remaining rows. A file with
                // 300 rows or fewer prints nothing.
                if (i == 300)
                {
                    Console.WriteLine("Anzola 2009 results:");
                    Console.WriteLine("-----------------------------------------------------------------");
                    Console.WriteLine("Green leaf area index: {0} {1}", Math.Round(s1.GreenLeafAreaIndex, 1), "m m-2");
                    Console.WriteLine("Aerial dry mass at harvest: {0} {1}", Math.Round(s1.AerialDryMass, 1), "t ha-1");
                    Console.WriteLine("Total number of leaves on the primary tiller: {0}", s1.TillerStates[0].TotalNumOfLeaves);
                    Console.WriteLine("Total number of dead leaves on the primary tiller: {0}", s1.TillerStates[0].NumOfDeadLeaves);
                    Console.WriteLine("-----------------------------------------------------------------");
                    Console.WriteLine();
                    Console.WriteLine("Hit return to quit");
                    Console.ReadLine();
                }
                #endregion
            }
        }

        #region get necessary input data
        // get measaured input data
        internal static double[] DayOfYear { get { return _dayOfYear; } }
        /// <summary>
        /// These accessors return the arrays filled by ReadInput, and they are null before it runs.
        /// Callers receive the arrays themselves, not copies.
        /// </summary>
        internal static double[] GlobalRadiation { get { return _globalRadiation; } }
        internal static double[] AirTemperatureMaximum { get { return _airTemperatureMaximum; } }
        internal static double[] AirTemperatureMinimum { get { return _airTemperatureMinimum; } }
        internal static double[] Precipitation { get { return _precipitation; } }
        internal static double[] windSpeed { get { return _windSpeed; } }
        #endregion

        #region SynthteticSoilInitialization
        /// <summary>
        /// initialize synthetic soil data (standard soil in DNDC)
        /// </summary>
        private void SynthteticSoilInitialization()
        {
            // Ten layers of 10 each make a 100-deep profile. Layer k has its bottom at 10 + 10k,
            // so the first layer ends at 10 and the last at 100.
            double NumberOfSoilLayers = 10;

            for (int k = 0; k < NumberOfSoilLayers; k++)
            {
                Layer soilLayer = new Layer();
                // A new weight-factor strategy is created for every layer and updated with the
                // shared objects. Its result is copied out of se right after the Update call.
                JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.WeightFactorForRootDistribution weightRoot = new JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth.WeightFactorForRootDistribution();
                se.SoilLayers.Add(soilLayer);
                se.SoilLayers[k].LayerThickness = 10;
                se.SoilLayers[k].LayerBottomDepth = 10 + 10 * k;
                // SoilThickness accumulates across iterations, so it equals 10 × (k + 1) after
                // layer k.
                se.SoilThickness = se.SoilThickness + se.SoilLayers[k].LayerThickness;
                // The top-level depth and thickness fields in se are set to the current layer's
                // values just before the weight-factor update runs.
                se.LayerBottomDepth = se.SoilLayers[k].LayerBottomDepth;
                se.LayerThickness = se.SoilLayers[k].LayerThickness;
        
                weightRoot.SetParametersDefaultValue();
                weightRoot.Update(r, s, ax, s1, ex, re, se, ae);
                // The factor is copied from the shared se field into the layer, because the next
                // iteration's update replaces the shared value.
                se.SoilLayers[k].WeightFactorForRootDistribution = se.WeightFactorForRootDistribution;

                // The first four layers get fixed profiles in which water content starts at field
                // capacity.
                if (k == 0) // for the first soil layer
                {
                    se.SoilLayers[k].SoilWaterContent = 0.35;
                    se.SoilLayers[k].PermanentWiltingPoint = 0.2;
                    se.SoilLayers[k].FieldCapacity = 0.35;
                    se.SoilLayers[k].SoilPorosity = 0.5;
                }
                else if (k == 1) // for the second soil layer
                {
                    se.SoilLayers[k].SoilWaterContent = 0.41;
                    se.SoilLayers[k].PermanentWiltingPoint = 0.18;
                    se.SoilLayers[k].FieldCapacity = 0.41;
                    se.SoilLayers[k].SoilPorosity = 0.5;
                }
                else if (k == 2) // for the third soil layer
                {
                    se.SoilLayers[k].SoilWaterContent = 0.30;
                    se.SoilLayers[k].PermanentWiltingPoint = 0.165;
                    se.SoilLayers[k].FieldCapacity = 0.30;
                    se.SoilLayers[k].SoilPorosity = 0.5;
                }
                else if (k == 3) // for the fourth soil layer
                {
                    se.SoilLayers[k].SoilWaterContent = 0.40;
                    se.SoilLayers[k].PermanentWiltingPoint = 0.19;
                    se.SoilLayers[k].FieldCapacity = 0.40;
                    se.SoilLayers[k].SoilPorosity = 0.5;
                }
                else // for rest soil layers
                {
                    // Layers five to ten depend on whatever ex.DayOfYear holds at setup time.
                    // Below 150 they start drier than field capacity (0.22 against 0.40),
                    // otherwise at field capacity.
                    if (ex.DayOfYear < 150)
                    {
                        se.SoilLayers[k].SoilWaterContent = 0.22;
                        se.SoilLayers[k].PermanentWiltingPoint = 0.19;
                        se.SoilLayers[k].FieldCapacity = 0.40;
                        se.SoilLayers[k].SoilPorosity = 0.5;
                    }
                    else
                    {
                        se.SoilLayers[k].SoilWaterContent = 0.40;
                        se.SoilLayers[k].PermanentWiltingPoint = 0.19;
                        se.SoilLayers[k].FieldCapacity = 0.40;
                        se.SoilLayers[k].SoilPorosity = 0.5;
                    }
                }
            }
        }
        #endregion

        #region reads in input data
        /// <summary>
        /// Reads the file in two passes: the first counts the data rows to size the arrays, and the
        /// second parses them.
        /// </summary>
        private static void ReadInput()
        {
            // The file is opened by relative name, so it is looked up in the process's current
            // working directory.
            using (FileStream Stream = new FileStream("Anzola_input_2009.csv", FileMode.Open))
            using (StreamReader Reader = new StreamReader(Stream, Encoding.UTF8))
            {
                string[] arr;

                // The first line is taken as the header and discarded, so it is not counted as a
                // data row.
                arr = Reader.ReadLine().Split(new char[] { ',' });

                // Peek returns -1 at end of stream, so every remaining line, blank or not, adds
                // one to NumberOfRows.
                while (Reader.Peek() >= 0)
                {
                    Reader.ReadLine();
                    ++NumberOfRows;
                }
            }

            // The file is opened again from the start, so the header must be skipped a second time
            // before the arrays are filled.
            using (FileStream Stream = new FileStream("Anzola_input_2009.csv", FileMode.Open))
            using (StreamReader Reader = new StreamReader(Stream, Encoding.UTF8))
            {
                string[] arr;

                arr = Reader.ReadLine().Split(new char[] { ',' });

                _dayOfYear = new double[NumberOfRows];
                _globalRadiation = new double[NumberOfRows];
                _airTemperatureMaximum = new double[NumberOfRows];
                _airTemperatureMinimum = new double[NumberOfRows];
                _precipitation = new double[NumberOfRows];
                _windSpeed = new double[NumberOfRows];

                // Exactly NumberOfRows lines are parsed. A short or non-numeric field throws, and
                // the run stops there.
                for (int j = 0; j < NumberOfRows; ++j)
                {
                    arr = Reader.ReadLine().Split(new char[] { ',' });

                    // The day column must hold an integer, and the numeric parses use the invariant
                    // culture, so '.' is the decimal separator whatever the machine locale.
                    _dayOfYear[j] = int.Parse(arr[0]);
                    // Columns map as 0 day, 1 radiation, 2 minimum temperature, 3 maximum
                    // temperature, 4 wind speed and 5 precipitation. The file's column order must
                    // match this mapping.
                    _globalRadiation[j] = double.Parse(arr[1], CultureInfo.InvariantCulture);
                    _airTemperatureMaximum[j] = double.Parse(arr[3], CultureInfo.InvariantCulture);
                    _airTemperatureMinimum[j] = double.Parse(arr[2], CultureInfo.InvariantCulture);
                    _windSpeed[j] = double.Parse(arr[4], CultureInfo.InvariantCulture);
                    _precipitation[j] = double.Parse(arr[5], CultureInfo.InvariantCulture);
                }
            }
                       
        }
        #endregion
    }
}
