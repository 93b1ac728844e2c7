using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Payment_method.Retrieve;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection
{
    /// <summary>
    /// Loads the debts of the principal supply and keeps the selection: the chosen debts and their
    /// summed amount in whole units. View calls go through a null-conditional, so callbacks after
    /// OnDestroy are ignored.
    /// </summary>
    public class PaymentSelectionPresenter : BasePresenter
    {
        private IPaymentSelection view;

        private List<Deuda> totalDebts = new List<Deuda>();

        private int totalAmountToPay = 0;

        public PaymentSelectionPresenter(IPaymentSelection paymentSelectionView)
        {
            this.view = paymentSelectionView;
        }

        /// <summary>
        /// Status code 5 means no debts and 17 or 108 a payment already in progress, as on the
        /// public payment; the list is only built otherwise.
        /// </summary>
        public async void GetDebts()
        {
            view?.ShowLoadingDialog();

            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply == null)
            {
                view?.GetDebtsError();
                view?.HideLoadingDialog();
                return;
            }

            view?.SetSupplyContent(SetSupplyClientNumber(supply.CodigoSuministro), SetSupplyAddress(supply.Direccion, supply.CodigoMunicipio));

            ServiceResponse serviceResponse = await BusinessBase<PaymentMethodBusinessFacade>.Instance.GetDebts(supply.CodigoSuministro, "3", "206");

            if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse))
            {
                view?.HideLoadingDialog();
                return;
            }

            if (serviceResponse.Success)
            {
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

                List<Deuda> debts = ((GetDebtsResponse)serviceResponse.ResponseBody).Return?.Deuda;
                if (debts == null || debts.Count == 0)
                {
                    view?.ShowNoDebts();
                    view?.HideLoadingDialog();
                    return;
                }

                // The selection resets on every load, so debts ticked before a retry do not carry
                // over.
                totalDebts = new List<Deuda>();
                totalAmountToPay = 0;

                view?.ShowDebts(debts);
                view?.UpdateTotalDebtToPay(totalAmountToPay, totalDebts);
                view?.DisableButtonToPay();
            }
            else
            {
                view?.GetDebtsError();
            }
            view?.HideLoadingDialog();
        }

        /// <summary>
        /// Keeps a running sum of the ticked debts. The pay button is enabled only while the total
        /// is greater than 0.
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
                view?.EnableButtonToPay();
            }
            else
            {
                view?.DisableButtonToPay();
            }
        }

        /// <summary>
        /// "AV. SOL 12" with "Centro" becomes "Av Sol 12, Centro"; no address gives an empty text.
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

        private string SetSupplyClientNumber(string supplyNumber)
        {
            string supplyClientNumber = string.Empty;

            if (!string.IsNullOrEmpty(supplyNumber))
            {
                supplyClientNumber = "Nº de cliente " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            }

            return supplyClientNumber;
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
