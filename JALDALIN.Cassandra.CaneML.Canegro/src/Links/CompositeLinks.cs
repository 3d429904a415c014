namespace JALDALIN.Cassandra.CaneML.Links
{
    /// <summary>
    /// Names of sub-strategy parameters that composites link to, grouped by domain.
    /// </summary>
    internal static class CompositeLinks
    {
        internal static class LeafAreaIndex
        {
            /// <summary>
            /// The LeafArea parameter that LeafExpansionC links besides the five named by their VarInfos.
            /// </summary>
            public const string LeafArea_CumulativeForLeafCohort = "MaximumLeafArea";
        }
    }
}
