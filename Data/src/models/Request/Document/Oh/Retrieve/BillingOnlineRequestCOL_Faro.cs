/*
 * Wraps a BillingOnlineBodyCOL_Faro next to the common Header.
 */
namespace Data.models.Request.Document.Oh.Retrieve
{
    public class BillingOnlineRequestCOL_Faro
    {
        public Header Header { get; set; }
        public BillingOnlineBodyCOL_Faro Body { get; set; }
    }
}
