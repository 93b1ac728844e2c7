/*
 * Mirrors the subscribe response: the shared Header plus a body of only CodigoResultado and
 * DescripcionResultado, with Body declared before Header.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Delete
{
    public class UnsubscribeDigitalInvoiceResponse
    {
        public UnsubscribeDigitalInvoiceBody Body { get; set; }
        public Header Header { get; set; }
    }

    public class UnsubscribeDigitalInvoiceBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }
}
