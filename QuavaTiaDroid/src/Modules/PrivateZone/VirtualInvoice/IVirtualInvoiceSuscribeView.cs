/*
 * Declares the virtual invoice subscription screen. Success and error both report a bool response
 * and an int status code. The screen switches between affiliate and update layouts, each with its
 * own enabled/disabled button pair. It shows supply address and number, and passes a dataEXTRA
 * string to terms and conditions.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice
{
    public interface IVirtualInvoiceSuscribeView
    {
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void GetInvoiceSuscribeSuccess(bool response, int statusCode);
        void GetInvoiceSuscribeError(bool response, int statusCode);
        void SetInvoiceSuscribeText(string textInvoice);
        void ShowComponentsWhenIsAffiliate();
        void ShowComponentsWhenIsUpdate();
        void SetInfoToGeneralInfoSupply(string address, string supply);
        void ShowEnableButtonToAffiliate();
        void ShowDisabledButtonToAffiliate();
        void ShowEnableButtonToUpdate();
        void ShowDisabledButtonToUpdate();
        void GoToTermsAndConditionsActivity(string dataEXTRA);
    }
}
