/*
 * Runs a crop-model sample class in-process through reflection, captures what it prints, and
 * checks that labelled figures in that text are positive. RunSample redirects console output and
 * input and the working folder, invokes the sample, then restores all three in finally. Figure
 * pulls the first number printed after a label.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The program runs change the process-wide console and working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    public class ProgramTests
    {
        /// <summary>Runs a console program's sample class from the folder that holds its weather file, and returns what it prints.</summary>
        static string RunSample(string typeName, string method)
        {
            Type type = Type.GetType(typeName, true);
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            string oldDirectory = Environment.CurrentDirectory;
            var output = new StringWriter();
            Console.SetOut(output);
            // Input holds one empty line, so a sample that reads a line gets it at once instead of
            // waiting.
            Console.SetIn(new StringReader(Environment.NewLine));
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                // Passing true lets a non-public parameterless constructor be used; the null
                // argument list means the method must take no parameters.
                type.GetMethod(method).Invoke(Activator.CreateInstance(type, true), null);
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetIn(oldIn);
                Environment.CurrentDirectory = oldDirectory;
            }
            return output.ToString();
        }

        static double Figure(string output, string label)
        {
            // For "Green leaf area index: 3,25" the group captures "3,25", which becomes 3.25
            // after the comma is swapped for a dot.
            Match m = Regex.Match(output, Regex.Escape(label) + @":\s*(-?[\d.,]+)");
            Assert.True(m.Success, label + " is not printed");
            // Swapping the comma lets a culture-formatted decimal comma parse under the invariant
            // culture.
            return double.Parse(m.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ArungroAtAnzolaGrowsByDay301()
        {
            string output = RunSample("ConsoleArungro_Anzola.ArungroSample, ConsoleArungro_Anzola", "EstimateArungro");

            Assert.True(Figure(output, "Green leaf area index") > 0);
            Assert.True(Figure(output, "Aerial dry mass at harvest") > 0);
            Assert.True(Figure(output, "Total number of leaves on the primary tiller") > 0);
        }

        [Fact]
        public void CanegroAtLaPongolaYieldsAtHarvest()
        {
            string output = RunSample("ConsoleCanegro_LaPongola.CanegroSample, ConsoleCanegro_LaPongola", "EstimateCanegro");

            Assert.True(Figure(output, "Stalk sucrose yield at harvest") > 0);
            Assert.True(Figure(output, "Stalk dry mass at harvest") > 0);
            Assert.True(Figure(output, "Aerial dry mass at harvest") > 0);
            Assert.True(Figure(output, "Total number of leaves on the primary tiller") > 0);
            Assert.True(Figure(output, "Total number of dead leaves on the primary tiller") > 0);
        }
    }
}
