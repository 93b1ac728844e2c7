/*
 * Declares the error-agreement screen: title, back and accept actions, and address text. It also
 * exposes the SetSupply TextView and the GetResourceSupplyNumber string, which fit
 * SetFormatTextInView.
 */
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ErrorAgreement
{
    public interface IErrorAgreementActivityView
    {
        void SetTitle();

        void OnClickBackLinear();

        void OnClickAcceptButton();

        void SetAddress(string addressText);

        TextView SetSupply();

        string GetResourceSupplyNumber();

        void SetFormatTextInView(TextView view, string textResource, string text);
    }
}
