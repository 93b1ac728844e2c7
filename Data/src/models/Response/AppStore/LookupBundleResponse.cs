using System.Collections.Generic;

namespace Data.models.Response.AppStore
{
    /// <summary>
    /// Store lookup by bundle id. The casing follows the store's JSON; the delegate hands back the
    /// first entry of results when resultCount is 1.
    /// </summary>
    public class LookupBundleResponse
    {
        public int resultCount { get; set; }
        public List<object> results { get; set; }
    }
}
