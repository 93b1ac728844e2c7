/*
 * Declares the central risk agreement screen: title, agree, disagree and back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.CentralRiskAgreement
{
    public interface ICentralRiskAgreementActivityView
    {
        void SetTitle();

        void OnClickAgree();

        void OnClickDisagreement();

        void OnClickBackLinear();
    }
}
