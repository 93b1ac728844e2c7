/*
 * Pairs the common Header with a GetInvoicesDetailBody payload for one invoice.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetInvoicesDetailRequest
    {
        public Header Header { get; set; }
        public GetInvoicesDetailBody Body { get; set; }
    }
}
