/*
 * Collects the new username and the code sent to the account's other contact, then hands both to
 * the recovery navigation. Each edit of either field reruns ValidateFields, which sets or clears
 * the error under each field and enables Finish only when the username fits the kind read from
 * DataManager.resetUsername and the code has CODE_LENGTH characters. Finish writes the username to
 * DataManager.NewUsername before calling the navigation, which receives only the code.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.UsernameRecovery
{
    /// <summary>
    /// Third step of the username recovery: the code sent to the other contact of the account and
    /// the new username of the kind chosen before (DataManager.resetUsername). Next checks that the
    /// new username is free and the code right, and sends a second code to the new username.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class UsernameRecoveryNewUsernameActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// ValidateFields compares the trimmed code's length with this, so "12345" shows the code
        /// error and keeps Finish disabled while "123456" passes.
        /// </summary>
        private const int CODE_LENGTH = 6;

        private LinearLayout llBtnBack;
        private TextView lblNameActivity;
        private TextView lblRecoverUsernameNewUsernameHeader;
        private TextView lblRecoverUsernameNewUsernameBody;
        private TextInputLayout tilRecoverUsernameNewUsername;
        private EditText txtRecoverUsernameNewUsername;
        private TextInputLayout tilRecoverUsernameNewUsernameCode;
        private EditText txtRecoverUsernameNewUsernameCode;
        private Button btnRecoverUsernameResend;
        private Button btnRecoverUsernameNewUsernameFinish;
        /// <summary>
        /// Set once in OnCreate and read on every validation and on Finish, where it also decides
        /// whether the phone prefix is added.
        /// </summary>
        private bool isEmail;

        public override int ProvideLayoutId() => Resource.Layout.activity_recover_username_new_username;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            lblRecoverUsernameNewUsernameHeader = FindViewById<TextView>(Resource.Id.lblRecoverUsernameNewUsernameHeader);
            lblRecoverUsernameNewUsernameBody = FindViewById<TextView>(Resource.Id.lblRecoverUsernameNewUsernameBody);
            tilRecoverUsernameNewUsername = FindViewById<TextInputLayout>(Resource.Id.tilRecoverUsernameNewUsername);
            txtRecoverUsernameNewUsername = FindViewById<EditText>(Resource.Id.txtRecoverUsernameNewUsername);
            tilRecoverUsernameNewUsernameCode = FindViewById<TextInputLayout>(Resource.Id.tilRecoverUsernameNewUsernameCode);
            txtRecoverUsernameNewUsernameCode = FindViewById<EditText>(Resource.Id.txtRecoverUsernameNewUsernameCode);
            btnRecoverUsernameResend = FindViewById<Button>(Resource.Id.btnRecoverUsernameResend);
            btnRecoverUsernameNewUsernameFinish = FindViewById<Button>(Resource.Id.btnRecoverUsernameNewUsernameFinish);

            // The kind chosen on the previous screen decides the texts and the validation.
            isEmail = DataManager.resetUsername.Key == "EMAIL";
            lblNameActivity.Text = Resources.GetString(Resource.String.recover_username_modify_username);
            lblRecoverUsernameNewUsernameHeader.Text = Resources.GetString(isEmail ? Resource.String.recover_username_new_username_header_email : Resource.String.recover_username_new_username_header_phone);
            lblRecoverUsernameNewUsernameBody.Text = Resources.GetString(isEmail ? Resource.String.recover_username_new_username_body_email : Resource.String.recover_username_new_username_body_phone);
            tilRecoverUsernameNewUsername.Hint = Resources.GetString(isEmail ? Resource.String.recover_username_new_username_hint_email : Resource.String.recover_username_new_username_hint_phone);

            llBtnBack.Visibility = ViewStates.Visible;
            // Back only closes this screen, returning to the previous step of the recovery.
            llBtnBack.Click += (sender, e) => Finish();

            txtRecoverUsernameNewUsername.TextChanged += (sender, e) =>
            {
                // ValidateFields runs after FilterWhiteSpace, so it checks the text as that call
                // left it.
                ValidationAndroid.FilterWhiteSpace(txtRecoverUsernameNewUsername);
                ValidateFields();
            };
            txtRecoverUsernameNewUsernameCode.TextChanged += (sender, e) => ValidateFields();
            txtRecoverUsernameNewUsernameCode.SetOnEditorActionListener(this);

            // The code is sent again to the same contact as the first time.
            btnRecoverUsernameResend.Click += async (sender, e) =>
            {
                await ValidationAndroid.sendMobileOTPKeyId(this, "RESET_USERNAME_1", true);
            };

            btnRecoverUsernameNewUsernameFinish.Click += (sender, e) =>
            {
                // Disabled around the navigation call so a second tap cannot start it again
                // meanwhile; it is re-enabled afterwards whatever the outcome, without rerunning
                // ValidateFields.
                btnRecoverUsernameNewUsernameFinish.Enabled = false;
                string username = txtRecoverUsernameNewUsername.Text.Trim();
                // Must be stored before the navigation call, since that call gets only the code; a
                // phone gets the Colombian prefix through AddPrefixToPhoneCO, an email is kept as
                // trimmed.
                DataManager.NewUsername = isEmail ? username : TransverseUtilitiesAndroid.AddPrefixToPhoneCO(username);
                ValidationAndroid.NavegationRecoverUsernameNewUsername(this, txtRecoverUsernameNewUsernameCode.Text.Trim());
                btnRecoverUsernameNewUsernameFinish.Enabled = true;
            };

            // Both fields start empty and TextChanged fires only on edits, so the disabled look
            // has to be applied here once.
            SetFinishButtonEnabled(false);
        }

        /// <summary>
        /// Finish is enabled with a well-formed username and a six-character code. Empty fields
        /// show no error.
        /// </summary>
        private void ValidateFields()
        {
            string username = txtRecoverUsernameNewUsername.Text.Trim();
            string code = txtRecoverUsernameNewUsernameCode.Text.Trim();
            bool validUsername = isEmail ? TransverseUtilitiesAndroid.ValidateEmail(username) : TransverseUtilitiesAndroid.ValidatePhonesCO(username);

            // For an email screen, "ana@" fails ValidateEmail and is non-empty, so the message is
            // shown; an empty field shows nothing, yet validUsername is false and Finish stays
            // disabled.
            SetError(tilRecoverUsernameNewUsername, validUsername || username.Length == 0 ? null
                : isEmail ? "Revisa tu correo, parece que no está correcto." : "Revisa el formato del número Ej: +573001234567");
            SetError(tilRecoverUsernameNewUsernameCode, code.Length == CODE_LENGTH || code.Length == 0 ? null
                : "Revisa el código, debe tener 6 caracteres.");

            SetFinishButtonEnabled(validUsername && code.Length == CODE_LENGTH);
        }

        /// <summary>
        /// A null message clears the text and turns the error slot off; any other message is shown
        /// and colored with errorColor.
        /// </summary>
        private void SetError(TextInputLayout textInputLayout, string message)
        {
            textInputLayout.Error = message ?? "";
            textInputLayout.ErrorEnabled = message != null;
            if (message != null)
            {
                textInputLayout.SetErrorTextColor(ContextCompat.GetColorStateList(ApplicationContext, Resource.Color.errorColor));
            }
        }

        private void SetFinishButtonEnabled(bool enabled)
        {
            // Enabled uses bg_enabled with the hover text color, disabled uses spinner_bg_blue
            // with the nohover color; the Enabled flag is set alongside so the look and the state
            // always match.
            btnRecoverUsernameNewUsernameFinish.Background = Resources.GetDrawable(enabled ? Resource.Drawable.bg_enabled : Resource.Drawable.spinner_bg_blue);
            btnRecoverUsernameNewUsernameFinish.SetTextColor(Resources.GetColor(enabled ? Resource.Color.btn_next_text_hover : Resource.Color.btn_next_text_nohover));
            btnRecoverUsernameNewUsernameFinish.Enabled = enabled;
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // Only the Done action is consumed, hiding the keyboard and dropping focus from the
            // code field; any other action returns false so the system handles it as usual.
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtRecoverUsernameNewUsernameCode);
                txtRecoverUsernameNewUsernameCode.ClearFocus();
                handled = true;
            }
            return handled;
        }
    }
}
