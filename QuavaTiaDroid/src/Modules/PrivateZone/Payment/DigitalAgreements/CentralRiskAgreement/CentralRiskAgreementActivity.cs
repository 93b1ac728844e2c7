using Android.App;
using Android.Content.PM;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.CentralRiskAgreement
{
    /// <summary>
    /// Authorisation to check and report the user to the credit bureaus. Agree ends the screen with Result.Ok and disagree with Result.Canceled; the
    /// request screen ticks or clears its box from that. Portrait only.
    /// </summary>
    [Activity(Label = "CentralRiskAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CentralRiskAgreementActivity : AgreementAnswerActivity, ICentralRiskAgreementActivityView
    {
        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_central_risk;

        protected override int TitleId => Resource.String.agreement_central_risk_title;
    }
}
