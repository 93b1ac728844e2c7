/*
 * Wraps a single PaymentCart under the lower-case property name paymentCart.
 */
namespace Data.models.Request.Payment_method.Retrieve
{
    public class GetPaymentMethodsResquest
    {
        public PaymentCart paymentCart { get; set; }
    }
}
