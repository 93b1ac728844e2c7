/*
 * Declares the alert-agreement fragment: title, address and body text, and back, resume and home
 * actions. It also exposes the SetSupply TextView and the GetResourceSupplyNumber string, which
 * fit SetFormatTextInView's parameters.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.AlertAgreement
{
    public interface IAlertAgreementFragmentView
    {
        void SetTitle();

        void OnClickBackLinear();

        void OnClickButtonResume();

        void GoHome();

        void SetAddress(string addressText);

        void SetBody(string bodyText);

        TextView SetSupply();

        string GetResourceSupplyNumber();

        void SetFormatTextInView(TextView view, string textResource, string text);
    }
}
