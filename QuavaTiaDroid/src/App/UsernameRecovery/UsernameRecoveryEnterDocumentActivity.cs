using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.UsernameRecovery
{
    /// <summary>
    /// First step of the username recovery: the user gives the identity document of the account.
    /// Next looks the accounts of that document up and, when one is found, opens the screen where
    /// the username to recover is chosen.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class UsernameRecoveryEnterDocumentActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private MaterialSpinner documentTypeSpinner;
        private TextInputLayout tilRecoverUsernameDni;
        private EditText txtRecoverUsernameDni;
        private Button btnEnterDocumentNext;

        public override int ProvideLayoutId() => Resource.Layout.activity_recover_username_enter_document;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            documentTypeSpinner = FindViewById<MaterialSpinner>(Resource.Id.RecoverUsernameSpinner);
            tilRecoverUsernameDni = FindViewById<TextInputLayout>(Resource.Id.tilRecoverUsernameDni);
            txtRecoverUsernameDni = FindViewById<EditText>(Resource.Id.txtRecoverUsernameDni);
            btnEnterDocumentNext = FindViewById<Button>(Resource.Id.btnEnterDocumentNext);

            // The adapter is set before the ItemSelected handler is attached.
            LoadDocumentTypeSpinner();

            lblNameActivity.Text = Resources.GetString(Resource.String.username_recovery_enter_document_header);
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            // The number rules depend on the type, so changing the type checks the number again.
            documentTypeSpinner.ItemSelected += (sender, e) => ValidateDocument();
            txtRecoverUsernameDni.TextChanged += (sender, e) =>
            {
                // Spaces are filtered out before each check, so a pasted "123 456" is checked
                // without them.
                ValidationAndroid.FilterWhiteSpace(txtRecoverUsernameDni);
                ValidateDocument();
            };
            txtRecoverUsernameDni.SetOnEditorActionListener(this);

            btnEnterDocumentNext.Click += (sender, e) =>
            {
                // Next stays disabled while NavigationRecoverUsername is called and is enabled
                // again when the call returns.
                btnEnterDocumentNext.Enabled = false;
                ValidationAndroid.NavigationRecoverUsername(this, GetDocumentType(), txtRecoverUsernameDni.Text.Trim());
                btnEnterDocumentNext.Enabled = true;
            };

            // Nothing is entered yet, so Next starts disabled.
            SetNextButtonEnabled(false);
        }

        private void LoadDocumentTypeSpinner()
        {
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.user_identification_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            documentTypeSpinner.Adapter = adapter;
            documentTypeSpinner.SetPaddingSafe(0, 0, 0, 0);
        }

        /// <summary>
        /// The selected document type; null while the spinner shows its hint.
        /// </summary>
        private string GetDocumentType()
        {
            return documentTypeSpinner.SelectedItem?.ToString();
        }

        /// <summary>
        /// Next is enabled when a type is chosen and the number fits it. An empty number shows no
        /// error; a wrong one shows the message of its type.
        /// </summary>
        private void ValidateDocument()
        {
            string documentType = GetDocumentType();
            string document = txtRecoverUsernameDni.Text.Trim();
            // Without a type the number is not checked and Next stays disabled.
            bool valid = !string.IsNullOrEmpty(documentType) && TransverseUtilitiesAndroid.DocumentNumberIsValidCO(documentType, document);

            // An error shows only when a type is chosen, the number is not empty and it does not
            // fit the type; any other case clears the error.
            if (valid || document.Length == 0 || string.IsNullOrEmpty(documentType))
            {
                tilRecoverUsernameDni.Error = "";
                tilRecoverUsernameDni.ErrorEnabled = false;
            }
            else
            {
                tilRecoverUsernameDni.Error = GetDocumentError(documentType);
                tilRecoverUsernameDni.ErrorEnabled = true;
                tilRecoverUsernameDni.SetErrorTextColor(ContextCompat.GetColorStateList(ApplicationContext, Resource.Color.errorColor));
            }

            SetNextButtonEnabled(valid);
        }

        private string GetDocumentError(string documentType)
        {
            // Each known type has its own message; any other entry of user_identification_array
            // gets the generic document message.
            switch (documentType)
            {
                case "CC":
                    return Resources.GetString(Resource.String.recover_username_cc_error_input);
                case "CE":
                    return Resources.GetString(Resource.String.recover_username_ce_error_input);
                case "NIT":
                    return Resources.GetString(Resource.String.recover_username_nit_error_input);
                case "NUIP":
                    return Resources.GetString(Resource.String.recover_username_nuip_error_input);
                default:
                    return Resources.GetString(Resource.String.recover_username_dni_error_input);
            }
        }

        private void SetNextButtonEnabled(bool enabled)
        {
            // The background and text colour follow the enabled state, so a disabled Next also
            // looks disabled.
            btnEnterDocumentNext.Background = Resources.GetDrawable(enabled ? Resource.Drawable.bg_enabled : Resource.Drawable.spinner_bg_blue);
            btnEnterDocumentNext.SetTextColor(Resources.GetColor(enabled ? Resource.Color.btn_next_text_hover : Resource.Color.btn_next_text_nohover));
            btnEnterDocumentNext.Enabled = enabled;
        }

        /// <summary>
        /// Done hides the keyboard and drops the focus; the user still presses Next.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtRecoverUsernameDni);
                txtRecoverUsernameDni.ClearFocus();
                handled = true;
            }
            return handled;
        }
    }
}
