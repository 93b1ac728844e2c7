/*
 * Wraps a DetailCreditCardBody together with the common Header.
 */
namespace Data.models.Request.CreditCard
{
    public class DetailCreditCardRequest
    {
        public Header Header { get; set; }
        public DetailCreditCardBody Body { get; set; }
    }
}
