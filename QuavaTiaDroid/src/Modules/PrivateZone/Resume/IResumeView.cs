/*
 * Declares the resume screen. It has two loading pairs, ShowLoading/HideLoading and
 * ShowLoadingDialog/HideLoadingDialog, and no-supply, connection, retry and generic errors. The
 * invoice subscription and notification badge each have show/hide calls. The supply code can be
 * written and read back as a string.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public interface IResumeView
    {
        void ShowLoading();

        void HideLoading();

        void ShowLoadingDialog();

        void HideLoadingDialog();

        void ShowNotSupply();

        void ShowNotConnection();

        void ShowRetryError();

        void ShowGenericError();

        void ShowSuscribeInvoice();

        void HideSuscribeInvoice();

        void ShowNotificationBadge();

        void HideNotificationBadge();

        /// <summary>
        /// Takes the invoice location as a string named urlPDF.
        /// </summary>
        void NavigateToShowInvoice(string urlPDF);

        void ShowResumeContent();

        string GetSupplyCode();

        void SetSupplyCode(string supplyCode);

        void ShowResumeContentInitial();
    }
}
