/*
 * Debt selection screen contract for payments: it lists debts or shows no debts or a payment in
 * progress, with loading and error states, supply details, running totals and a pay button toggle.
 */
namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentSelection
{
    using System.Collections.Generic;
    using Data.models.Response.Payment_method.Retrieve;

    public interface IPaymentSelection
    {
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void GetDebtsSuccess(List<Deuda> debts);
        void GetDebtsError();
        void ShowNoDebts();
        void ShowPaymentInProgress();
        void SetSupplyContent(string numberSupply, string addressSupply);
        void UpdateTotalDebtToPay(int totalAmountToPay, List<Deuda> totalDebts);
        void EnablePayButton();
        void DiablePayButton();
    }
}
