using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.TermsAgreement
{
    /// <summary>
    /// Terms and conditions of the payment agreement. Agree ends the screen with Result.Ok and disagree with Result.Canceled; the
    /// request screen ticks or clears its box from that. Portrait only.
    /// </summary>
    [Activity(Label = "TermsAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TermsAgreementActivity : AgreementAnswerActivity, ITermsAgreementActivityView
    {
        private TextView linkTextView;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_terms_and_conditions;

        protected override int TitleId => Resource.String.agreement_terms_title;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            linkTextView = FindViewById<TextView>(Resource.Id.agreementTermsClicTextView);
            SetLink();
        }

        /// <summary>
        /// The full conditions are published on the company site; the link opens it.
        /// </summary>
        public void SetLink()
        {
            linkTextView.Click += (sender, e) =>
                StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.agreement_terms_link))));
        }
    }
}
