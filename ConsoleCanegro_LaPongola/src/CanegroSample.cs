/*
 * Runs a daily sugarcane crop simulation for one site from a weather CSV and prints harvest
 * results to the console. EstimateCanegro first sets the model parameters and builds a ten-layer
 * synthetic soil profile in the external-state object. It then loads the weather file into static
 * arrays through ReadInput. It steps through the rows one day at a time, copying each day's
 * weather into the exogenous object and calling the model update with the shared rate, state,
 * auxiliary and external objects. The state pair rolls forward each day, and a summary is printed
 * after the final row.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using JALDALIN.Cassandra.CaneML.Canegro;
using JALDALIN.Cassandra.CaneML.Interfaces;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.Composite;
using System.IO;
using CRA.AgroManagement;
using JALDALIN.Cassandra.CaneML.Canegro.Strategies.RootGrowth;


namespace ConsoleCanegro_LaPongola
{
    /// <summary>
    /// Keeps every object the model update reads and writes as an instance field, so the same
    /// objects persist across all simulated days.
    /// </summary>
    class CanegroSample
    {
        /// <summary>
        /// Previous day's states, passed to the update as its input states.
        /// </summary>
        private JALDALIN.Cassandra.CaneML.Interfaces.States s = new JALDALIN.Cassandra.CaneML.Interfaces.States();
        /// <summary>
        /// Current day's states, filled in by the update; they become the input states on the next
        /// day.
        /// </summary>
        private JALDALIN.Cassandra.CaneML.Interfaces.States s1 = new JALDALIN.Cassandra.CaneML.Interfaces.States();
        /// <summary>
        /// External states; they hold the soil layer list built before the daily loop and are
        /// reused every day.
        /// </summary>
        private JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal se = new JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal();
        private JALDALIN.Cassandra.CaneML.Interfaces.Rates r = new JALDALIN.Cassandra.CaneML.Interfaces.Rates();
        private JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal re = new JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal();
        private JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary ax = new JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary();
        private JALDALIN.Cassandra.CaneML.Interfaces.Exogenous ex = new JALDALIN.Cassandra.CaneML.Interfaces.Exogenous();
        private CRA.AgroManagement.ActEvents ae = new CRA.AgroManagement.ActEvents();
        
        //The samples of weather data are loaded in 1-d arrays
        static int NumberOfRows = 0;
        /// <summary>
        /// The weather columns share one index per day; each array has NumberOfRows entries once
        /// ReadInput has run.
        /// </summary>
        static double[] _dayOfYear;
        static double[] _globalRadiation;
        static double[] _airTemperatureMaximum;
        static double[] _airTemperatureMinimum;
        static double[] _precipitation;
        static double[] _windSpeed;
        /// <summary>
        /// Read-only views of the same arrays; they stay null until ReadInput allocates them.
        /// </summary>
        internal static double[] DayOfYear { get { return _dayOfYear; } }
        internal static double[] GlobalRadiation { get { return _globalRadiation; } }
        internal static double[] AirTemperatureMaximum { get { return _airTemperatureMaximum; } }
        internal static double[] AirTemperatureMinimum { get { return _airTemperatureMinimum; } }
        internal static double[] Precipitation { get { return _precipitation; } }
        internal static double[] windSpeed { get { return _windSpeed; } }

        /// <summary>
        /// Order matters here: parameters and soil are set before the first update, and ReadInput
        /// runs before the loop because both the loop bound and the weather arrays come from it.
        /// </summary>
        public void EstimateCanegro()
        {
            //API classes for running Canegro in sequential CaneGro format
            CanegroAPI canegro = new CanegroAPI();
            CanegroC canegroC = new CanegroC();

            //set the default values for the parameters
            canegroC.SetParametersDefaultValue();
            
            ////in potential condition iL is set out of 0-1, otherwise iL is dependent on LAI
            canegroC.MaximumRadiationConversionEfficiency = 10; 
            //syntethic soil intialization for potential condition
            SynthteticSoilInitialization();
            //date of the first planting
            DateTime firstPlanting = new DateTime(1968, 12, 17);//don' t touch

            //read the weather inputs
            ReadInput();
            
            // Each iteration is one simulated day, so the run length equals the number of data
            // rows in the file.
            for (int i = 0; i < NumberOfRows; i++)
            {
                ex.DayOfYear = Convert.ToInt32(_dayOfYear[i]);
                ex.AirTemperatureMaximum = _airTemperatureMaximum[i];
                ex.AirTemperatureMinimum = _airTemperatureMinimum[i];
                // The mean temperature is the plain average of the two extremes; for example, a
                // maximum of 30 and a minimum of 20 give 25.
                ex.MeanDailyTemperature = (_airTemperatureMaximum[i]+_airTemperatureMinimum[i])/2;
                ex.GlobalRadiation = _globalRadiation[i];
                ex.Precipitation = _precipitation[i];
                ex.WindSpeed = _windSpeed[i];

                // Rolls the states forward: the previous output becomes this day's input, and a
                // fresh object receives the new output, so the two never refer to the same
                // instance.
                s = s1;
                s1 = new States();

                //call the update method for each of the methods: Rates, States, Auxiliary, ownStates
                canegro.Update(canegroC, r, s, ax, s1, ex, se, re, ae);

                // Results are printed only after the last day's update, so s1 holds the end-of-run
                // states; ReadLine then waits for the user before the method returns.
                if (i == NumberOfRows - 1)
                {
                    Console.WriteLine("La Pongola 1968-1970 results:");
                    Console.WriteLine("-----------------------------------------------------------------");
                    Console.WriteLine("Stalk sucrose yield at harvest: {0} {1}", Math.Round(s1.StalkSucroseMass), "t ha-1");
                    Console.WriteLine("Stalk dry mass at harvest: {0} {1}", Math.Round(s1.StalkDryMass), "t ha-1");
                    Console.WriteLine("Aerial dry mass at harvest: {0} {1}", Math.Round(s1.AerialDryMass), "t ha-1");
                    // Index 0 of TillerStates is reported as the primary tiller; an empty tiller
                    // list at this point would throw.
                    Console.WriteLine("Total number of leaves on the primary tiller: {0}", s1.TillerStates[0].TotalNumOfLeaves);
                    Console.WriteLine("Total number of dead leaves on the primary tiller: {0}", s1.TillerStates[0].NumOfDeadLeaves);
                    Console.WriteLine("-----------------------------------------------------------------");
                    Console.WriteLine();
                    Console.WriteLine("Hit return to quit");
                    Console.ReadLine();
                }
            }
        }

        /// <summary>
        /// Reads the file twice: the first pass only counts data rows so the arrays can be sized,
        /// and the second pass parses them. The file name is resolved against the working
        /// directory.
        /// </summary>
        static void ReadInput()
        {
            using (FileStream fileStream = new FileStream("Pongola_dec1968.csv", FileMode.Open))
            using (StreamReader streamReader = new StreamReader(fileStream, System.Text.Encoding.UTF8))
            {
                string[] headers = streamReader.ReadLine().Split(',');

                // Peek returns -1 at the end of the stream, so every line after the header is
                // counted.
                while (streamReader.Peek() >= 0)
                {
                    streamReader.ReadLine();
                    NumberOfRows++;
                }
            }

            using (FileStream fs = new FileStream("Pongola_dec1968.csv", FileMode.Open))
            using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8))
            {
                // Skips the header again so that array index i matches data line i.
                string[] headers = sr.ReadLine().Split(',');
                _dayOfYear = new double[NumberOfRows];
                _airTemperatureMaximum = new double[NumberOfRows];
                _airTemperatureMinimum = new double[NumberOfRows];
                _globalRadiation = new double[NumberOfRows];
                _precipitation = new double[NumberOfRows];                       
                _windSpeed = new double[NumberOfRows];

                for (int i = 0; i < NumberOfRows; i++)
                {
                    // The column order is day of year, maximum temperature, minimum temperature,
                    // radiation, precipitation and wind speed. The invariant culture expects a dot
                    // as the decimal separator whatever the machine's locale.
                    string[] rows = sr.ReadLine().Split(',');
                    // Day of year is parsed as an integer and stored as a double; the day loop
                    // converts it back to int.
                    _dayOfYear[i] = int.Parse(rows[0]);
                    _airTemperatureMaximum[i] = double.Parse(rows[1], CultureInfo.InvariantCulture);
                    _airTemperatureMinimum[i] = double.Parse(rows[2], CultureInfo.InvariantCulture);
                    _globalRadiation[i] = double.Parse(rows[3], CultureInfo.InvariantCulture);
                    _precipitation[i] = double.Parse(rows[4], CultureInfo.InvariantCulture);
                    _windSpeed[i] = double.Parse(rows[5], CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// This method is used to provide synthetic soil surface parameters 
        /// used for calculating the soil surface water balance
        /// </summary>
        private void SynthteticSoilInitialization()
        {
            // Builds ten layers of 10 cm each.
            int n = 10; //number of soil layers
            for (int ii = 0; ii < n; ii = ii + 1)
            {
                // Creates a new Layer on each pass, so each list entry is a separate instance.
                Layer soilLayer = new Layer();   //re-initialize in order to empty the stack
                WeightFactorForRootDistribution wFactor = new WeightFactorForRootDistribution(); //re-initialize the weigh factors
                se.SoilLayers.Add(soilLayer);    //Add an empty soil layer in the list
                
                se.SoilLayers[ii].LayerThickness = 10;  //Default 10 cm, user input
                // Bottom depth is cumulative: ii 0 gives 10 and ii 9 gives 100.
                se.SoilLayers[ii].LayerBottomDepth = 10 + (10 * ii);  //Default cumulative layer thickness, user can override it
                // Adds each layer's thickness to the total, growing it by 10 cm per pass.
                se.SoilThickness = se.SoilThickness + se.SoilLayers[ii].LayerThickness;
                // The current layer's depth and thickness are copied onto the shared external
                // states before the weight factor update runs for this layer.
                se.LayerBottomDepth = se.SoilLayers[ii].LayerBottomDepth;
                se.LayerThickness = se.SoilLayers[ii].LayerThickness;
                
                //re-initialize the weigh factors
                wFactor.SetParametersDefaultValue();
                wFactor.Update(r, s, ax, s1, ex, re, se, ae);
                // The update's result is read from the shared field and stored on this layer, so
                // it is kept before the next pass runs the update again.
                se.SoilLayers[ii].WeightFactorForRootDistribution = se.WeightFactorForRootDistribution;
                // Each of the top four layers starts at its field capacity, with its own wilting
                // point.
                if (ii == 0) //values from Table A13, page 224, PhD Thesis
                    {
                        se.SoilLayers[ii].SoilWaterContent = 0.35;
                        se.SoilLayers[ii].PermanentWiltingPoint = 0.2;
                        se.SoilLayers[ii].FieldCapacity = 0.35;
                        se.SoilLayers[ii].SoilPorosity = 0.50;
                    }
                else if (ii == 1)
                    {
                        se.SoilLayers[ii].SoilWaterContent = 0.41;
                        se.SoilLayers[ii].PermanentWiltingPoint = 0.18;
                        se.SoilLayers[ii].FieldCapacity = 0.41;
                        se.SoilLayers[ii].SoilPorosity = 0.50;
                    }
                else if (ii == 2)
                    {
                        se.SoilLayers[ii].SoilWaterContent = 0.30;
                        se.SoilLayers[ii].PermanentWiltingPoint = 0.165;
                        se.SoilLayers[ii].FieldCapacity = 0.30;
                        se.SoilLayers[ii].SoilPorosity = 0.50;
                    }
                else if (ii == 3)
                    {
                        se.SoilLayers[ii].SoilWaterContent = 0.40;
                        se.SoilLayers[ii].PermanentWiltingPoint = 0.19;
                        se.SoilLayers[ii].FieldCapacity = 0.40;
                        se.SoilLayers[ii].SoilPorosity = 0.50;
                    }
                else if (ex.DayOfYear < 150)
                {
                    // Layers below the fourth depend on ex.DayOfYear as it stands when this runs,
                    // which is before the daily loop first sets it. In this branch the water
                    // content of 0.22 sits just above the 0.19 wilting point, well below field
                    // capacity.
                    se.SoilLayers[ii].SoilWaterContent = 0.22;
                    se.SoilLayers[ii].PermanentWiltingPoint = 0.19;
                    se.SoilLayers[ii].FieldCapacity = 0.40;
                    se.SoilLayers[ii].SoilPorosity = 0.50;
                }
                else
                {
                    // Otherwise the deeper layers start at field capacity.
                    se.SoilLayers[ii].SoilWaterContent = 0.40;
                    se.SoilLayers[ii].PermanentWiltingPoint = 0.19;
                    se.SoilLayers[ii].FieldCapacity = 0.40;
                    se.SoilLayers[ii].SoilPorosity = 0.50;
                }
            }
        }
    }

}
