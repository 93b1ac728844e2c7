/*
 * Signs a supply up for digital invoices at a main email for a user, with the consent held in
 * Consentimiento as a string.
 */
namespace Data.models.Request.Invoice.Create
{
    public class SubscribeDigitalInvoiceBody
    {
        public string NumeroSuministro { get; set; }
        public string Username { get; set; }
        public string EmailPrincipal { get; set; }
        public string Consentimiento { get; set; }
        public string evvanixID { get; set; }
    }
}
