namespace JALDALIN.Cassandra.CaneML.Canegro
{
    /// <summary>
    /// Shared constant values of the Canegro strategies.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Domain name of the sugarcane strategies.
        /// </summary>
        internal const string CANE = "Cane";
    }
}
