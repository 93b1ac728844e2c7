/*
 * Pairs the Header with a SubscribeDigitalInvoiceBody as its Body.
 */
namespace Data.models.Request.Invoice.Create
{
    public class SubscribeDigitalInvoiceRequest
    {
        public Header Header { get; set; }
        public SubscribeDigitalInvoiceBody Body { get; set; }
    }
}
