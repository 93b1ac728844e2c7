/*
 * Shows the digital invoice screen for the supply in one of two forms: a sign-up form with the
 * session's e-mail, a terms checkbox and a subscribe button, or an update form with an editable
 * e-mail and an update button. The presenter loads the supply line, chooses the form and enables
 * or disables the buttons through the view methods, while this activity only forwards clicks,
 * checkbox changes and typed text to it. A finished request replaces both forms with a success
 * panel or opens an error dialog. The terms screen is opened for a result, and its answer sets the
 * checkbox, which the presenter then re-checks.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Linq;
using Common.functions;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice.TermsAndConditions;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice
{
    /// <summary>
    /// Digital (e-mail) invoice of the principal supply. Not subscribed yet: the invoice goes to
    /// the account's e-mail once the terms are accepted. Subscribed: the e-mail can be changed.
    /// PROCESS_ENGAGEMENT tells where the user came from. Portrait only.
    /// </summary>
    [Activity(Label = "VirtualInvoiceSuscribeActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VirtualInvoiceSuscribeActivity : BaseActivity, IVirtualInvoiceSuscribeView
    {
        /// <summary>
        /// Matched in OnActivityResult, so only the terms screen's answer can change the checkbox.
        /// </summary>
        private const int REQUEST_TERMS = 1;
        private const string EXTRA_FROM = "FROM";
        /// <summary>
        /// Boolean extra in the terms screen's result; a missing extra counts as false.
        /// </summary>
        private const string EXTRA_AGREE = "AGREE";

        private VirtualInvoiceSuscribePresenter presenter;
        private LoadingDialog loadingDialog;
        private GenericDialog genericDialog;
        private string processEngagement;
        /// <summary>
        /// Set to false by the sign-up form and to true by the update form. It picks the analytics
        /// event and the success text, and it is passed along when the terms link is tapped.
        /// </summary>
        private bool isUpdate;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private LinearLayout affiliateLinearLayout;
        private TextView affiliateEmailTextView;
        private CheckBox termsCheckBox;
        private TextView termsLinkTextView;
        private Button affiliateButton;
        private LinearLayout updateLinearLayout;
        private EditText emailEditText;
        private Button updateButton;
        private LinearLayout successLinearLayout;
        private TextView successTextView;
        private Button backToResumeButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_virtual_invoice_suscribe;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new VirtualInvoiceSuscribePresenter(this);
            loadingDialog = new LoadingDialog(this);
            genericDialog = new GenericDialog(this, GetString(Resource.String.generic_request_fail_dialog_text));
            // Null when the extra is absent; the step-one analytics calls then receive null.
            processEngagement = Intent.Extras?.GetString("PROCESS_ENGAGEMENT");
            FindViews();
            SetEvents();

            titleTextView.Text = GetString(Resource.String.my_evvanix_suscribe_invoice);
            backLinearLayout.Visibility = ViewStates.Visible;

            // The supply line is requested first, so the header can be filled whichever form ends
            // up visible.
            presenter.LoadDataForGeneralInfoSupply();
            // Without a subscription record for the supply, the sign-up form shows.
            ShowComponentsWhenIsAffiliate();
            // Runs after the sign-up form is set, so a call from here to
            // ShowComponentsWhenIsUpdate overrides isUpdate and the visibility set just above.
            presenter.ShowElementsLayout();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Factura digital");
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            affiliateLinearLayout = FindViewById<LinearLayout>(Resource.Id.affiliateLinearLayout);
            affiliateEmailTextView = FindViewById<TextView>(Resource.Id.affiliateEmailTextView);
            termsCheckBox = FindViewById<CheckBox>(Resource.Id.termsCheckBox);
            termsLinkTextView = FindViewById<TextView>(Resource.Id.termsLinkTextView);
            affiliateButton = FindViewById<Button>(Resource.Id.affiliateButton);
            updateLinearLayout = FindViewById<LinearLayout>(Resource.Id.updateLinearLayout);
            emailEditText = FindViewById<EditText>(Resource.Id.emailEditText);
            updateButton = FindViewById<Button>(Resource.Id.updateButton);
            successLinearLayout = FindViewById<LinearLayout>(Resource.Id.successLinearLayout);
            successTextView = FindViewById<TextView>(Resource.Id.successTextView);
            backToResumeButton = FindViewById<Button>(Resource.Id.backToResumeBtn);
        }

        private void SetEvents()
        {
            backLinearLayout.Click += (sender, e) => Finish();
            // Sends the shown e-mail, or an empty string when it is null, with the checked state;
            // the presenter answers with ShowEnableButtonToAffiliate or
            // ShowDisabledButtonToAffiliate.
            termsCheckBox.CheckedChange += (sender, e) => presenter.SetAllComponentOk(affiliateEmailTextView.Text ?? string.Empty, termsCheckBox.Checked);
            termsLinkTextView.Click += (sender, e) => presenter.PrepareClickedTermsAndConditions(isUpdate);
            affiliateButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Factura digital", "Tap", "Suscribir");
                presenter.ClickBtnSaveSuscribe();
            };
            // Every keystroke sends the untrimmed text; only the update click trims it.
            emailEditText.TextChanged += (sender, e) => presenter.TextChangeEmailText(emailEditText.Text ?? string.Empty);
            updateButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Factura digital", "Tap", "Actualizar correo");
                presenter.ClickBtnUpdateSuscribe(emailEditText.Text.Trim());
            };
            backToResumeButton.Click += (sender, e) => NavigateToResume();
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// The summary hides its sign-up banner once the supply is subscribed.
        /// </summary>
        public void GetInvoiceSuscribeSuccess(bool response, int statusCode)
        {
            DataManager.ReloadViewResumen = true;
            if (isUpdate)
            {
                // The update event also receives this activity's Intent; the activation event does
                // not. Both get the status code as text and an empty error field.
                AdobeHelper.TrackEbillingUpdateStepOK_KO(true, "app:co:mi evvanix:ebilling update:stepOK", Intent, statusCode.ToString(), string.Empty);
            }
            else
            {
                AdobeHelper.TrackEbillingActivationStepOK_KO(true, "app:co:mi evvanix:ebilling activation:stepOK", statusCode.ToString(), string.Empty);
            }
            // Hiding both forms leaves the success panel as the only content, and its button leads
            // back to the summary.
            affiliateLinearLayout.Visibility = ViewStates.Gone;
            updateLinearLayout.Visibility = ViewStates.Gone;
            successTextView.Text = GetString(isUpdate ? Resource.String.virtual_invoice_update_success_text : Resource.String.virtual_invoice_suscribe_success_text);
            successLinearLayout.Visibility = ViewStates.Visible;
        }

        public void GetInvoiceSuscribeError(bool response, int statusCode)
        {
            // -1 selects the no-connection text and any other code the generic failure. The single
            // dialog is reused, with its message replaced each time.
            genericDialog.SetMessage(GetString(statusCode == -1 ? Resource.String.generic_no_internet_dialog_text : Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }

        public void SetInvoiceSuscribeText(string textInvoice)
        {
            affiliateEmailTextView.Text = textInvoice;
            // Both fields get the same e-mail, so it is there whichever form is showing.
            emailEditText.Text = textInvoice;
        }

        public void ShowComponentsWhenIsAffiliate()
        {
            isUpdate = false;
            // Read from the first stored session. With no session or no userData the text becomes
            // null, and the checkbox handler then sends an empty string.
            affiliateEmailTextView.Text = DataManager.RealmInstance.All<Data.models.Session.UserSession>().FirstOrDefault()?.userData?.Email;
            affiliateLinearLayout.Visibility = ViewStates.Visible;
            updateLinearLayout.Visibility = ViewStates.Gone;
            // The subscribe button stays disabled until the presenter enables it after a checkbox
            // change.
            ShowDisabledButtonToAffiliate();
            AdobeHelper.TrackEbillingActivationStep1(true, "app:co:mi evvanix:ebilling activation:step1", processEngagement);
        }

        public void ShowComponentsWhenIsUpdate()
        {
            // Set before the visibility changes, so later success text and analytics follow the
            // update path.
            isUpdate = true;
            affiliateLinearLayout.Visibility = ViewStates.Gone;
            updateLinearLayout.Visibility = ViewStates.Visible;
            ShowDisabledButtonToUpdate();
            AdobeHelper.TrackEbillingUpdateStep1(true, "app:co:mi evvanix:ebilling update:step1", processEngagement);
        }

        public void SetInfoToGeneralInfoSupply(string address, string supply)
        {
            supplyUserAddressTextView.Text = address;
            supplyClientNumberTextView.Text = supply;
        }

        public void ShowEnableButtonToAffiliate()
        {
            affiliateButton.Enabled = true;
        }

        public void ShowDisabledButtonToAffiliate()
        {
            affiliateButton.Enabled = false;
        }

        public void ShowEnableButtonToUpdate()
        {
            updateButton.Enabled = true;
        }

        public void ShowDisabledButtonToUpdate()
        {
            updateButton.Enabled = false;
        }

        public void GoToTermsAndConditionsActivity(string dataEXTRA)
        {
            var intent = new Intent(this, typeof(TermsAndConditionActivity));
            intent.PutExtra(EXTRA_FROM, dataEXTRA);
            // The terms screen's answer comes back through OnActivityResult under REQUEST_TERMS.
            StartActivityForResult(intent, REQUEST_TERMS);
        }

        /// <summary>
        /// Accepting the terms ticks the box; declining clears it.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled result or a null Intent, for example after pressing back, leaves the
            // checkbox as it was.
            if (requestCode == REQUEST_TERMS && resultCode == Result.Ok && data != null)
            {
                // Setting Checked raises CheckedChange, so the presenter re-evaluates the
                // subscribe button here too.
                termsCheckBox.Checked = data.GetBooleanExtra(EXTRA_AGREE, false);
            }
        }

        private void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop brings an existing HomeActivity in the task forward and removes the
            // activities above it, and Finish then closes this screen.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        protected override void OnDestroy()
        {
            // The presenter lets go of this view first, so a request that ends later does not
            // update a destroyed screen.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
