/*
 * Outcome screen for an agreement that could not be generated. The base class sets the layout,
 * title and supply header. This class then binds the body and summary button, picks the body text,
 * and sends both the back link and the button to the home screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.AlertAgreement
{
    /// <summary>
    /// The agreement could not be generated for the principal supply. The text comes in
    /// BODYAGREEMENTTEXT when the request screen has a specific reason; otherwise the general
    /// message shows. Portrait only.
    /// </summary>
    [Activity(Label = "AlertAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AlertAgreementActivity : AgreementSupplyActivity, IAlertAgreementFragmentView
    {
        private TextView bodyTextView;
        private Button resumeButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_not_allowed;

        protected override int AddressViewId => Resource.Id.addressAgreementNotAllowedTextView;

        protected override int SupplyViewId => Resource.Id.numberSupplyAgreementNotAllowedTextView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Must run first, because the base sets the content view that the lookups below depend
            // on.
            base.OnCreate(savedInstanceState);
            bodyTextView = FindViewById<TextView>(Resource.Id.bodyAgreementNotAllowedTextView);
            resumeButton = FindViewById<Button>(Resource.Id.backToResumeBtn);

            // Null extras and a missing key both give the general refusal message.
            SetBody(Intent.Extras?.GetString("BODYAGREEMENTTEXT") ?? GetString(Resource.String.agreement_denegate_body));
            OnClickBackLinear();
            OnClickButtonResume();
        }

        public void OnClickBackLinear()
        {
            // Back leads home, like the button, not to the screen that opened this one.
            backLinearLayout.Click += (sender, e) => GoHome();
        }

        public void OnClickButtonResume()
        {
            resumeButton.Click += (sender, e) => GoHome();
        }

        public void SetBody(string bodyText)
        {
            bodyTextView.Text = bodyText;
        }
    }
}
