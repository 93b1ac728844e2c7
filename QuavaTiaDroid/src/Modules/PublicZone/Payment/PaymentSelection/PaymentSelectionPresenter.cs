/*
 * Fetches a supply's debts through the payment business facade and keeps the running total of the
 * debts the user checks. GetDebts shows the loader, awaits the facade, then gives the view one
 * outcome based on Success and StatusCode. PrepareTotalAmountForPaymentMethods runs once per
 * checkbox change and pushes the new total. Every view call is null-conditional, so results
 * arriving after OnDestroy are dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Bussiness.Facade;
using Common.functions;
using Data.models.Response.Payment_method.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentSelection
{
    public class PaymentSelectionPresenter : BasePresenter
    {

        private IPaymentSelection view;

        private List<Deuda> totalDebts;

        private int totalAmountToPay = 0;


        public PaymentSelectionPresenter(IPaymentSelection paymentSelectionView)
        {
            this.view = paymentSelectionView;
        }

        public async void GetDebts(string clientNumber, string address, string municipality)
        {
            view?.ShowLoadingDialog();

            ServiceResponse serviceResponse = await Bussiness.Base.BusinessBase<PaymentMethodBusinessFacade>.Instance.GetDebts(clientNumber, "3", "206");


            if (serviceResponse.Success)
            {
                string supplyClientNumber = SetSupplyClientNumber(clientNumber);
                string supplyAddress = SetSupplyAddress(address, municipality);

                view?.SetSupplyContent(supplyClientNumber, supplyAddress);

                // StatusCode 5 gives the no-debts view, and 17 or 108 the payment-in-progress
                // view. Each returns before the totals are reset.
                if (serviceResponse.StatusCode == 5)
                {
                    view?.ShowNoDebts();
                    view?.HideLoadingDialog();
                    return;
                }
                if (serviceResponse.StatusCode == 17 || serviceResponse.StatusCode == 108)
                {
                    view?.ShowPaymentInProgress();
                    view?.HideLoadingDialog();
                    return;
                }

                // The selection is reset here, before any rows exist, because each row toggle adds
                // to or removes from this list; a reload therefore starts from zero.
                totalDebts = new List<Deuda>();
                totalAmountToPay = 0;

                GetDebtsResponse addressesDebts = (GetDebtsResponse)serviceResponse.ResponseBody;

                List<Deuda> debtsListMonetic = addressesDebts.Return.Deuda;

                view?.GetDebtsSuccess( debtsListMonetic );
                // Sends the zero total and empty list so the activity's stored values are set
                // before any check.
                view?.UpdateTotalDebtToPay(totalAmountToPay, totalDebts);

                view?.HideLoadingDialog();
            }
            else
            {
                view?.GetDebtsError();
                view?.HideLoadingDialog();
            }
        }

        /// <summary>
        /// Adds or subtracts the debt's amount as Int32, then enables the pay button only above
        /// zero. For example, checking 12000 and 3500 gives 15500. Unchecking 12000 leaves 3500,
        /// still enabled, and unchecking 3500 gives 0, which disables it.
        /// </summary>
        public void PrepareTotalAmountForPaymentMethods(Deuda debt, bool isChecked)
        {
            if (isChecked)
            {
                totalDebts.Add(debt);
                totalAmountToPay += Convert.ToInt32(debt.monto_deuda);
            }
            else
            {
                totalDebts.Remove(debt);
                totalAmountToPay -= Convert.ToInt32(debt.monto_deuda);
            }

            view?.UpdateTotalDebtToPay(totalAmountToPay, totalDebts);

            if (totalAmountToPay > 0)
            {
                view?.EnablePayButton();
            }
            else
            {
                view?.DiablePayButton();
            }

        }

        /// <summary>
        /// Removes dots, trims, and appends ", " and the municipality. It lowercases before
        /// title-casing because ToTitleCase leaves all-capital words unchanged. For example, "ROUTE
        /// 1." and "NORTH" give "Route 1, North". The result is empty when the address is null or
        /// empty.
        /// </summary>
        private string SetSupplyAddress(string address, string municipality)
        {
            string supplyAddress = string.Empty;

            if (!string.IsNullOrEmpty(address))
            {
                string addresscombined = address.Replace(".", "").Trim() + ", " + municipality;
                supplyAddress = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(addresscombined.ToLower());
            }


            return supplyAddress;
        }

        /// <summary>
        /// Builds "Nº de cliente " plus the number, "-" and the check digit from AddCheckDigitCol.
        /// The result is empty when the number is null or empty.
        /// </summary>
        private string SetSupplyClientNumber(string supplyNumber)
        {
            string supplyClientNumber = string.Empty;

            if (!string.IsNullOrEmpty( supplyNumber))
            {
                supplyClientNumber = "Nº de cliente " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            }

            return supplyClientNumber;
        }

        /// <summary>
        /// Clearing the view makes every later null-conditional call in GetDebts and the total
        /// updates do nothing.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
