/*
 * Declares the approved-agreement screen. SetSupply and SetProcessText return TextViews for the
 * two formatting methods, and three GetResource methods return strings for them. Download and pay
 * buttons, a back link and loading complete it.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ApprovedAgreement
{
    public interface IApprovedAgreementActivityView
    {
        void SetTitle();

        void OnDownloadButtonClicked();

        void OnPayButtonClicked();

        void SetAddress(string addressText);

        TextView SetSupply();

        TextView SetProcessText();

        string GetResourceClientNumber();

        string GetResourceTextProcess();

        string GetResourceAgreementNumber();

        void GetValuebutton();

        /// <summary>
        /// Takes a file name, while PresentPdf takes a URL, so the document can be shown either
        /// way.
        /// </summary>
        void PresentAgreementDocument(string filename);

        void OnClickBackLinear();

        void SetFormatTextInView(TextView view, string textResource, string text);

        /// <summary>
        /// Unlike SetFormatTextInView, takes no value string, only the view and a resource text.
        /// </summary>
        void SetFormatSuccessProcess(TextView view, string textResource);

        void ShowLoading();

        void HideLoading();

        void PresentPdf(string url);
    }
}
