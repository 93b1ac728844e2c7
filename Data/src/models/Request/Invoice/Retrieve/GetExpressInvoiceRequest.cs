/*
 * Pairs the common Header with a GetExpressInvoiceBody payload.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetExpressInvoiceRequest
    {
        public Header Header { get; set; }
        public GetExpressInvoiceBody Body { get; set; }
    }
}
