/*
 * Holds the publisher, web and web papers key and value pairs that the strategy's publisher data
 * is filled from; as readonly instance fields, they are set once for every instance.
 */
namespace JALDALIN.Cassandra.CaneML.Canegro.Strategies.LeafAreaIndex
{
    public partial class NumberOfLeavesPerTiller
    {
        // Keys and values of the publisher data built by CreatePublisherData.
        private readonly string _publisherKey = "Publisher";
        private readonly string _publisherValue = "JALDALIN";
        private readonly string _webKey = "Web";
        private readonly string _webValue = "http://www.models.example";
        private readonly string _webpapersKey = "WebPapers";
        private readonly string _webpapersValue = "http://www.models.example/documentation";
    }
}
