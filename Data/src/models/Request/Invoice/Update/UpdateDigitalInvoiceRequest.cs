/*
 * Pairs the common Header with an UpdateDigitalInvoiceBody payload.
 */
namespace Data.models.Request.Invoice.Update
{
    public class UpdateDigitalInvoiceRequest
    {
        public Header Header { get; set; }
        public UpdateDigitalInvoiceBody Body { get; set; }
    }
}
