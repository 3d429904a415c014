/*
 * Supplies the constant keys name, url and author, each followed by the constant that holds its
 * value, for the metadata entries of the strategy.
 */
namespace JALDALIN.Cassandra.CaneML.Arungro.Strategies.Composite
{
    public partial class LeafAreaPerTillerC
    {
        // Keys and values of the metadata entries that SetupPublisherData adds.
        private const string strMETADATA_STRATEGY_NAME = "name";
        private const string strMETADATA_STRATEGY_VALUE = "LeafAreaPerTillerC";
        private const string strMETADATA_STRATEGY_URL = "url";
        private const string strMETADATA_STRATEGY_URL_VALUE = "www.research.example";
        private const string strMETADATA_AUTHOR = "author";
        private const string strMETADATA_AUTHOR_VALUE = "JALDALIN";
    }
}
