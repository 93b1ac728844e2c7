/*
 * Has the subscribe body's fields minus Consentimiento: the supply, main email, username and
 * evvanixID.
 */
namespace Data.models.Request.Invoice.Delete
{
    public class UnsubscribeDigitalInvoiceBody
    {
        public string NumeroSuministro { get; set; }
        public string EmailPrincipal { get; set; }
        public string Username { get; set; }
        public string evvanixID { get; set; }
    }
}
