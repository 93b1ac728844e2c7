/*
 * Declares the request-agreement screen, the largest contract here. The supply, address, total
 * debt, quota list and label texts are filled in. Two checkboxes, terms and central risk, each
 * have check, uncheck and tap calls, and the agreement button has its own active and inactive
 * calls. The outcome goes to the alert, error, approved, summary, request or billing alert view.
 * Six info buttons each relate to one figure.
 */
using System.Collections.Generic;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement
{
    public interface IRequestAgreementView
    {
        void SetTitle();

        void ShowLoading();

        void ShowGenericError();

        void HideLoading();

        void SetAddress(string address);

        /// <summary>
        /// Quota choices arrive as strings; ButtonQuotaSelected and OnQuotaSelected later refer to
        /// one of them by int index.
        /// </summary>
        void SetNumberQuotas(List<string> quotas);

        TextView SetSupply();

        void SetTotalDebt(string totalDebt);

        void SetlblTotalDebt(string lblTotalDebt);

        void SetlblInitialFee(string lblTotalFee);

        void SetlblQuotaValue(string lblQuotaValue);

        void SetlblNumberQuotas(string lblNumberQuotas);

        /// <summary>
        /// The only label getter, returning the number-of-quotas label text as a string.
        /// </summary>
        string GetlblNumberQuotas();

        void SetlblInterestAgreement(string lblInterestAgreement);

        /// <summary>
        /// Takes two ints and a size, matching the ints returned by GetResourceTerms,
        /// GetResourceConditions and GetResourceCentralRisk, whereas SetFormatTextInView works with
        /// strings.
        /// </summary>
        void SetFormatTextTerms(TextView view, int firstText, int secondText, int size);

        void SetFormatTextInView(TextView view, string textResource, string text);

        /// <summary>
        /// SetlblTerms and SetlblCentralRisk return TextViews for the two format methods; tapping
        /// them is handled by OnClicklblTerms and OnClicklblCentralRisk.
        /// </summary>
        TextView SetlblTerms();

        TextView SetlblCentralRisk();

        void CheckTerms();

        void UncheckTerms();

        void CheckCentralRisk();

        void UncheckCentralRisk();

        void ButtonQuotaSelected(int index);

        void ButtonAgreementActive();

        void ButtonAgreementInactive();

        void ShowDialog();

        void ShowSupplyData();

        void ShowAgreementAlert();

        void ShowAgreementError();

        /// <summary>
        /// The only outcome view that carries data: the agreement number string.
        /// </summary>
        void ShowAgreementApproved(string agrementNumber);

        void ShowSummaryAgreement();

        void ShowRequestAgreement();

        void ShowBillingAlert();

        void OnQuotaSelected(int index);

        void OnClicklblTerms();

        void OnClicklblCentralRisk();

        void OnClickCheckTerms();

        void OnClickCheckCentralRisk();

        void OnclickAgreementButton();

        void OnClickBackLinear();

        string GetResourceSupplyNumber();

        int GetResourceTerms();

        int GetResourceConditions();

        int GetResourceCentralRisk();

        void OnClickInfoButtonDebt();

        void OnClickInfoButtonTotalCredit();

        void OnClickInfoButtonNumberQuotes();

        void OnClickInfoButtonInitialFee();

        void OnClickInfoButtonQuotaValue();

        void OnClickInfoButtonInterestAgreement();

        void ShowRequestAgreementDisclaimer();
    }
}
