/*
 * The envelope of an unsubscribe: the Header plus an UnsubscribeDigitalInvoiceBody.
 */
namespace Data.models.Request.Invoice.Delete
{
    public class UnsubscribeDigitalInvoiceRequest
    {
        public Header Header { get; set; }
        public UnsubscribeDigitalInvoiceBody Body { get; set; }
    }
}
