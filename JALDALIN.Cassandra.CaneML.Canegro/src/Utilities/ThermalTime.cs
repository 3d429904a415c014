/*
 * Computes daily thermal time from the mean of maximum and minimum air temperature, limited to
 * between zero and the cutoff minus the base.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Utilities
{
    public class ThermalTime
    {

        public ThermalTime()
        { }

        public double ThermalTimeLinearCalculator(double AirTmax, double AirTmin, double BaseT, double CutOffT)
        {
            double valueTt;
            double avg_temp = (AirTmax + AirTmin) / 2;
            if (avg_temp <= BaseT)
            {
                valueTt = 0;

            }
            else if (avg_temp >= CutOffT)
            {
                // Example: base 10, cutoff 30, Tmax 40 and Tmin 30 give a mean of 35 and return
                // 20.
                valueTt = CutOffT - BaseT;

            }
            else
            {
                valueTt = avg_temp - BaseT;

            }
            return valueTt;
        }

    }
}
