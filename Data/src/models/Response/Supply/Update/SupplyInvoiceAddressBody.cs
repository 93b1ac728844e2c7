/*
 * Carries a result code and a result description, both plain strings.
 */
namespace Data.models.Response.Supply.Update
{
    public class SupplyInvoiceAddressBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }
}
