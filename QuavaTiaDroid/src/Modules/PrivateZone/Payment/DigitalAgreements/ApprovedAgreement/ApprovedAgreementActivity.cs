/*
 * Shows an approved payment agreement. OnCreate binds the header and action views, reads the
 * agreement number from the intent, builds an ApprovedAgreementPresenter with it and asks it to
 * load data. It then wires three actions: requesting the agreement document, opening payment
 * selection for the first instalment, and going back. The other public members implement
 * IApprovedAgreementActivityView. Both back paths go through OnBackPressed, which reopens
 * HomeActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ApprovedAgreement
{
    /// <summary>
    /// The payment agreement was approved: its number (agreementNumber extra), a request for the
    /// agreement document and the way to pay the first instalment. Back returns to the summary.
    /// Portrait only.
    /// </summary>
    [Activity(Label = "ApprovedAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ApprovedAgreementActivity : BaseActivity, IApprovedAgreementActivityView
    {
        private ApprovedAgreementPresenter presenter;
        /// <summary>
        /// Created in OnCreate, used by ShowLoading and HideLoading, and released in OnDestroy.
        /// </summary>
        private LoadingDialog loadingDialog;
        /// <summary>
        /// One dialog is reused for every document request; its message is replaced before each
        /// show.
        /// </summary>
        private GenericDialog genericDialog;
        /// <summary>
        /// Null when the intent has no extras or no agreementNumber.
        /// </summary>
        private string agreementNumber;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView addressTextView;
        private TextView supplyTextView;
        private TextView processTextView;
        private TextView successTextView;
        private TextView downloadTextView;
        private Button payButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_approved;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            loadingDialog = new LoadingDialog(this);
            genericDialog = new GenericDialog(this, string.Empty);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            addressTextView = FindViewById<TextView>(Resource.Id.addressAgreementApprovedTextView);
            supplyTextView = FindViewById<TextView>(Resource.Id.numberSupplyAgreementApprovedTextView);
            processTextView = FindViewById<TextView>(Resource.Id.agreementSuccessProcessTextView);
            successTextView = FindViewById<TextView>(Resource.Id.successfulTitle);
            downloadTextView = FindViewById<TextView>(Resource.Id.downloadPaymentAgreementTextView);
            payButton = FindViewById<Button>(Resource.Id.payFeeInSummaryButton);

            // Must run before the presenter is built, because the number is passed to its
            // constructor.
            GetValuebutton();
            presenter = new ApprovedAgreementPresenter(this, agreementNumber);
            presenter.LoadData();
            // The success title gets the resource text as it is, without formatting.
            SetFormatSuccessProcess(successTextView, GetResourceTextProcess());
            OnDownloadButtonClicked();
            OnPayButtonClicked();
            OnClickBackLinear();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on every resume.
            SendAnalyticsScreen(this, "Convenio digital - Aprobado");
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.online_agreement);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void GetValuebutton()
        {
            agreementNumber = Intent.Extras?.GetString("agreementNumber");
        }

        public void OnDownloadButtonClicked()
        {
            // The handler is async, so the dialog appears only after the request completes,
            // showing the sent text or the failure text depending on the returned flag.
            downloadTextView.Click += async (sender, e) =>
            {
                SendAnalyticsEvent("Convenio digital", "Tap", "Descargar convenio");
                bool sent = await presenter.RequestDocument();
                genericDialog.SetMessage(GetString(sent ? Resource.String.agreement_document_sent_text : Resource.String.generic_request_fail_dialog_text));
                genericDialog.ShowDialog();
            };
        }

        public void OnPayButtonClicked()
        {
            payButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Convenio digital", "Tap", "Pagar cuota inicial");
                var intent = new Intent(this, typeof(PaymentSelectionActivity));
                // The value "agreement" under PROCESS_ENGAGEMENT goes to the payment selection
                // screen; this screen stays open beneath it.
                intent.PutExtra("PROCESS_ENGAGEMENT", "agreement");
                StartActivity(intent);
            };
        }

        public void SetAddress(string addressText)
        {
            addressTextView.Text = addressText;
        }

        public TextView SetSupply() => supplyTextView;

        public TextView SetProcessText() => processTextView;

        public string GetResourceClientNumber() => GetString(Resource.String.ats_client_number_text);

        public string GetResourceTextProcess() => GetString(Resource.String.agreement_success_text);

        public string GetResourceAgreementNumber() => GetString(Resource.String.agreement_number_text);

        public void PresentAgreementDocument(string filename)
        {
            // The file name is turned into a file URI before it is opened.
            PresentPdf("file://" + filename);
        }

        public void PresentPdf(string url)
        {
            // Hands the URI to whichever installed app handles viewing it.
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }

        public void OnClickBackLinear()
        {
            // Sends the title-bar back link through the same OnBackPressed as the system back key.
            backLinearLayout.Click += (sender, e) => OnBackPressed();
        }

        /// <summary>
        /// The request screen is already closed, so back leads to the summary.
        /// </summary>
        public override void OnBackPressed()
        {
            // ClearTop brings an existing HomeActivity forward and closes the screens above it.
            var intent = new Intent(this, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void SetFormatTextInView(TextView view, string textResource, string text)
        {
            // A null format falls back to "{0}".
            view.Text = string.Format(textResource ?? "{0}", text);
        }

        public void SetFormatSuccessProcess(TextView view, string textResource)
        {
            view.Text = textResource;
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        protected override void OnDestroy()
        {
            // The presenter and loading dialog are released before the base teardown.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
