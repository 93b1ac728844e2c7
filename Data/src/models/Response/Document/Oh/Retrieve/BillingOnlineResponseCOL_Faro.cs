/*
 * Holds a two-part response: the shared Header type plus a body whose three string properties
 * start null until something assigns them.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Document.Oh.Retrieve
{
    public class BillingOnlineResponseCOL_Faro
    {
        public Header Header { get; set; }
        public BillingOnlineBodyCOL_Faro Body { get; set; }
    }

    public class BillingOnlineBodyCOL_Faro
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string Purl { get; set; }
    }
}
