/*
 * Declares the terms agreement screen: title, agree, disagree, back and link setup.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.TermsAgreement
{
    public interface ITermsAgreementActivityView
    {
        void SetTitle();

        void OnClickAgree();

        void OnClickDisagreement();

        void OnClickBackLinear();

        void SetLink();
    }
}
