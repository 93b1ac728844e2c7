/*
 * Declares the payment method screen. Success brings a List<Url> and an int count of debts to pay.
 * A selection is reported as one Url plus a string. The supply number and address are shown as
 * text, around a loading dialog pair.
 */
using System.Collections.Generic;
using Data.models.Response.Payment_method.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentMethods
{
    public interface IPaymentMethod
    {
        void SetPaymentMethodSuccess(List<Url> urlList, int totalDebtsToPay);

        void ShowPaymentMethodError();

        void SetSupplyContent(string numberSupply, string addressSupply);

        void UpdateSelectedPaymentMethod(Url urlToPay, string ImeiRandom);

        void ShowLoadingDialog();

        void HideLoadingDialog();
    }
}
