/*
 * Payment method screen contract: it receives the payment Urls with the number of debts to pay,
 * shows loading and error states, records the selected Url with a cart identifier, and displays
 * supply details.
 */
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentMethods
{
    using Data.models.Response.Payment_method.Retrieve;

    public interface IPaymentMethod
    {
        void GetPaymentMethodSuccess(List<Url> urls, int totalDebtsToPay);
        void GetPaymentMethodError();
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void GetDebtsError();
        void UpdateSelectedPaymentMethod(Url urlForPayment, string Idcart); 
        void SetSupplyContent(string numberSupply, string addressSupply);
    }
}
