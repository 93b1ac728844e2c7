/*
 * Body of GetInvoicesDetailRequest. It holds invoice and supply numbers, Username and evvanixID,
 * all as strings.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetInvoicesDetailBody
    {
        public string NumeroFactura { get; set; }
        public string Username { get; set; }
        public string NumeroSuministro { get; set; }
        public string evvanixID { get; set; }
    }
}
