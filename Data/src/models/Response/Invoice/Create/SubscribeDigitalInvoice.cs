/*
 * Pairs the shared Header with a body holding only CodigoResultado and DescripcionResultado, the
 * same shape as the unsubscribe response.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Create
{
    public class SubscribeDigitalInvoiceResponse
    {
        public Header Header { get; set; }
        public SubscribeDigitalInvoiceBody Body { get; set; }
    }

    public class SubscribeDigitalInvoiceBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }
}
