/*
 * Drives the recovery screen where the user types a received code and a new password twice.
 * OnCreate reads the IS_EMAIL extra to pick the header, finds every view and hooks each event to
 * the PasswordRecoveryPresenter singleton, so no validation or submission logic lives here. The
 * activity passes its view references on every presenter call, which means they must all be
 * assigned in OnCreate before any event can fire. Text changes in any of the three fields run one
 * shared check, focus changes run the fuller message validation with the five requirement rows,
 * and the Done key on the confirm field closes the keyboard.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App.PasswordRecovery
{
    /// <summary>
    /// Portrait is locked, and because Orientation and ScreenSize are declared as handled changes,
    /// Android does not recreate the activity for them, so the view fields assigned in OnCreate
    /// stay valid.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbarRecoverPassword", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PasswordRecoveryActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        private Button btnRecoverPasswordResend;
        private Button btnRecoverPasswordFinish;
        private EditText txtRecoverPasswordCode;
        private EditText txtRecoverPasswordNewPassword;
        private EditText txtRecoverPasswordConfirmNewPassword;
        private LinearLayout llBtnBack;
        /// <summary>
        /// Each layout goes only to the presenter calls that need it: tilRecoverCode to submission
        /// and focus validation, tilRecoverConfirmNewPassword to text-change and focus validation,
        /// and tilRecoverNewPassword only to focus validation.
        /// </summary>
        private Google.Android.Material.TextField.TextInputLayout tilRecoverCode;
        private Google.Android.Material.TextField.TextInputLayout tilRecoverNewPassword;
        private Google.Android.Material.TextField.TextInputLayout tilRecoverConfirmNewPassword;
        private TextView lblNameActivity;
        private TextView lblRecoverPasswordEmail;
        /// <summary>
        /// These five labels and the five images below are not touched here; they are handed in
        /// pairs to the presenter from FocusChanged alone.
        /// </summary>
        private TextView txtRecoverPasswordCharacters;
        private TextView txtRecoverPasswordCharacters2;
        private TextView txtRecoverPasswordCharacters3;
        private TextView txtRecoverPasswordCharacters4;
        private TextView txtRecoverPasswordCharacters5;
        private ImageView imgRecoverPasswordCharacters;
        private ImageView imgRecoverPasswordCharacters2;
        private ImageView imgRecoverPasswordCharacters3;
        private ImageView imgRecoverPasswordCharacters4;
        private ImageView imgRecoverPasswordCharacters5;
        /// <summary>
        /// Set from the IS_EMAIL extra; it only chooses which header string goes into header.
        /// </summary>
        bool isEmail;
        string header;
        
        /// <summary>
        /// OnCreate passes this to SetContentView, so the layout must contain every id looked up
        /// below or FindViewById returns null and the later wiring fails.
        /// </summary>
        public override int ProvideLayoutId() => Resource.Layout.activity_password_recovery;

        protected override void OnCreate(Bundle savedInstanceState)
        {
    		base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // A missing extra reads as false, so the screen falls back to the SMS header.
            isEmail = Intent.GetBooleanExtra("IS_EMAIL", false);
            header = isEmail ? this.Resources.GetString(Resource.String.password_recovery_email_header) : this.Resources.GetString(Resource.String.password_recovery_sms_header);
            btnRecoverPasswordResend = FindViewById<Button>(Resource.Id.btnRecoverPasswordResend);
            btnRecoverPasswordFinish = FindViewById<Button>(Resource.Id.btnRecoverPasswordFinish);
            txtRecoverPasswordCode = FindViewById<EditText>(Resource.Id.txtRecoverPasswordCode);
            txtRecoverPasswordNewPassword = FindViewById<EditText>(Resource.Id.txtRecoverPasswordNewPassword);
            txtRecoverPasswordConfirmNewPassword = FindViewById<EditText>(Resource.Id.txtRecoverPasswordConfirmNewPassword);
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            tilRecoverCode = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.tilRecoverCode);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            lblRecoverPasswordEmail = FindViewById<TextView>(Resource.Id.lblRecoverPasswordEmail);
            // The same label is passed to the presenter's SetTextActivity at the end of OnCreate,
            // after this assignment.
            lblRecoverPasswordEmail.Text = header;
            tilRecoverNewPassword = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.tilRecoverNewPassword);
            tilRecoverConfirmNewPassword = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.tilRecoverConfirmNewPassword);
            txtRecoverPasswordCharacters = FindViewById<TextView>(Resource.Id.txtRecoverPasswordCharacters);
            txtRecoverPasswordCharacters2 = FindViewById<TextView>(Resource.Id.txtRecoverPasswordCharacters2);
            txtRecoverPasswordCharacters3 = FindViewById<TextView>(Resource.Id.txtRecoverPasswordCharacters3);
            txtRecoverPasswordCharacters4 = FindViewById<TextView>(Resource.Id.txtRecoverPasswordCharacters4);
            txtRecoverPasswordCharacters5 = FindViewById<TextView>(Resource.Id.txtRecoverPasswordCharacters5);
            imgRecoverPasswordCharacters = FindViewById<ImageView>(Resource.Id.imgRecoverPasswordCharacters);
            imgRecoverPasswordCharacters2 = FindViewById<ImageView>(Resource.Id.imgRecoverPasswordCharacters2);
            imgRecoverPasswordCharacters3 = FindViewById<ImageView>(Resource.Id.imgRecoverPasswordCharacters3);
            imgRecoverPasswordCharacters4 = FindViewById<ImageView>(Resource.Id.imgRecoverPasswordCharacters4);
            imgRecoverPasswordCharacters5 = FindViewById<ImageView>(Resource.Id.imgRecoverPasswordCharacters5);
            TextView lblPasswordRecoveryHelpCenter = FindViewById<TextView>(Resource.Id.lblPasswordRecoveryHelpCenter);
            var cadenaRaw = this.Resources.GetString(Resource.String.help);
            // The help string is parsed as HTML, and the movement method set next makes its links
            // respond to taps.
            lblPasswordRecoveryHelpCenter.SetText(Html.FromHtml(cadenaRaw), TextView.BufferType.Spannable);
            lblPasswordRecoveryHelpCenter.MovementMethod = LinkMovementMethod.Instance;
            // The async lambda awaits the shared OTP helper with the "RESET_PASSWORD" flow name
            // and true. The button stays enabled while the call runs.
            btnRecoverPasswordResend.Click += async (sender, e) => {
                await ValidationAndroid.sendMobileOTP(this, "RESET_PASSWORD", true);
            };
            // Submission gets the three fields and the code layout only; the other layouts are
            // updated through the text and focus handlers.
            btnRecoverPasswordFinish.Click += (sender, e) => {
                PasswordRecoveryPresenter.Intance.ClickBtnRecoverPasswordFinish(this, btnRecoverPasswordFinish, txtRecoverPasswordCode,
                    txtRecoverPasswordNewPassword, txtRecoverPasswordConfirmNewPassword, tilRecoverCode);
            };
            // Setting the password variation in code hides the typed characters whatever input
            // type the layout declares.
            txtRecoverPasswordNewPassword.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            txtRecoverPasswordConfirmNewPassword.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            //Validacion para boton de atras, activar o desactivar
            llBtnBack.Visibility = ViewStates.Visible; //cambiar en caso de requerir Dimensiones nuevas
            // Finish closes this screen and returns to the previous activity in the back stack.
            llBtnBack.Click += (sender, e) => {
                Finish();
            };
            // All three fields share this handler, so the presenter recomputes its state on every
            // keystroke in any of them.
            txtRecoverPasswordCode.TextChanged += (sender, e) => {
                TextChanged();
            };
            // FocusChange fires both when a field gains and when it loses focus, and the event
            // arguments are ignored, so validation runs in both cases.
            txtRecoverPasswordCode.FocusChange += (sender, e) => {
                FocusChanged();
            };
            txtRecoverPasswordNewPassword.TextChanged += (sender, e) => {
                TextChanged();
            };
            txtRecoverPasswordNewPassword.FocusChange += (sender, e) => {
                FocusChanged();
            };
            txtRecoverPasswordConfirmNewPassword.TextChanged += (sender, e) => {
                TextChanged();
            };
            txtRecoverPasswordConfirmNewPassword.FocusChange += (sender, e) => {
                FocusChanged();
            };
            // Only the confirm field reports editor actions to this activity, since it is the last
            // input before submitting.
            txtRecoverPasswordConfirmNewPassword.SetOnEditorActionListener(this);
            lblNameActivity.Text = this.Resources.GetString(Resource.String.password_recovery_label);
            PasswordRecoveryPresenter.Intance.SetTextActivity(lblRecoverPasswordEmail);
            btnRecoverPasswordResend.SetTextColor(Resources.GetColor(Resource.Color.colorAccent));
        }
        /// <summary>
        /// Sends the current view references to the presenter's text-change handling; the confirm
        /// layout is the only layout passed.
        /// </summary>
        private void TextChanged()
        {
            PasswordRecoveryPresenter.Intance.TextChangeEditText(this, txtRecoverPasswordCode, txtRecoverPasswordNewPassword, 
                txtRecoverPasswordConfirmNewPassword, btnRecoverPasswordFinish, tilRecoverConfirmNewPassword);
        }
        /// <summary>
        /// Hands every field, its layout and all five requirement label and image pairs to the
        /// presenter's message validation.
        /// </summary>
        private void FocusChanged()
        {
            PasswordRecoveryPresenter.Intance.EditTextMessageValidation(this, txtRecoverPasswordCode, tilRecoverCode, 
                txtRecoverPasswordNewPassword, tilRecoverNewPassword, txtRecoverPasswordConfirmNewPassword,
                tilRecoverConfirmNewPassword, txtRecoverPasswordCharacters, txtRecoverPasswordCharacters2, 
                txtRecoverPasswordCharacters3, txtRecoverPasswordCharacters4, txtRecoverPasswordCharacters5, 
                imgRecoverPasswordCharacters, imgRecoverPasswordCharacters2, imgRecoverPasswordCharacters3, 
                imgRecoverPasswordCharacters4, imgRecoverPasswordCharacters5);
        }
        /// <summary>
        /// Handles keyboard actions from the confirm field only, because that is the only field
        /// registered.
        /// </summary>
        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            var handled = false;
            // Only Done is consumed; any other action returns false so the system keeps its
            // default behaviour.
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtRecoverPasswordConfirmNewPassword);
                // Clearing focus raises a FocusChange event, so pressing Done also runs
                // FocusChanged validation.
                txtRecoverPasswordConfirmNewPassword.ClearFocus();
                handled = true;
            }
            return handled;
        }

    }
}
