using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.CentralRiskAgreement
{
    /// <summary>
    /// Authorisation to check and report the user to the credit bureaus. Agree ends the screen with Result.Ok and disagree with Result.Canceled; the
    /// request screen ticks or clears its box from that. Portrait only.
    /// </summary>
    [Activity(Label = "CentralRiskAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CentralRiskAgreementActivity : BaseActivity, ICentralRiskAgreementActivityView
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button agreeButton;
        private Button disagreeButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_central_risk;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            agreeButton = FindViewById<Button>(Resource.Id.AgreeButton);
            disagreeButton = FindViewById<Button>(Resource.Id.DisagreeButton);

            SetTitle();
            OnClickAgree();
            OnClickDisagreement();
            OnClickBackLinear();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.agreement_central_risk_title);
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
    }
}
