using System;

namespace ConsoleCanegro_LaPongola
{
    class Program
    {
        static void Main(string[] args)
        {
            //Beginning of sample. Note that the details for the presentation of the output heavily rely on the kind if output
            //that is required and the type of simulation. Please refer to the presentation of the sample

            Console.WriteLine("-----------------------------------------------------------------");
            Console.WriteLine("JALDALIN.Crop.Canegro");
            Console.WriteLine();
            Console.WriteLine("Sample application to run the Canegro component under potential conditions");
            Console.WriteLine("-----------------------------------------------------------------");

            // Runs the whole simulation. EstimateCanegro waits for Enter after printing the
            // harvest results, which keeps the console open.
            CanegroSample CS = new CanegroSample();
            CS.EstimateCanegro();
        }
    }
}
