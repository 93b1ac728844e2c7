/*
 * Wraps a GetDigitalInvoicesStatusBody under Body together with the common Header.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetDigitalInvoicesStatusRequest
    {
        public Header Header { get; set; }
        public GetDigitalInvoicesStatusBody Body { get; set; }
    }
}
