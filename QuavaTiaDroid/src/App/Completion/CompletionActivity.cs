/*
 * Collects the new account's data in a form whose logic lives in CompletionPresenter. Every text
 * edit and spinner change runs TextChangeEditText, which hands the presenter the fields, the
 * spinners, the two consent checks and the Next button; focus changes run FocusChangeEditText,
 * which hands it the fields with their layouts for per-field messages. OnCreate must set the
 * content view and find the views before wiring any handler. It ends with one TextChangeEditText
 * call, and Next passes every field to the presenter's ClickToRegisterNext.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.Completion
{
    /// <summary>
    /// Opened after a password login of a legacy account that has no account in the new store
    /// yet. The user completes the data the new account needs (names, e-mail, phone, document)
    /// and accepts the terms and the privacy policy; Next sends the code that closes the
    /// migration. The legacy username is shown read-only.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class CompletionActivity : ConsentsFormActivity, TextView.IOnEditorActionListener
    {
        private EditText txtCheckInUsername;
        private EditText txtCheckInFirstName;
        private EditText txtCheckInFirstSurname;
        private EditText txtCheckInEmail;
        private EditText txtCheckInPhone;
        private EditText txtCheckInDni;
        private TextInputLayout tilCheckInFirstName;
        private TextInputLayout tilCheckInFirstSurname;
        private TextInputLayout tilCheckInEmail;
        private TextInputLayout tilCheckInPhone;
        private TextInputLayout tilCheckInDni;
        private MaterialSpinner userIdentificationSpinner;
        private MaterialSpinner phoneIdentificationSpinner;
        private Button btnCheckInNext;

        public override int ProvideLayoutId() => Resource.Layout.activity_completion;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FindViews below would get null for every view if the layout were not inflated first.
            SetContentView(ProvideLayoutId());
            FindViews();
            // SetUpConsents is given TextChangeEditText as its callback, so the consent checks
            // feed the same evaluation as the fields.
            SetUpConsents(TextChangeEditText);

            // A null LoginData leaves the field empty; disabling the field keeps the legacy
            // username from being edited.
            txtCheckInUsername.Text = DataManager.LoginData?.username;
            txtCheckInUsername.Enabled = false;

            // The adapters must be set before SetSelection(3) below, which picks an item from the
            // loaded array.
            LoadSpinner(userIdentificationSpinner, Resource.Array.UserIdentificationArray);
            LoadSpinner(phoneIdentificationSpinner, Resource.Array.PhonesIdentification);
            // The country-code list opens on Colombia.
            phoneIdentificationSpinner.SetSelection(3);

            // Name fields pass through ValidationAndroid's letters-only check before each
            // re-evaluation, and the e-mail field through FilterWhiteSpace.
            txtCheckInFirstName.TextChanged += (sender, e) =>
            {
                ValidationAndroid.ValidateLettersOnly(txtCheckInFirstName);
                TextChangeEditText();
            };
            txtCheckInFirstSurname.TextChanged += (sender, e) =>
            {
                ValidationAndroid.ValidateLettersOnly(txtCheckInFirstSurname);
                TextChangeEditText();
            };
            txtCheckInEmail.TextChanged += (sender, e) =>
            {
                ValidationAndroid.FilterWhiteSpace(txtCheckInEmail);
                TextChangeEditText();
            };
            txtCheckInPhone.TextChanged += (sender, e) => TextChangeEditText();
            txtCheckInDni.TextChanged += (sender, e) => TextChangeEditText();
            // Changing the document type re-runs the field messages as well as the button
            // evaluation, while the phone code spinner re-runs only the button evaluation.
            userIdentificationSpinner.ItemSelected += (sender, e) =>
            {
                FocusChangeEditText();
                TextChangeEditText();
            };
            phoneIdentificationSpinner.ItemSelected += (sender, e) => TextChangeEditText();

            // Messages follow focus changes of any of the five fields, both on gaining and on
            // losing focus, since the handlers do not check which.
            txtCheckInFirstName.FocusChange += (sender, e) => FocusChangeEditText();
            txtCheckInFirstSurname.FocusChange += (sender, e) => FocusChangeEditText();
            txtCheckInEmail.FocusChange += (sender, e) => FocusChangeEditText();
            txtCheckInPhone.FocusChange += (sender, e) => FocusChangeEditText();
            txtCheckInDni.FocusChange += (sender, e) => FocusChangeEditText();

            // Only the document field gets the Done handling of OnEditorAction.
            txtCheckInDni.SetOnEditorActionListener(this);

            btnCheckInNext.Click += (sender, e) =>
            {
                // All validation and the call that closes the migration are left to the presenter,
                // which also gets the button.
                CompletionPresenter.Intance.ClickToRegisterNext(this, txtCheckInUsername, txtCheckInFirstName, txtCheckInFirstSurname,
                    txtCheckInEmail, txtCheckInPhone, userIdentificationSpinner, txtCheckInDni, phoneIdentificationSpinner, btnCheckInNext);
            };

            // Runs once on the untouched form so the presenter sets Next's initial state before
            // any event fires.
            TextChangeEditText();
        }

        private void FindViews()
        {
            txtCheckInUsername = FindViewById<EditText>(Resource.Id.txtEditUsername);
            txtCheckInFirstName = FindViewById<EditText>(Resource.Id.txtCheckInFirstName);
            txtCheckInFirstSurname = FindViewById<EditText>(Resource.Id.txtCheckInFirstSurname);
            txtCheckInEmail = FindViewById<EditText>(Resource.Id.txtCheckInEmail);
            txtCheckInPhone = FindViewById<EditText>(Resource.Id.txtCheckInPhone);
            txtCheckInDni = FindViewById<EditText>(Resource.Id.txtCheckInDni);
            tilCheckInFirstName = FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstName);
            tilCheckInFirstSurname = FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstSurname);
            tilCheckInEmail = FindViewById<TextInputLayout>(Resource.Id.tilCheckInEmail);
            tilCheckInPhone = FindViewById<TextInputLayout>(Resource.Id.tilCheckInPhone);
            tilCheckInDni = FindViewById<TextInputLayout>(Resource.Id.tilCheckInDni);
            userIdentificationSpinner = FindViewById<MaterialSpinner>(Resource.Id.user_identification_spinner);
            phoneIdentificationSpinner = FindViewById<MaterialSpinner>(Resource.Id.phone_identification_spinner);
            btnCheckInNext = FindViewById<Button>(Resource.Id.btnCheckInNext);
        }

        private void LoadSpinner(MaterialSpinner spinner, int arrayId)
        {
            // Builds an adapter over a string array resource with the platform's simple item
            // layouts; padding is zeroed after the adapter is set.
            var adapter = ArrayAdapter.CreateFromResource(this, arrayId, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            spinner.SetPaddingSafe(0, 0, 0, 0);
        }

        /// <summary>
        /// The presenter reads the spinners' selected items, which are missing while a spinner
        /// shows its hint; the check is then skipped, as on the registration form.
        /// </summary>
        private void FocusChangeEditText()
        {
            // The presenter's exceptions are written to the console and dropped, so a failing
            // check on one focus change never escapes the event handler.
            try
            {
                CompletionPresenter.Intance.EditTextMessageValidation(this, txtCheckInFirstName, tilCheckInFirstName, txtCheckInFirstSurname, tilCheckInFirstSurname,
                    txtCheckInDni, tilCheckInDni, txtCheckInEmail, tilCheckInEmail, txtCheckInPhone, tilCheckInPhone, phoneIdentificationSpinner, userIdentificationSpinner);
            }
            catch (Exception e)
            {
                Console.WriteLine($"FocusChangeEditText Exception : " + e.Message);
            }
        }

        private void TextChangeEditText()
        {
            try
            {
                // Same guard as FocusChangeEditText: when the presenter throws, Next keeps
                // whatever state it had.
                CompletionPresenter.Intance.TextChangeEditText(this, txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInDni, txtCheckInEmail, txtCheckInPhone,
                    btnCheckInNext, termsAndConditionCheck, privacyCheck, userIdentificationSpinner, phoneIdentificationSpinner, tilCheckInPhone);
            }
            catch (Exception e)
            {
                Console.WriteLine($"TextChangeEditText Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Registered only on the document field. Done hides the keyboard and clears focus, which
        /// also fires FocusChangeEditText through the FocusChange handler. Returning true consumes
        /// Done, while false leaves other actions to the default handling.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtCheckInDni);
                txtCheckInDni.ClearFocus();
                handled = true;
            }
            return handled;
        }
    }
}
