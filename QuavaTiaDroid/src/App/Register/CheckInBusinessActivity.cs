/*
 * Drives a sign-up form whose layout comes from ProvideLayoutId. OnCreate binds every view, fills
 * two spinners from string-array resources, and wires all the events. Every focus change on a text
 * field, and every text or checkbox change, hands the whole set of views to the
 * CheckInBusinessPresenter singleton. That presenter does the validation and any feedback. The
 * terms and privacy controls open ConsentsActivity, and OnActivityResult sets the matching
 * checkbox from the outcome. The Next button passes the filled-in views to the presenter. Within
 * OnCreate, SetContentView must run before findViews, and findViews before any handler is
 * attached.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using QuavaTia.Droid.App.Consents;
using QuavaTia.Droid.Modules.Core;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Android.Widget;
using Java.Lang;
using Button = Android.Widget.Button;
using Android.Views;
using Android.Views.InputMethods;
using System;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Orientation is locked to portrait. Orientation and screen-size changes are declared as
    /// handled, so the activity is not recreated on them, and the view fields and attached handlers
    /// stay in place.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CheckInBusinessActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// SetContentView in OnCreate uses this id, and findViews resolves its ids against it.
        /// </summary>
        public override int ProvideLayoutId() => Resource.Layout.activity_checkin_business;

        /// <summary>
        /// All view fields stay null until findViews assigns them in OnCreate.
        /// </summary>
        private Button btnCheckInNext;
        private EditText txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInSecondSurname, txtCheckInEmail;
        private EditText txtCheckInPhone, txtCheckInPassword, txtCheckInReenterPassword;
        private LinearLayout llBtnBack;
        private TextInputLayout tilCheckInFirstName, tilCheckInFirstSurname, tilCheckInSecondSurname, tilCheckInEmail, tilCheckInPhone, tilCheckInPassword, tilCheckInReenterPassword;
        private TextView lblNameActivity;
        private MaterialSpinner userIdentificationSpinner, phoneidentificationspinner;
        private TextInputLayout userIdentificationInput;
        private EditText userIdentificationText;
        private CheckBox termsAndConditionCheck, privacyCheck;
        /// <summary>
        /// The five TextView/ImageView pairs are only handed to EditTextMessageValidation. What
        /// they display is decided by the presenter.
        /// </summary>
        private TextView numberPhoneExample, txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2, txtCheckInPasswordCharacters3;
        private TextView txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5;
        private ImageView imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3;
        private ImageView imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5;

        private Button termsAndConditionButton;
        private Button privacyButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // FindViewById can only find views after the content view is set, so this order is
            // required.
            SetContentView(ProvideLayoutId());
            findViews();

            lblNameActivity.Text = Resources.GetString(Resource.String.label_registro_persona_juridica);
            llBtnBack.Visibility = ViewStates.Visible;

            // Both password fields get the password input type in code, not only from the layout.
            txtCheckInReenterPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            txtCheckInPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            // Back finishes the activity without setting a result.
            llBtnBack.Click += (a, b) =>
            {
                Finish();
            };

            // Adapters are attached before any listener exists, so filling the spinners triggers
            // no validation.
            LoadUserIdentificationSpinner(userIdentificationSpinner);

            LoadPhoneIdentificationSpinner(phoneidentificationspinner);

            // Each focus gain or loss on any of these fields re-runs validation over all fields,
            // not just the one that changed focus.
            txtCheckInFirstName.FocusChange += (a, b) => { focusChangeEditText(); };
            txtCheckInFirstSurname.FocusChange += (a, b) => { focusChangeEditText(); };
            txtCheckInSecondSurname.FocusChange += (a, b) => { focusChangeEditText(); };
            userIdentificationText.FocusChange += (a, b) => { focusChangeEditText(); };

            txtCheckInEmail.FocusChange += (a, b) => { focusChangeEditText(); };
            txtCheckInPhone.FocusChange += (a, b) => { focusChangeEditText(); };
            txtCheckInPassword.FocusChange += (a, b) => { focusChangeEditText(); };
            txtCheckInReenterPassword.FocusChange += (a, b) => { focusChangeEditText(); };

            // Each keystroke in any field re-runs the presenter's evaluation of the whole form.
            // Spinner selection changes are not wired here, so they are seen only at the next
            // text, focus or checkbox event.
            txtCheckInFirstName.TextChanged += (a, b) => { textChangeEditText(); };
            txtCheckInFirstSurname.TextChanged += (a, b) => { textChangeEditText(); };
            txtCheckInSecondSurname.TextChanged += (a, b) => { textChangeEditText(); };
            txtCheckInEmail.TextChanged += (a, b) => { textChangeEditText(); };
            txtCheckInPhone.TextChanged += (a, b) => { textChangeEditText(); };
            txtCheckInPassword.TextChanged += (a, b) => { textChangeEditText(); };
            txtCheckInReenterPassword.TextChanged += (a, b) => { textChangeEditText(); };
            userIdentificationText.TextChanged += (a, b) => { textChangeEditText(); };

            // A tap on the checkbox toggles it, firing CheckedChange, and also opens the consent
            // screen. Example: tapping an unchecked box checks it at once; if the consent screen
            // then returns Canceled, OnActivityResult unchecks it again. That second change fires
            // CheckedChange once more.
            termsAndConditionCheck.Click += (a, b) => { clickedTermsAndConditions(); };
            termsAndConditionCheck.CheckedChange += (a, b) => { textChangeEditText(); };
            termsAndConditionButton.Click += (a, b) => { clickedTermsAndConditions(); };

            privacyCheck.Click += (a, b) => { clickedPrivacy(); };
            privacyCheck.CheckedChange += (a, b) => { textChangeEditText(); };
            privacyButton.Click += (a, b) => { clickedPrivacy(); };

            // The presenter receives the activity, the text fields, both spinners and the button
            // itself. What registration or navigation follows happens inside ClickToRegisterNext.
            btnCheckInNext.Click += (a, b) => { CheckInBusinessPresenter.Intance.ClickToRegisterNext(this, txtCheckInEmail, txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInSecondSurname, txtCheckInEmail, txtCheckInPassword, txtCheckInPhone, userIdentificationSpinner, phoneidentificationspinner, userIdentificationText, btnCheckInNext); };

            // Only the re-enter password field gets the editor-action listener, so OnEditorAction
            // only handles its IME action.
            txtCheckInReenterPassword.SetOnEditorActionListener(this);

            // Hands this activity to the TypographyEvvanix singleton; its effect is not visible
            // here.
            Common_Android.CrossSectionalComponents.CrossComponents.TypographyEvvanix.Intance.SetActivity(this);
        }

        /// <summary>
        /// Both consent screens use request code 0. OnActivityResult tells them apart only by the
        /// "CONSENT" extra in the returned intent, so the consent screen must send that extra back.
        /// </summary>
        private void clickedTermsAndConditions()
        {
            var i = new Android.Content.Intent(this, typeof(ConsentsActivity));
            i.PutExtra("CONSENT", "TERMS");
            StartActivityForResult(i, 0);
        }

        private void clickedPrivacy()
        {
            var i = new Android.Content.Intent(this, typeof(ConsentsActivity));
            i.PutExtra("CONSENT", "PRIVACY");
            StartActivityForResult(i, 0);
        }

        /// <summary>
        /// A tap on the checkbox or on its button leads here, and this result decides the final
        /// checked state.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // data is null when the consent screen returns without an intent; consent then
            // becomes "", which matches no case below, so neither box changes.
            var consent = data != null ? data.GetStringExtra("CONSENT") : "";

            // Ok checks the named box and Canceled unchecks it. Any other result code leaves both
            // boxes as they are. Example: returning Ok with "PRIVACY" checks privacyCheck, and
            // termsAndConditionCheck is untouched.
            if (resultCode == Result.Ok)
            {
                switch (consent)
                {
                    case "TERMS":
                        termsAndConditionCheck.Checked = true;
                        break;

                    case "PRIVACY":
                        privacyCheck.Checked = true;
                        break;
                }
            }
            else if (resultCode == Result.Canceled)
            {
                switch (consent)
                {
                    case "TERMS":
                        termsAndConditionCheck.Checked = false;
                        break;

                    case "PRIVACY":
                        privacyCheck.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Gives the presenter every input, its TextInputLayout, the password hint views, both
        /// spinners and the phone example label. Any error or hint shown on the form comes from
        /// there.
        /// </summary>
        private void focusChangeEditText()
        {
            CheckInBusinessPresenter.Intance.EditTextMessageValidation(this, txtCheckInFirstName, tilCheckInFirstName, txtCheckInFirstSurname,
                txtCheckInSecondSurname, tilCheckInFirstSurname, tilCheckInSecondSurname, userIdentificationText, userIdentificationInput, txtCheckInEmail, tilCheckInEmail, txtCheckInPhone,
                tilCheckInPhone, txtCheckInPassword, tilCheckInPassword, txtCheckInReenterPassword, tilCheckInReenterPassword, txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2, txtCheckInPasswordCharacters3, txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5, imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5,
                userIdentificationSpinner, phoneidentificationspinner, numberPhoneExample);
        }

        /// <summary>
        /// Unlike the focus path, this also passes both consent checkboxes and the Next button. The
        /// presenter thus gets the consent state and the button in the same call as the field
        /// values.
        /// </summary>
        private void textChangeEditText()
        {
            CheckInBusinessPresenter.Intance.TextChangeEditText(this, txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInSecondSurname,
                userIdentificationText, txtCheckInEmail, txtCheckInPhone, txtCheckInPassword, txtCheckInReenterPassword, btnCheckInNext, termsAndConditionCheck, privacyCheck,
                userIdentificationSpinner, phoneidentificationspinner, tilCheckInReenterPassword);
        }

        /// <summary>
        /// Items come from the UserID string-array resource. Padding is reset to zero via
        /// SetPaddingSafe.
        /// </summary>
        private void LoadUserIdentificationSpinner(MaterialSpinner Spinner)
        {
            var adapter = ArrayAdapter<string>.CreateFromResource(
                    this, Resource.Array.UserID, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;
            Spinner.SetPaddingSafe(0, 0, 0, 0);
        }

        /// <summary>
        /// Items come from the PhoneIndex string-array resource. Setup is the same as the
        /// identification spinner, plus a default selection.
        /// </summary>
        private void LoadPhoneIdentificationSpinner(MaterialSpinner Spinner)
        {
            var adapter = ArrayAdapter<string>.CreateFromResource(
                    this, Resource.Array.PhoneIndex, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;
            Spinner.SetPaddingSafe(0, 0, 0, 0);
            // The default index is 3, so the PhoneIndex array must hold at least four entries.
            // Because no listener is attached yet, this selection triggers no validation.
            Spinner.SetSelection(3); //Here you tell wich one should be checked by default
        }

        /// <summary>
        /// Each id must exist in the layout. A missing one leaves its field null, and attaching a
        /// handler to it in OnCreate would then throw.
        /// </summary>
        private void findViews()
        {
            btnCheckInNext = FindViewById<Button>(Resource.Id.btnCheckInNext);
            txtCheckInFirstName = FindViewById<EditText>(Resource.Id.txtCheckInFirstName);
            txtCheckInFirstSurname = FindViewById<EditText>(Resource.Id.txtCheckInFirstSurname);
            txtCheckInSecondSurname = FindViewById<EditText>(Resource.Id.txtCheckInSecondSurname);
            txtCheckInEmail = FindViewById<EditText>(Resource.Id.txtCheckInEmail);
            txtCheckInPhone = FindViewById<EditText>(Resource.Id.txtCheckInPhone);
            txtCheckInPassword = FindViewById<EditText>(Resource.Id.txtCheckInPassword);
            txtCheckInReenterPassword = FindViewById<EditText>(Resource.Id.txtCheckInReenterPassword);
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            tilCheckInFirstName = FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstName);
            tilCheckInFirstSurname = FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstSurname);
            tilCheckInSecondSurname = FindViewById<TextInputLayout>(Resource.Id.tilCheckInSecondSurname);
            tilCheckInEmail = FindViewById<TextInputLayout>(Resource.Id.tilCheckInEmail);
            tilCheckInPhone = FindViewById<TextInputLayout>(Resource.Id.tilCheckInPhone);
            tilCheckInPassword = FindViewById<TextInputLayout>(Resource.Id.tilCheckInPassword);
            tilCheckInReenterPassword = FindViewById<TextInputLayout>(Resource.Id.tilCheckInReenterPassword);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            txtCheckInPasswordCharacters = FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters);
            txtCheckInPasswordCharacters2 = FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters2);
            txtCheckInPasswordCharacters3 = FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters3);
            txtCheckInPasswordCharacters4 = FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters4);
            txtCheckInPasswordCharacters5 = FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters5);
            imgCheckInPasswordCharacters = FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters);
            imgCheckInPasswordCharacters2 = FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters2);
            imgCheckInPasswordCharacters3 = FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters3);
            imgCheckInPasswordCharacters4 = FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters4);
            imgCheckInPasswordCharacters5 = FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters5);
            userIdentificationSpinner = FindViewById<MaterialSpinner>(Resource.Id.userIdentificationSpinner);
            userIdentificationInput = FindViewById<TextInputLayout>(Resource.Id.userIdentificationInput);
            userIdentificationText = FindViewById<EditText>(Resource.Id.userIdentificationText);
            termsAndConditionCheck = FindViewById<CheckBox>(Resource.Id.termsAndConditionCheck);
            termsAndConditionButton = FindViewById<Button>(Resource.Id.termsAndConditionButton);
            privacyCheck = FindViewById<CheckBox>(Resource.Id.privacyCheck);
            privacyButton = FindViewById<Button>(Resource.Id.privacyButton);
            numberPhoneExample = FindViewById<TextView>(Resource.Id.numberPhoneExample);
            phoneidentificationspinner = FindViewById<MaterialSpinner>(Resource.Id.phoneidentificationspinner);
        }


        /// <summary>
        /// Done on the re-enter password field hides the keyboard and drops focus. Dropping focus
        /// raises FocusChange, which runs focusChangeEditText. Returning true consumes the action;
        /// any other action returns false and gets the default handling.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtCheckInReenterPassword);
                txtCheckInReenterPassword.ClearFocus();
                handled = true;
            }

            return handled;
        }
    }
}
