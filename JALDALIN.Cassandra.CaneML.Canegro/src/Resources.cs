/*
 * Keeps the texts of the leaf length strategy as internal constants: its description, the message
 * for a parameter that cannot be found, and the description and unit caption of its two leaf
 * length values.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro
{
    /// <summary>
    /// Texts used by the leaf length strategy.
    /// </summary>
    internal static class Resources
    {
        internal const string MaxDescL = "Estimates the maximum length of a leaf from its position on the tiller.";
        internal const string ParameterNotFound = "Parameter not found.";
        internal const string VarInfoMaximumLeafLengthBasedOnLeafNumberCoefficient = "Coefficient of the maximum leaf length as a function of the leaf number";
        internal const string VarInfoMaximumPotentialLengthOfGrowingLeafModifiedByEquation9 = "Maximum potential length of a growing leaf";
        internal const string VarInfoMaximumLeafLengthUnitDescription = "cm";
    }
}
