/*
 * Hosts the add-supply form and implements IAddSupplyView for AddSupplyPresenter, plus the cancel
 * callback of ExistingSupplyDialog. Each field event is forwarded to the presenter. The presenter
 * reads the texts back through GetClientNumber and GetMeasurerNumber, then answers with show and
 * hide calls for the field errors, example texts, button state and dialogs. One GenericDialog
 * serves four error kinds, and each sets its own message before showing. A successful add opens
 * the supply list and finishes this form; back only finishes it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply.ListSupply;
using QuavaTia.Droid.Modules.SupplyHelp;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply
{
    /// <summary>
    /// Form to link another supply to the account: client number and meter number, each with an
    /// example while it has focus and a help screen. Portrait only.
    /// </summary>
    [Activity(Label = "AddSupplyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddSupplyActivity : BaseActivity, IAddSupplyView, ExistingSupplyDialog.IExistingSupplyView
    {
        private AddSupplyPresenter presenter;
        private LoadingDialog loadingDialog;
        /// <summary>
        /// Built with the generic failure text, but each error method sets its own message before
        /// showing, so that first text matters only until the first call.
        /// </summary>
        private GenericDialog genericDialog;
        /// <summary>
        /// Gets this activity as its IExistingSupplyView, which routes its cancel back to
        /// OnCancelClicked.
        /// </summary>
        private ExistingSupplyDialog existingSupplyDialog;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextInputLayout clientNumberTextInputLayout;
        private EditText clientNumberEditText;
        private TextView clientExampleTextView;
        private ImageView clientHelpImageView;
        private TextInputLayout measurerTextInputLayout;
        private EditText measurerEditText;
        private TextView measurerExampleTextView;
        private ImageView measurerHelpImageView;
        private Button addSupplyButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_add_supply;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new AddSupplyPresenter(this);
            loadingDialog = new LoadingDialog(this);
            genericDialog = new GenericDialog(this, GetString(Resource.String.generic_request_fail_dialog_text));
            existingSupplyDialog = new ExistingSupplyDialog(this, this);

            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            clientNumberTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.clientNumberTextInputLayout);
            clientNumberEditText = FindViewById<EditText>(Resource.Id.clientNumberEditText);
            clientExampleTextView = FindViewById<TextView>(Resource.Id.clientExampleTextView);
            clientHelpImageView = FindViewById<ImageView>(Resource.Id.clientHelpImageView);
            measurerTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.measurerTextInputLayout);
            measurerEditText = FindViewById<EditText>(Resource.Id.measurerEditText);
            measurerExampleTextView = FindViewById<TextView>(Resource.Id.measurerExampleTextView);
            measurerHelpImageView = FindViewById<ImageView>(Resource.Id.measurerHelpImageView);
            addSupplyButton = FindViewById<Button>(Resource.Id.addSupplyButton);

            titleTextView.Text = GetString(Resource.String.add_supply_title_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            SetFieldsEvents();
            // The button starts disabled, and only OnFieldsChanged enables it, once both fields
            // pass validation.
            DisableAddButton();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Agregar cuenta");
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            // Both text listeners call the same presenter method, which re-checks both fields on
            // every change.
            clientNumberEditText.TextChanged += (sender, e) => presenter.OnFieldsChanged();
            measurerEditText.TextChanged += (sender, e) => presenter.OnFieldsChanged();
            // Focus changes only toggle the example text under each field.
            clientNumberEditText.FocusChange += (sender, e) => presenter.OnClientFocusChanged(e.HasFocus);
            measurerEditText.FocusChange += (sender, e) => presenter.OnMeasurerFocusChanged(e.HasFocus);
            clientHelpImageView.Click += (sender, e) => presenter.OnClickedHelpClient();
            measurerHelpImageView.Click += (sender, e) => presenter.OnClickedHelpMeasurer();
            addSupplyButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Agregar cuenta", "Tap", "Agregar");
                presenter.OnClickedAddButton();
            };
        }

        /// <summary>
        /// Trimmed here, so the presenter validates and sends the client number without surrounding
        /// spaces; " 1234567-8 " becomes "1234567-8".
        /// </summary>
        public string GetClientNumber() => clientNumberEditText.Text?.Trim();

        /// <summary>
        /// Returned untrimmed. The presenter trims it only when sending, and its check accepts any
        /// non-blank text.
        /// </summary>
        public string GetMeasurerNumber() => measurerEditText.Text;

        public void EnableAddButton()
        {
            addSupplyButton.Enabled = true;
        }

        public void DisableAddButton()
        {
            addSupplyButton.Enabled = false;
        }

        /// <summary>
        /// After adding, the supply list shows with the new supply; this form leaves the stack.
        /// </summary>
        public void NavigateToListSupply()
        {
            var intent = new Intent(this, typeof(AddSupplyListActivity));
            // If an AddSupplyListActivity is already in the task, ClearTop removes the screens
            // above it. Finish ends this form in either case.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void NavigateToHelpClient()
        {
            var intent = new Intent(this, typeof(ClientHelpActivity));
            // The client help screen gets this form's title under EXTRA_TITLE. The meter help
            // below gets no extras.
            intent.PutExtra(ClientHelpActivity.EXTRA_TITLE, GetString(Resource.String.add_supply_title_text));
            StartActivity(intent);
        }

        public void NavigateToHelpMeasurer()
        {
            StartActivity(new Intent(this, typeof(MeasurerHelpActivity)));
        }

        public void ShowExampleClientText()
        {
            clientExampleTextView.Visibility = ViewStates.Visible;
        }

        public void HideExampleClientText()
        {
            clientExampleTextView.Visibility = ViewStates.Gone;
        }

        public void ShowExampleMeasurerText()
        {
            measurerExampleTextView.Visibility = ViewStates.Visible;
        }

        public void HideExampleMeasurerText()
        {
            measurerExampleTextView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Back just finishes the form and returns to whichever screen opened it.
        /// </summary>
        public void NavigateToResume()
        {
            Finish();
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void ShowSystemError()
        {
            // Resets the message even though the dialog was built with this text, because an
            // earlier error may have replaced it.
            genericDialog.SetMessage(GetString(Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            genericDialog.SetMessage(GetString(Resource.String.generic_no_internet_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            genericDialog.SetMessage(GetString(Resource.String.error_invalid_data));
            genericDialog.ShowDialog();
        }

        public void ShowFieldError()
        {
            genericDialog.SetMessage(GetString(Resource.String.add_supply_field_error_text));
            genericDialog.ShowDialog();
        }

        public void ShowNumberClientError()
        {
            // Shows the error inline under the field, both while typing and when the server
            // answers with status 4.
            clientNumberTextInputLayout.Error = GetString(Resource.String.add_supply_invalid_number_client);
            clientNumberTextInputLayout.ErrorEnabled = true;
        }

        public void HideNumberClientError()
        {
            // Clearing the text and turning ErrorEnabled off removes the inline error.
            clientNumberTextInputLayout.Error = string.Empty;
            clientNumberTextInputLayout.ErrorEnabled = false;
        }

        public void ShowMeasurerError()
        {
            measurerTextInputLayout.Error = GetString(Resource.String.add_supply_invalid_number_measurer);
            measurerTextInputLayout.ErrorEnabled = true;
        }

        public void HideMeasurerError()
        {
            measurerTextInputLayout.Error = string.Empty;
            measurerTextInputLayout.ErrorEnabled = false;
        }

        /// <summary>
        /// Shown for server status 31. This activity hides it again only in OnCancelClicked.
        /// </summary>
        public void ShowExistingSupplyError()
        {
            existingSupplyDialog.ShowDialog();
        }

        public void OnCancelClicked()
        {
            existingSupplyDialog.HideDialog();
        }

        protected override void OnDestroy()
        {
            // The presenter is detached first, so an add request that is still running finds no
            // view when it returns.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
