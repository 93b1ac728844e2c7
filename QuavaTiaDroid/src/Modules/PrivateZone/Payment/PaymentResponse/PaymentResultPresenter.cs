/*
 * Builds the payment result screen for the principal supply. ValidateResult reads the first stored
 * SupplyPrincipal, formats its client number and address for the header, and then shows success or
 * failure from the result string. On success, ClearCachedDebts sets the stored debts of both the
 * principal supply and the matching ListaSuministro entry to null in one Realm write, then sets
 * ReloadViewResumen. The loading dialog is shown first and hidden last on both branches.
 */
using System.Globalization;
using System.Linq;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentResponse
{
    /// <summary>
    /// Shows the outcome the gateway reported, with the principal supply in the header.
    /// </summary>
    public class PaymentResultPresenter : BasePresenter
    {
        private const string ERROR_PAY = "ERROR_PAY";
        /// <summary>
        /// Compared with the result string by exact, case-sensitive equality, so "success_pay" or
        /// null takes the failure branch.
        /// </summary>
        private const string SUCCESS_PAY = "SUCCESS_PAY";

        private IPaymentResult view;

        public PaymentResultPresenter(IPaymentResult paymentResultView)
        {
            view = paymentResultView;
        }

        /// <summary>
        /// Anything other than "SUCCESS_PAY" shows the failure. After a payment the cached debts
        /// of the supply are dropped, so the summary asks for them again.
        /// </summary>
        public void ValidateResult(string payResult)
        {
            view?.ShowLoadingDialog();

            // FirstOrDefault gives null when no principal supply is stored; the null-conditionals
            // pass null on, and both formatters return an empty string for it.
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            string supplyNumber = supply?.CodigoSuministro;
            view?.SetSupplyContent(SetSupplyClientNumber(supplyNumber), SetSupplyAddress(supply?.Direccion, supply?.CodigoMunicipio));

            if (payResult == SUCCESS_PAY)
            {
                ClearCachedDebts(supplyNumber);
                view?.ShowSuccessResult(view?.GetSuccessText(supplyNumber));
            }
            else
            {
                view?.ShowFailResult();
            }
            view?.HideLoadingDialog();
        }

        private static void ClearCachedDebts(string supplyNumber)
        {
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            ListaSuministro listSupply = DataManager.RealmInstance.All<ListaSuministro>().ToList().Find(x => x.CodigoSuministro == supplyNumber);
            // Realm allows changes to managed objects only inside a Write block, and both resets
            // happen in this one transaction.
            DataManager.RealmInstance.Write(() =>
            {
                if (supply != null)
                {
                    supply.debtsResponse = null;
                }
                if (listSupply != null)
                {
                    listSupply.debtsResponse = null;
                }
            });
            // Set only after the write returns, so if the write throws, the flag stays as it was.
            DataManager.ReloadViewResumen = true;
        }

        private string SetSupplyAddress(string supplyAddress, string supplyMunicipality)
        {
            string supplyFormatedAddress = string.Empty;

            if (!string.IsNullOrEmpty(supplyAddress))
            {
                // Every dot is removed, not only those in abbreviations: "CALLE 8 NO. 3" with
                // "NORTE" becomes "calle 8 no 3, norte" and then "Calle 8 No 3, Norte". A null
                // municipality leaves the text ending in ", ".
                var address = supplyAddress.Replace(".", "").Trim() + ", " + supplyMunicipality;
                supplyFormatedAddress = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(address.ToLower());
            }

            return supplyFormatedAddress;
        }

        private string SetSupplyClientNumber(string supplyNumber)
        {
            string clientNumberFormated = string.Empty;

            if (!string.IsNullOrEmpty(supplyNumber))
            {
                // The check digit from AddCheckDigitCol is appended after a hyphen, after the raw
                // supply number.
                clientNumberFormated = "Nº de cliente " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            }

            return clientNumberFormated;
        }

        public override void OnDestroy()
        {
            // With the view gone, every later view?. call does nothing.
            view = null;
        }
    }
}
