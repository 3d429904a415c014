/*
 * Holds fixed texts as compile-time constants: a strategy description, a base web address, a crop
 * domain caption and the two prefixes placed before a failed postcondition or precondition
 * message. Being internal const, each value is copied into the code that uses it when that code is
 * compiled.
 */
namespace JALDALIN.Cassandra.CaneML.Arungro.Properties
{
    /// <summary>
    /// Strings that strategies report as their description, URL, domain and check captions.
    /// </summary>
    internal static class Resources
    {
        internal const string NetPhotosynthesis_Description = "Net crop biomass rate and total crop biomass from gross photosynthesis and respiration.";
        internal const string CommonStrings_WikiPageBaseURL = "http://wiki.example/index.php";
        internal const string CommonStrings_CassandraCropDomain = "Crop";
        internal const string ComposedKeyCaption_StrategyMethodPostconditionCheckFailedMessagePrependix = "Postcondition check failed: ";
        internal const string ComposedKeyCaption_StrategyMethodPreconditionCheckFailedMessagePrependix = "Precondition check failed: ";
    }
}
