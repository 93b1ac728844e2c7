/*
 * Declares the info-agreement screen: title, back, button value and text setup, none taking
 * arguments.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.InfoAgreement
{
    public interface IInfoAgreementActivityView
    {
        void SetTitle();

        void OnClickBackLinear();

        void GetValueButton();

        void SetText();
    }
}
