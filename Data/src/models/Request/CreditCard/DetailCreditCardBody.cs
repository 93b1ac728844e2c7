/*
 * Identifies the customer by document number and document type, plus the supply number.
 */
namespace Data.models.Request.CreditCard
{
    public class DetailCreditCardBody
    {
        public string NumeroDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public string NumeroSuministro { get; set; }
    }
}
