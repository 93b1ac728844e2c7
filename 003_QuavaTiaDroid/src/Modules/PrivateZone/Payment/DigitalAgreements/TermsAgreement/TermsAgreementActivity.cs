using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.TermsAgreement
{
    /// <summary>
    /// Terms and conditions of the payment agreement. Agree ends the screen with Result.Ok and disagree with Result.Canceled; the
    /// request screen ticks or clears its box from that. Portrait only.
    /// </summary>
    [Activity(Label = "TermsAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TermsAgreementActivity : BaseActivity, ITermsAgreementActivityView
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button agreeButton;
        private Button disagreeButton;
        private TextView linkTextView;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_terms_and_conditions;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            agreeButton = FindViewById<Button>(Resource.Id.AgreeButton);
            disagreeButton = FindViewById<Button>(Resource.Id.DisagreeButton);
            linkTextView = FindViewById<TextView>(Resource.Id.agreementTermsClicTextView);
            SetLink();

            SetTitle();
            OnClickAgree();
            OnClickDisagreement();
            OnClickBackLinear();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.agreement_terms_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void OnClickAgree()
        {
            agreeButton.Click += (sender, e) =>
            {
                SetResult(Result.Ok);
                Finish();
            };
        }

        public void OnClickDisagreement()
        {
            disagreeButton.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };
        }

        /// <summary>
        /// Back is the same as disagreeing.
        /// </summary>
        public void OnClickBackLinear()
        {
            backLinearLayout.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };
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
