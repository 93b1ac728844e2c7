/*
 * Runs a sign-up form that collects names, email, phone, password, an identification type and
 * number, and two consent checkboxes, in either a business or a personal variant chosen by a
 * boolean intent extra. OnCreate reads that extra first, then finds the views, then points the
 * shared identification spinner, input layout and text fields at the business or personal copies,
 * and only then loads the spinners and attaches the handlers that use those fields. Each text
 * change, focus change, spinner selection and consent change is forwarded to
 * CheckInPresenter.Intance together with the relevant views. The presenter validates the fields
 * and receives the Next button. Consent checkboxes are opened against ConsentsActivity and set
 * from its result.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common.functions;
using QuavaTia.Droid.App.AdobeAnalytics;
using Android.Text;
using Android.Views.InputMethods;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Core;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Console = System.Console;
using QuavaTia.Droid.App.Consents;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotation does not recreate
    /// the activity and rerun OnCreate, and the screen is locked to portrait anyway.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class CheckInActivity : BaseActivity, TextView.IOnEditorActionListener
    {
        #region VIEWS

        private Button btnCheckInNext;
        private EditText txtCheckInFirstName;
        private EditText txtCheckInFirstSurname;
        private EditText txtCheckInSecondSurname;
        private EditText txtCheckInEmail;
        private EditText txtCheckInPhone;
        private EditText txtCheckInPassword;
        private EditText txtCheckInReenterPassword;
        private LinearLayout llBtnBack;
        private TextInputLayout tilCheckInFirstName;
        private TextInputLayout tilCheckInFirstSurname;
        private TextInputLayout tilCheckInSecondSurname;
        private TextInputLayout tilCheckInEmail;
        private TextInputLayout tilCheckInPhone;
        private TextInputLayout tilCheckInPassword;
        private TextInputLayout tilCheckInReenterPassword;
        private TextView lblNameActivity;
        private TextView txtCheckInPasswordCharacters;
        private TextView txtCheckInPasswordCharacters2;
        private TextView txtCheckInPasswordCharacters3;
        private TextView txtCheckInPasswordCharacters4;
        private TextView txtCheckInPasswordCharacters5;
        private ImageView imgCheckInPasswordCharacters;
        private ImageView imgCheckInPasswordCharacters2;
        private ImageView imgCheckInPasswordCharacters3;
        private ImageView imgCheckInPasswordCharacters4;
        private ImageView imgCheckInPasswordCharacters5;
        /// <summary>
        /// userIdentificationSpinner is not looked up by id. ShowInputDniB2B or HideInputDniB2B
        /// sets it to the B2B or the B2C spinner, and it stays null until ShowFieldDni has run. The
        /// phone spinner is looked up directly.
        /// </summary>
        MaterialSpinner userIdentificationSpinner, userIdentificationSpinnerB2C, userIdentificationSpinnerB2B, phoneidentificationspinner;
        /// <summary>
        /// userIdentificationInput is set to the B2B or B2C layout by ShowFieldDni, the same way as
        /// the spinner alias above it.
        /// </summary>
        TextInputLayout userIdentificationInput, userIdentificationInputB2C, userIdentificationInputB2B;
        /// <summary>
        /// userIdentificationText is also set by ShowFieldDni. userIdentificationTextB2C and
        /// userIdentificationTextB2B are the two candidates it is chosen from.
        /// </summary>
        private EditText userIdentificationText, userIdentificationTextB2C, userIdentificationTextB2B;
        private CheckBox termsAndConditionCheck, privacyCheck;
        private Button termsAndConditionButton, privacyButton;
        private TextView numberPhoneExample;
        private RelativeLayout relativeLayoutB2C, relativeLayoutB2B;
        #endregion



        /// <summary>
        /// Set only in GetExtras. If that read fails, it stays false and the personal variant is
        /// shown.
        /// </summary>
        bool isBusiness = false;
        /// <summary>
        /// Intent extra key whose boolean value selects the business variant. Callers put a bool
        /// under this key before starting the activity.
        /// </summary>
        public const string EXTRA_REGISTER_SELECT = "REGISTER_SELECT";

        private TextView nitErrorMessage;
        private TextView phoneErrorMessage;
        /// <summary>
        /// Found by its own id and wired in both variants, unlike the aliased identification text.
        /// It is passed to all three presenter calls.
        /// </summary>
        private EditText userIdentificationTextB2B2;
        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_checkin;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The whole setup runs in one try block. An exception at any step is only logged, and
            // every handler after that step is left unattached.
            try
            {
                base.OnCreate(savedInstanceState);

                // The layout must be inflated before findViews, because FindViewById searches the
                // current content view and would return null otherwise.
                SetContentView(ProvideLayoutId());
                // GetExtras must run before ShowFieldDni, SwitchBusiness, the title line and
                // LoadUserIdentificationSpinner, because all of them branch on isBusiness.
                GetExtras();
                findViews();

                // ShowFieldDni assigns the aliased identification fields. It has to come before
                // any line below that dereferences userIdentificationSpinner or
                // userIdentificationText.
                ShowFieldDni();
                SwitchBusiness();

                lblNameActivity.Text = isBusiness ? Resources.GetString(Resource.String.StringCheckInTitleBusiness) : Resources.GetString(Resource.String.StringCreateAccount);

                llBtnBack.Visibility = ViewStates.Visible;

                // ClassText combined with TextVariationPassword makes both password fields mask
                // their characters.
                txtCheckInReenterPassword.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                txtCheckInPassword.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                llBtnBack.Click += (object sender, EventArgs e) =>
                {
                    Finish();
                };


                // The spinner passed here is whichever alias ShowFieldDni chose, so the adapter
                // goes onto the visible variant only.
                LoadUserIdentificationSpinner(userIdentificationSpinner);
                LoadPhoneIdentificationSpinner(phoneidentificationspinner);

                #region EVENTS FOCUSCHANGE
                // Every focus handler reruns validation for the whole form, not just the field
                // that changed. The first name and first surname fields have no focus handler, so
                // their messages refresh when another field gains or loses focus.
                txtCheckInSecondSurname.FocusChange += (sender, e) =>
                {
                    focusChangeEditText();

                };
                userIdentificationText.FocusChange += (sender, e) =>
                {
                    focusChangeEditText();
                };
                userIdentificationTextB2B2.FocusChange += (sender, e) =>
                {
                    focusChangeEditText();
                };

                txtCheckInEmail.FocusChange += (sender, e) =>
                {
                    // Trimming runs on both gaining and losing focus. Assigning Text raises
                    // TextChanged, which strips whitespace again and reruns textChangeEditText
                    // before focusChangeEditText validates.
                    txtCheckInEmail.Text = txtCheckInEmail.Text.Trim();
                    focusChangeEditText();
                };

                txtCheckInPhone.FocusChange += (sender, e) =>
                {
                    focusChangeEditText();
                };

                txtCheckInPassword.FocusChange += (sender, e) =>
                {
                    focusChangeEditText();
                };
                txtCheckInReenterPassword.FocusChange += (sender, e) =>
                {
                    focusChangeEditText();
                };
                #endregion

                #region EVENTS ITEMSELECTED
                // On a new identification type, the presenter first updates the identification
                // input for that type. Both validation passes then rerun, so messages and the
                // button state follow the new type.
                userIdentificationSpinner.ItemSelected += (sender, e) =>
                {
                    CheckInPresenter.Intance.userIdentificationChanged(this, userIdentificationSpinner, userIdentificationText, userIdentificationInput);

                    focusChangeEditText();
                    textChangeEditText();
                };
                #endregion

                #region EVENTS TEXTCHANGED
                txtCheckInFirstName.TextChanged += (sender, e) =>
                {
                    // The letters-only filter edits the field before textChangeEditText reads it,
                    // so the presenter sees the filtered text.
                    ValidationAndroid.ValidateLettersOnly(txtCheckInFirstName);
                    textChangeEditText();
                };

                txtCheckInFirstSurname.TextChanged += (sender, e) =>
                {
                    ValidationAndroid.ValidateLettersOnly(txtCheckInFirstSurname);
                    textChangeEditText();
                };

                txtCheckInSecondSurname.TextChanged += (sender, e) =>
                {
                    textChangeEditText();
                };

                txtCheckInEmail.TextChanged += (sender, e) =>
                {
                    // The email, password and re-entered password fields are filtered for
                    // whitespace on every change, before the form is re-evaluated.
                    ValidationAndroid.FilterWhiteSpace(txtCheckInEmail);
                    textChangeEditText();
                };

                txtCheckInPhone.TextChanged += (sender, e) =>
                {
                    textChangeEditText();
                };
                txtCheckInPassword.TextChanged += (sender, e) =>
                {
                    ValidationAndroid.FilterWhiteSpace(txtCheckInPassword);
                    textChangeEditText();
                };
                txtCheckInReenterPassword.TextChanged += (sender, e) =>
                {
                    ValidationAndroid.FilterWhiteSpace(txtCheckInReenterPassword);
                    textChangeEditText();
                };
                userIdentificationText.TextChanged += (sender, e) =>
                {
                    textChangeEditText();
                };
                userIdentificationTextB2B2.TextChanged += (sender, e) =>
                {
                    textChangeEditText();
                };

                #endregion

                #region CLICKS

                // Tapping the checkbox toggles it and opens the terms consent screen. The returned
                // result then sets the final checked state in OnActivityResult.
                termsAndConditionCheck.Click += (sender, e) =>
                {
                    clickedTermsAndConditions();
                };

                // Any change of the checked state, whether from a tap or from OnActivityResult,
                // re-evaluates the form with the current consent values.
                termsAndConditionCheck.CheckedChange += (sender, e) =>
                {
                    textChangeEditText();
                };

                // The text button opens the same consent screen as the checkbox, without toggling
                // the box itself.
                termsAndConditionButton.Click += (sender, e) =>
                {
                    clickedTermsAndConditions();
                };
                privacyCheck.Click += (sender, e) =>
                {
                    clickedPrivacy();
                };

                privacyCheck.CheckedChange += (sender, e) =>
                {
                    textChangeEditText();
                };
                privacyButton.Click += (sender, e) =>
                {
                    clickedPrivacy();
                };
                // On Next, every field view, both spinners, the button and isBusiness go to the
                // presenter, which gets its values from the views itself.
                btnCheckInNext.Click += (sender, e) =>
                {
                    CheckInPresenter.Intance.ClickToRegisterNext(this, txtCheckInEmail, txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInSecondSurname,
                                                                 txtCheckInEmail, txtCheckInPassword, txtCheckInPhone, userIdentificationSpinner,
                                                                 phoneidentificationspinner, userIdentificationText, btnCheckInNext, isBusiness, userIdentificationTextB2B2);
                };
                #endregion

                #region SET_ONEDITORACTION
                // Only the re-entered password field, the last field, handles the keyboard's
                // editor action. See OnEditorAction.
                txtCheckInReenterPassword.SetOnEditorActionListener(this);
                #endregion
                TypographyEvvanix.Intance.SetActivity(this);

                // Called on every creation of this screen, after all handlers are attached.
                ValidationUtility.CloseSession();
                // The Adobe event is tracked only when the ADOBE_TRANSACTION extra is present and
                // non-empty. Its value is passed through unchanged.
                if (!string.IsNullOrEmpty(Intent.GetStringExtra("ADOBE_TRANSACTION")))
                {
                    AdobeHelper.TrackEvent(true, Intent.GetStringExtra("ADOBE_TRANSACTION"));
                }
            }
            catch (Exception e)
            {
                // Failures are written to the console only. The user gets no message, and the
                // screen stays as far as it was set up.
                Console.WriteLine($"OnCreate Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Both consent screens use request code 0, so OnActivityResult tells them apart only by
        /// the CONSENT extra that comes back in the result data.
        /// </summary>
        private void clickedTermsAndConditions()
        {
            var i = new Android.Content.Intent(this, typeof(ConsentsActivity));
            i.PutExtra("CONSENT", "TERMS");
            StartActivityForResult(i, 0);
        }


        /// <summary>
        /// Same flow as the terms consent, but tagged PRIVACY, so a result updates privacyCheck
        /// instead.
        /// </summary>
        private void clickedPrivacy()
        {
            var i = new Android.Content.Intent(this, typeof(ConsentsActivity));
            i.PutExtra("CONSENT", "PRIVACY");
            StartActivityForResult(i, 0);
        }

        /// <summary>
        /// requestCode is ignored. The result data decides which checkbox changes: Ok checks it and
        /// Canceled unchecks it. Example: Canceled with CONSENT "PRIVACY" sets privacyCheck to
        /// false. Null data gives an empty consentType, matches no case, and leaves both boxes
        /// unchanged. Any change raises CheckedChange, which re-evaluates the form.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            var consentType = data != null ? data.GetStringExtra("CONSENT") : "";
            if (resultCode == Result.Ok)
            {
                switch (consentType)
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
                switch (consentType)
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
        /// Passes every input, its TextInputLayout, the five password-rule labels and icons, both
        /// spinners, the phone example label and both error labels to the presenter, which sets the
        /// validation messages. The identification text and layout passed are the aliases chosen by
        /// ShowFieldDni.
        /// </summary>
        private void focusChangeEditText()
        {
            try
            {
                CheckInPresenter.Intance.EditTextMessageValidation(this, txtCheckInFirstName, tilCheckInFirstName, txtCheckInFirstSurname, tilCheckInFirstSurname,
                                                         txtCheckInSecondSurname, tilCheckInSecondSurname, userIdentificationText, userIdentificationInput,
                                                         txtCheckInEmail, tilCheckInEmail, txtCheckInPhone, tilCheckInPhone, txtCheckInPassword, tilCheckInPassword,
                                                         txtCheckInReenterPassword, tilCheckInReenterPassword, txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2,
                                                         txtCheckInPasswordCharacters3, txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5, imgCheckInPasswordCharacters,
                                                         imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5,
                                                         userIdentificationSpinner, phoneidentificationspinner, numberPhoneExample, nitErrorMessage, userIdentificationTextB2B2, phoneErrorMessage);
            }
            catch (Exception e)
            {
                Console.WriteLine($"focusChangeEditText Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Passes the current field values through their views, both consent checkboxes and the
        /// Next button to the presenter. It runs on every keystroke, checkbox change and
        /// identification type change.
        /// </summary>
        private void textChangeEditText()
        {
            try
            {
                CheckInPresenter.Intance.TextChangeEditText(this, txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInSecondSurname,
                                                     userIdentificationText, txtCheckInEmail, txtCheckInPhone, txtCheckInPassword,
                                                     txtCheckInReenterPassword, btnCheckInNext, termsAndConditionCheck, privacyCheck,
                                                     userIdentificationSpinner, phoneidentificationspinner, tilCheckInReenterPassword, userIdentificationTextB2B2);
            }
            catch (Exception e)
            {
                Console.WriteLine($"textChangeEditText Exception : " + e.Message);
            }
        }

        #region FIELD_SPINNERS

        /// <summary>
        /// Business mode fills the spinner from the UserIdentification array and personal mode from
        /// UserIdentificationArray. Both use the platform's simple spinner item layouts.
        /// </summary>
        private void LoadUserIdentificationSpinner(MaterialSpinner Spinner)
        {
            try
            {
                var resource = isBusiness ? Resource.Array.UserIdentification : Resource.Array.UserIdentificationArray;
                var adapter = ArrayAdapter.CreateFromResource(this, resource, Android.Resource.Layout.SimpleSpinnerItem);

                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                Spinner.Adapter = adapter;
                // Padding is reset to zero after the adapter is attached.
                Spinner.SetPaddingSafe(0, 0, 0, 0);
            }
            catch (Exception e)
            {
                Console.WriteLine($"LoadUserIdentificationSpinner Exception : " + e.Message);
            }
        }
        private void LoadPhoneIdentificationSpinner(MaterialSpinner Spinner)
        {
            try
            {
                // The phone spinner uses one array for both variants.
                var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.PhonesIdentification, Android.Resource.Layout.SimpleSpinnerItem);

                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                Spinner.Adapter = adapter;
                Spinner.SetPaddingSafe(0, 0, 0, 0);

                // Preselects the item at zero-based index 3, the fourth entry, so the
                // PhonesIdentification array needs at least four items. This spinner has no
                // ItemSelected handler, so the selection triggers no validation.
                Spinner.SetSelection(3);
            }
            catch (Exception e)
            {
                Console.WriteLine($"LoadPhoneIdentificationSpinner Exception : " + e.Message);
            }
        }
        /// <summary>
        /// FindViewById returns null for an id missing from the layout, and that null only surfaces
        /// later when the field is used. A type mismatch throws here, and every lookup after it is
        /// skipped and left null.
        /// </summary>
        private void findViews()
        {
            try
            {
                btnCheckInNext = FindViewById<Button>(Resource.Id.btnCheckInNext);
                txtCheckInFirstName = FindViewById<EditText>(Resource.Id.txtCheckInFirstName);
                txtCheckInFirstSurname = FindViewById<EditText>(Resource.Id.txtCheckInFirstSurname);
                txtCheckInSecondSurname = FindViewById<EditText>(Resource.Id.txtCheckInSecondSurname);
                txtCheckInEmail = FindViewById<EditText>(Resource.Id.txtCheckInEmail);
                txtCheckInPhone = FindViewById<EditText>(Resource.Id.txtCheckInPhone);
                txtCheckInPassword = FindViewById<EditText>(Resource.Id.txtCheckInPassword);
                txtCheckInReenterPassword = FindViewById<EditText>(Resource.Id.txtCheckInReenterPassword);
                // The back control is a LinearLayout found under the btnPrincipalBack id. OnCreate
                // makes it visible and wires it to Finish.
                llBtnBack = FindViewById<LinearLayout>(Resource.Id.btnPrincipalBack);
                tilCheckInFirstName = FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstName);
                tilCheckInFirstSurname = FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstSurname);
                tilCheckInSecondSurname = FindViewById<TextInputLayout>(Resource.Id.tilCheckInSecondSurname);
                tilCheckInEmail = FindViewById<TextInputLayout>(Resource.Id.tilCheckInEmail);
                tilCheckInPhone = FindViewById<TextInputLayout>(Resource.Id.tilCheckInPhone);
                tilCheckInPassword = FindViewById<TextInputLayout>(Resource.Id.tilCheckInPassword);
                tilCheckInReenterPassword = FindViewById<TextInputLayout>(Resource.Id.tilCheckInReenterPassword);
                // The title label is found under the lblTitle id. OnCreate sets it to the business
                // or create-account string.
                lblNameActivity = FindViewById<TextView>(Resource.Id.lblTitle);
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
                userIdentificationSpinnerB2C = FindViewById<MaterialSpinner>(Resource.Id.userIdentificationSpinnerB2C);
                userIdentificationSpinnerB2B = FindViewById<MaterialSpinner>(Resource.Id.userIdentificationSpinnerB2B);
                userIdentificationInputB2C = FindViewById<TextInputLayout>(Resource.Id.userIdentificationInputB2C);
                userIdentificationInputB2B = FindViewById<TextInputLayout>(Resource.Id.userIdentificationInputB2B);
                userIdentificationTextB2C = FindViewById<EditText>(Resource.Id.userIdentificationTextB2C);
                userIdentificationTextB2B = FindViewById<EditText>(Resource.Id.userIdentificationTextB2B);
                termsAndConditionCheck = FindViewById<CheckBox>(Resource.Id.termsAndConditionCheck);
                termsAndConditionButton = FindViewById<Button>(Resource.Id.termsAndConditionButton);
                privacyCheck = FindViewById<CheckBox>(Resource.Id.privacyCheck);
                privacyButton = FindViewById<Button>(Resource.Id.privacyButton);
                numberPhoneExample = FindViewById<TextView>(Resource.Id.numberPhoneExample);
                nitErrorMessage = FindViewById<TextView>(Resource.Id.nitErrorMessage);
                // Looked up in both variants, unlike the B2C and B2B identification fields that
                // are later aliased.
                userIdentificationTextB2B2 = FindViewById<EditText>(Resource.Id.userIdentificationTextB2B2);
                phoneidentificationspinner = FindViewById<MaterialSpinner>(Resource.Id.phoneIdentificationSpinner);
                relativeLayoutB2C = FindViewById<RelativeLayout>(Resource.Id.relativeLayoutB2C);
                relativeLayoutB2B = FindViewById<RelativeLayout>(Resource.Id.relativeLayoutB2B);
                phoneErrorMessage = FindViewById<TextView>(Resource.Id.phoneErrorMessage);
            }
            catch (Exception e)
            {
                Console.WriteLine($"findViews Exception : " + e.Message);
            }

        }
        #endregion

        #region ACTION
        /// <summary>
        /// Handles the Done action only. It hides the keyboard and clears focus from the re-entered
        /// password field, which raises FocusChange and so runs full validation, then returns true
        /// to consume the event. Any other action returns false and is left to default handling.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(this, txtCheckInReenterPassword);
                txtCheckInReenterPassword.ClearFocus();
                handled = true;
            }
            return handled;
        }
        #endregion
        #region BUSINESS
        /// <summary>
        /// Called once from OnCreate, after GetExtras. The business branch shows the second surname
        /// field and sets company-specific hints. The personal branch hides that field and restores
        /// the personal hints.
        /// </summary>
        public void SwitchBusiness()
        {
            try
            {
                if (isBusiness)
                {
                    ShowBusiness();
                }
                else
                {
                    HideBusiness();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"SwitchBusiness Exception : " + e.Message);
            }
         }

        public void ShowBusiness()
        {
            try
            {
                // Only business mode shows the second surname field. Its TextChanged handler still
                // runs in both modes.
                tilCheckInSecondSurname.Visibility = ViewStates.Visible;

                tilCheckInFirstName.Hint = Resources.GetString(Resource.String.StringCheckInNameEmpresa);
                tilCheckInFirstSurname.Hint = Resources.GetString(Resource.String.StringCheckInLastNameEmpresa);
            }
            catch (Exception e)
            {
                Console.WriteLine($"ShowBusiness Exception : " + e.Message);
            }
        }

        public void HideBusiness()
        {
            try
            {
                // Gone removes the field from the layout, so no empty space is left where it was.
                tilCheckInSecondSurname.Visibility = ViewStates.Gone;
                tilCheckInFirstName.Hint = Resources.GetString(Resource.String.StringCheckInFirstName);
                tilCheckInFirstSurname.Hint = Resources.GetString(Resource.String.StringCheckInFirstSurname);
            }
            catch (Exception e)
            {
                Console.WriteLine($"HideBusiness Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Extras.GetBoolean returns false when the key is absent. If there are no extras at all,
        /// the exception is caught and isBusiness stays false, which gives the personal variant.
        /// </summary>
        private void GetExtras()
        {

            try
            {
                isBusiness = Intent.Extras.GetBoolean(EXTRA_REGISTER_SELECT);
            }
            catch (Exception e)
            {
                Console.WriteLine($"GetExtras Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Chooses which identification block is shown and which copies the aliased fields point
        /// at. The rest of OnCreate depends on that choice.
        /// </summary>
        private void ShowFieldDni()
        {
            try
            {
                if (isBusiness)
                {
                    ShowInputDniB2B();
                }
                else
                {
                    HideInputDniB2B();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"ShowFieldDni Exception : " + e.Message);
            }
        }

        /// <summary>
        /// The three alias assignments come first, so the later handlers and presenter calls act on
        /// the B2B views. The B2C block is then hidden with Gone, so only one identification block
        /// shows or takes space.
        /// </summary>
        private void ShowInputDniB2B()
        {
            try
            {
                userIdentificationSpinner = userIdentificationSpinnerB2B;
                userIdentificationInput = userIdentificationInputB2B;
                userIdentificationText = userIdentificationTextB2B;

                relativeLayoutB2B.Visibility = ViewStates.Visible;
                userIdentificationSpinnerB2B.Visibility = ViewStates.Visible;
                userIdentificationTextB2B.Visibility = ViewStates.Visible;
                userIdentificationInputB2B.Visibility = ViewStates.Visible;

                relativeLayoutB2C.Visibility = ViewStates.Gone;
                userIdentificationSpinnerB2C.Visibility = ViewStates.Gone;
                userIdentificationTextB2C.Visibility = ViewStates.Gone;
                userIdentificationInputB2C.Visibility = ViewStates.Gone;
            }
            catch (Exception e)
            {
                Console.WriteLine($"ShowInputDniB2B Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Mirror of ShowInputDniB2B for the personal variant: the aliases point at the B2C views,
        /// the B2B block is hidden, and the B2C block is made visible.
        /// </summary>
        private void HideInputDniB2B()
        {
            try
            {
                userIdentificationSpinner = userIdentificationSpinnerB2C;
                userIdentificationInput = userIdentificationInputB2C;
                userIdentificationText = userIdentificationTextB2C;

                relativeLayoutB2B.Visibility = ViewStates.Gone;
                userIdentificationSpinnerB2B.Visibility = ViewStates.Gone;
                userIdentificationTextB2B.Visibility = ViewStates.Gone;
                userIdentificationInputB2B.Visibility = ViewStates.Gone;

                relativeLayoutB2C.Visibility = ViewStates.Visible;
                userIdentificationSpinnerB2C.Visibility = ViewStates.Visible;
                userIdentificationTextB2C.Visibility = ViewStates.Visible;
                userIdentificationInputB2C.Visibility = ViewStates.Visible;
            }
            catch (Exception e)
            {
                Console.WriteLine($"HideInputDniB2B Exception : " + e.Message);
            }
        }


        #endregion
    }
}
