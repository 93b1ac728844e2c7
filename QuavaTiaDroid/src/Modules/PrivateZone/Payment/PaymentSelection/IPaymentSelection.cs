/*
 * Declares the payment selection screen. It shows debts as a List<Deuda>, plus no-debt,
 * in-progress and error states, supply text and loading. UpdateTotalDebtToPay receives an int
 * total with the debts it covers, and the pay button is toggled separately.
 */
using System.Collections.Generic;
using Data.models.Response.Payment_method.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection
{
    public interface IPaymentSelection
    {
        void ShowDebts(List<Deuda> debts);

        void ShowNoDebts();

        void ShowPaymentInProgress();

        void GetDebtsError();

        void SetSupplyContent(string numberSupply, string addressSupply);

        void UpdateTotalDebtToPay(int totalAmountToPay, List<Deuda> totalDebts);

        void EnableButtonToPay();

        void DisableButtonToPay();

        void ShowLoadingDialog();

        void HideLoadingDialog();
    }
}
