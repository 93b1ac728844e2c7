/*
 * Pairs a Header with a SupplyInvoiceAddressBody that holds the result fields.
 */
namespace Data.models.Response.Supply.Update
{
    public class SupplyInvoiceAddressResponse
    {
        public SupplyInvoiceAddressBody Body { get; set; }
        public Header Header { get; set; }
    }
}
