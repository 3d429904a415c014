namespace JALDALIN.Cassandra.CaneML.Arungro
{
    /// <summary>
    /// Keys of the strategies' publisher-data entries.
    /// </summary>
    public static class PublisherDataTokens
    {
        public const string PublisherID = "PublisherID";
        public const string Contributors = "Contributors";
        public const string References = "References";
    }
}
