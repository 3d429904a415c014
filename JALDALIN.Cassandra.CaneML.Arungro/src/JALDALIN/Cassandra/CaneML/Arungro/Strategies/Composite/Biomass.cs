/*
 * Gathers the parameter names of two partitioning sub-strategies as public string constants, so
 * other code can name a parameter without repeating a literal. Each value is its constant's name
 * without the Name suffix; for example, PartitioningCoefficientName holds PartitioningCoefficient.
 * The first four names and the last four form the two groups listed in the summary, in that order.
 */
namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    /// <summary>
    /// Names of the sub-strategy parameters that BiomassPartitioningC exposes: those of
    /// AboveBelowGroundDryMassPartitioning and of StalkNonStalkDryMassPartitioning.
    /// </summary>
    public static class Biomass
    {
        public const string MaximumPartitionFractionToAerialDryMassName = "MaximumPartitionFractionToAerialDryMass";
        public const string PartitioningCoefficientName = "PartitioningCoefficient";
        public const string MinimumPartitionFractionToAerialDryMassName = "MinimumPartitionFractionToAerialDryMass";
        public const string RootLengthPerMassOfRootName = "RootLengthPerMassOfRoot";
        public const string BaseTemperatureForStalkElongationName = "BaseTemperatureForStalkElongation";
        public const string CutOffTemperatureForStalkElongationName = "CutOffTemperatureForStalkElongation";
        public const string ThermalTimeForStalkElongationName = "ThermalTimeForStalkElongation";
        public const string PartitionFractionAtHighTemperatureName = "PartitionFractionAtHighTemperature";
    }
}
