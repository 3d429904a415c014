namespace JALDALIN.Cassandra.CaneML.Canegro
{
    /// <summary>
    /// Keys used in the strategies' PublisherData. They must be distinct, as PublisherData is a dictionary.
    /// </summary>
    internal static class PublisherDataKeys
    {
        internal const string Author = "Author";
        internal const string Publisher = "Publisher";
        internal const string Copyright = "Copyright";
    }
}
