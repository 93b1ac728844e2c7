/*
 * Asks for the digital-invoice status of a supply for a user and company, along with the
 * evvanixID.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetDigitalInvoicesStatusBody
    {
        public string Username { get; set; }
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string evvanixID { get; set; }
    }
}
