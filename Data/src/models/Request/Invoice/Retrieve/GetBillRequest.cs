/*
 * Wraps a GetBillBody together with the common Header.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetBillRequest
    {
        public Header Header { get; set; }
        public GetBillBody Body { get; set; }
    }
}
