/*
 * Holds publisher details as string pairs, with standard key names and a filter for non-null
 * values, plus an interface for a description and URL.
 */
using System.Collections.Generic;
using System.Linq;

namespace EC.DORDALIA.MARS.MetadataTypes
{
    public class PublisherData : Dictionary<string,string>
    {
        // Standard keys for the indexer.
        public const string INSTITUTION = "Institution";
        public const string DEVELOPER = "Developer";
        public const string DATE = "Date";

        public IEnumerable<KeyValuePair<string, string>> GetValorizedItems()
        {
            // Deferred, so entries are filtered again on each enumeration; empty strings still
            // pass.
            return this.Where(kvp => kvp.Value != null);
        }
    }
    public interface IAnnotatable
    {
        string Description { get; }

        string URL { get; }

    }
}
