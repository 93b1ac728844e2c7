/*
 * Error screen built on AgreementSupplyActivity, which fills the address and supply views named by
 * the two id overrides. Back only closes this screen, while accept goes home through GoHome.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ErrorAgreement
{
    /// <summary>
    /// The agreement request failed while being processed; accept returns to the summary.
    /// Portrait only.
    /// </summary>
    [Activity(Label = "ErrorAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ErrorAgreementActivity : AgreementSupplyActivity, IErrorAgreementActivityView
    {
        private Button acceptButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_error_process;

        protected override int AddressViewId => Resource.Id.addressAgreementErrorTextView;

        protected override int SupplyViewId => Resource.Id.numberSupplyAgreementErrorTextView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This class never sets the layout, so this lookup and backLinearLayout depend on
            // base.OnCreate running first.
            acceptButton = FindViewById<Button>(Resource.Id.backToResumeBtn);

            OnClickBackLinear();
            OnClickAcceptButton();
        }

        public void OnClickBackLinear()
        {
            backLinearLayout.Click += (sender, e) => Finish();
        }

        public void OnClickAcceptButton()
        {
            acceptButton.Click += (sender, e) => GoHome();
        }
    }
}
