/*
 * Turns the payment result string into one of two result views and formats the supply data shown
 * above it. ValidateResult shows the loading dialog, fills the supply card and builds the success
 * message through the view. It then switches on the result and logs an analytics event for each
 * known outcome.
 */
using Common.functions;
using QuavaTia.Droid.Modules.Core;
using System.Globalization;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentResponse
{
    public class PaymentResultPresenter : BasePresenter
    {
        IPaymentResult view;
        private const string ERROR_PAY = "ERROR_PAY";
        private const string SUCCESS_PAY = "SUCCESS_PAY";

        public PaymentResultPresenter(IPaymentResult paymentResultView)
        {
            view = paymentResultView;
        }

        /// <summary>
        /// Values other than SUCCESS_PAY and ERROR_PAY, including null, match no case, so neither
        /// result view is shown.
        /// </summary>
        public void ValidateResult(string payResult, string supplyNumber, string supplyAddress, string supplyMunicipality)
        {
            view?.ShowLoadingDialog();

            string supplyNumberText = SetSupplyClientNumber(supplyNumber);
            string supplyAddressText = SetSupplyAddress(supplyAddress, supplyMunicipality);

            view?.SetSupplyContent(supplyNumberText, supplyAddressText);

            // Built before the switch even when the payment failed; it stays null if the view has
            // been cleared.
            var successText = view?.GetSuccessText(supplyNumber);

            switch (payResult)
            {
                case SUCCESS_PAY:
                    App.AdobeAnalytics.AdobeHelper.TrackEvent(false, "payment-ok");
                    view?.ShowSuccessResult(successText);
                    view?.HideLoadingDialog();
                    break;
                case ERROR_PAY:
                    App.AdobeAnalytics.AdobeHelper.TrackEvent(false, "payment-ko");
                    view?.ShowFailResult();
                    view?.HideLoadingDialog();
                    break;

            }
        }

        /// <summary>
        /// Removes periods, appends the municipality after a comma, then lower-cases and
        /// title-cases the result; returns empty for a null or empty address.
        /// </summary>
        private string SetSupplyAddress(string supplyAddress, string supplyMunicipality)
        {
            string supplyFormatedAddress = string.Empty;

            if (!string.IsNullOrEmpty(supplyAddress))
            {
                var address = supplyAddress.Replace(".", "").Trim() + ", " + supplyMunicipality;
                supplyFormatedAddress = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(address.ToLower());
            }

            return supplyFormatedAddress;
        }

        /// <summary>
        /// Returns empty for a null or empty number; otherwise the prefixed number, a hyphen and
        /// the digit from ValidationUtility.AddCheckDigitCol.
        /// </summary>
        private string SetSupplyClientNumber(string supplyNumber)
        {
            string clientNumberFormated = string.Empty;

            if (!string.IsNullOrEmpty(supplyNumber))
            {
                clientNumberFormated = "Nº de cliente " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            }

            return clientNumberFormated;
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
