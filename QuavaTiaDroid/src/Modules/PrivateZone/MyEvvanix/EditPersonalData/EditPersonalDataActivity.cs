/*
 * Shows the stored user profile in an editable form, checks the fields as the user types, and
 * sends the edited profile to EditPersonalDataPresenter. OnCreate finds the views, wires the
 * handlers, builds the loading dialog and presenter, then asks the presenter for the cached
 * session, which calls back into SetViewData to fill the fields. The text handlers and the
 * presenter's SetButtonStatus both write the save button's Enabled state, so whichever ran last
 * wins. On save, ValidateAndSaveData copies the field texts into a SetProfileBody, and the
 * presenter then drives ShowLoading, HideLoading, ShowErrorMessage and NavigateBack while the
 * request runs.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Data.models.Request.User.Update;
using Data.models.Response.User.Retrieve;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using System;
using System.Text.RegularExpressions;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.EditPersonalData
{
    /// <summary>
    /// Rotation is locked to portrait and orientation changes are handled in place, so typed field
    /// values are not lost to recreation.
    /// </summary>
    [Activity(Label = "EditPersonalDataActivity", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditPersonalDataActivity : BaseActivity, IEditPersonalDataView
    {
        /// <summary>
        /// Created in OnCreate before SetLocalData; the presenter keeps only a weak reference back
        /// to this activity.
        /// </summary>
        private EditPersonalDataPresenter presenter;

        #region Controls
        private LinearLayout backLinearLayout;
        private TextView titleTextView;
        private TextInputEditText email;
        private TextInputEditText firstName;
        private TextInputEditText secondName;
        private TextInputEditText lastName;
        private TextInputEditText secondLastName;
        private TextInputEditText celNumber;
        private TextInputEditText housePhoneNumber;
        private TextInputEditText documentNumber;
        private TextInputEditText documentType;
        private TextInputLayout cellNumberInputLayout;
        private TextInputLayout firstNameInputLayout;
        private TextInputLayout lastNameInputLayout;
        private TextInputLayout emailInputLayout;
        private TextInputLayout housePhoneNumberLayout;
        private Button saveAndValidateData;
        /// <summary>
        /// Built in OnCreate; ShowLoading or HideLoading called before that would dereference null.
        /// </summary>
        private LoadingDialog loadingDialog;
        #endregion

        public override int ProvideLayoutId() => Resource.Layout.activity_editpersonaldata;

        /// <summary>
        /// Views must be found before events are wired, and the presenter created before
        /// SetLocalData uses it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());

            FindViews();

            SetToolbar();

            LoadToolbar();

            SetFieldsEvents();

            // The dialog exists before the presenter, so any presenter callback to ShowLoading
            // finds it.
            loadingDialog = new LoadingDialog(this);

            presenter = new EditPersonalDataPresenter(this);

            // Filling the fields fires their TextChanged handlers, so the save button state
            // reflects the loaded data.
            SetLocalData();
        }

        private void SetFieldsEvents()
        {
            // The presenter answers by calling NavigateBack, which finishes the activity.
            backLinearLayout.Click += (a, b) =>
            {
                presenter.OnClickedBackButton();
            };

            // Clicks only reach this while the button is enabled, so whichever handler last set
            // Enabled decides whether a save can start.
            saveAndValidateData.Click += (a, b) =>
            {
                ValidateAndSaveData();
            };

            // Each field's handler sets the save button from that field alone, so the last edited
            // field decides the button until ValidateFields runs on focus loss.
            firstName.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                // Only the ErrorEnabled flag is toggled here; no Error text is set for this field.
                if (string.IsNullOrEmpty(firstName.Text))
                {
                    firstNameInputLayout.ErrorEnabled = true;
                    saveAndValidateData.Enabled = false;
                }
                else
                {
                    firstNameInputLayout.ErrorEnabled = false;
                    saveAndValidateData.Enabled = true;
                }
            };

            lastName.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                if (string.IsNullOrEmpty(lastName.Text))
                {
                    lastNameInputLayout.ErrorEnabled = true;
                    saveAndValidateData.Enabled = false;
                }
                else
                {
                    lastNameInputLayout.ErrorEnabled = false;
                    saveAndValidateData.Enabled = true;
                }
            };

            email.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

                // Null text is tested as "", which cannot match, so an empty email shows the
                // format error.
                if (!regex.Match(email.Text ?? "").Success)
                {
                    emailInputLayout.ErrorEnabled = true;
                    emailInputLayout.Error = Resources.GetString(Resource.String.error_email_validation);
                    saveAndValidateData.Enabled = false;
                }
                else
                {
                    if (string.IsNullOrEmpty(email.Text))
                    {
                        emailInputLayout.ErrorEnabled = true;
                        saveAndValidateData.Enabled = false;
                    }
                    else
                    {
                        emailInputLayout.ErrorEnabled = false;
                        saveAndValidateData.Enabled = true;
                    }
                }
            };

            celNumber.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                // Mobile number must start with 3 and contain only digits; the length rule below
                // requires at least 10 characters.
                Regex regex = new Regex(@"^[3][0-9]*$");
                // Empty text fails this pattern too, so it shows the initial-character error. For
                // example, "6012345" fails here, "300123" passes here but fails the length check,
                // and "3001234567" enables the button.
                if (!regex.Match(celNumber.Text ?? "").Success)
                {
                    cellNumberInputLayout.ErrorEnabled = true;
                    cellNumberInputLayout.Error = Resources.GetString(Resource.String.error_cellphone_initial_character);
                    saveAndValidateData.Enabled = false;
                }
                else
                {
                    // Counts the characters of the field's current text.
                    if (celNumber.Length() < 10)
                    {
                        cellNumberInputLayout.ErrorEnabled = true;
                        cellNumberInputLayout.Error = Resources.GetString(Resource.String.error_cellphone_length);
                        saveAndValidateData.Enabled = false;
                    }
                    else
                    {
                        cellNumberInputLayout.ErrorEnabled = false;
                        saveAndValidateData.Enabled = true;
                    }
                }
            };

            housePhoneNumber.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                // Home phone needs at least 7 characters; an empty field fails this too.
                if (housePhoneNumber.Length() < 7)
                {
                    housePhoneNumberLayout.ErrorEnabled = true;
                    housePhoneNumberLayout.Error = Resources.GetString(Resource.String.error_homephone_length);
                    saveAndValidateData.Enabled = false;
                }
                else
                {
                    housePhoneNumberLayout.ErrorEnabled = false;
                    saveAndValidateData.Enabled = true;
                }
            };

            // Losing focus re-checks all four required fields together, overriding the
            // single-field results above.
            firstName.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                // Home phone has no focus handler, and ValidateFields ignores it. After a focus
                // change, the button reflects only the four presence checks, even if the
                // home-phone length error is still showing.
                var hasFocus = e.HasFocus;
                if (!hasFocus)
                {
                    ValidateFields();
                }
            };

            lastName.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                var hasFocus = e.HasFocus;
                if (!hasFocus)
                {
                    ValidateFields();
                }
            };

            email.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                var hasFocus = e.HasFocus;
                if (!hasFocus)
                {
                    ValidateFields();
                }
            };

            celNumber.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                var hasFocus = e.HasFocus;
                if (!hasFocus)
                {
                    ValidateFields();
                }
            };

        }

        private void FindViews()
        {
            // Every later access assumes these IDs exist in activity_editpersonaldata; a missing
            // ID leaves its field null.
            email = FindViewById<TextInputEditText>(Resource.Id.emailTextInputEditText);
            firstName = FindViewById<TextInputEditText>(Resource.Id.firstNameTextInputEditText);
            secondName = FindViewById<TextInputEditText>(Resource.Id.secondNameTextInputEditText);
            lastName = FindViewById<TextInputEditText>(Resource.Id.lastNameTextInputEditText);
            secondLastName = FindViewById<TextInputEditText>(Resource.Id.secondLastNameTextInputEditText);
            celNumber = FindViewById<TextInputEditText>(Resource.Id.celNumberTextInputEditText);
            housePhoneNumber = FindViewById<TextInputEditText>(Resource.Id.housePhoneNumberTextInputEditText);
            documentNumber = FindViewById<TextInputEditText>(Resource.Id.documentNumberTextInputEditText);
            documentType = FindViewById<TextInputEditText>(Resource.Id.documentTypeTextInputEditText);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.appbarLayout_body_title);
            saveAndValidateData = FindViewById<Button>(Resource.Id.saveAndValidateDataButton);
            cellNumberInputLayout = FindViewById<TextInputLayout>(Resource.Id.celNumberTextInputLayout);
            firstNameInputLayout = FindViewById<TextInputLayout>(Resource.Id.firstNameTextInputLayout);
            emailInputLayout = FindViewById<TextInputLayout>(Resource.Id.emailTextInputLayout);
            lastNameInputLayout = FindViewById<TextInputLayout>(Resource.Id.lastNameTextInputLayout);
            housePhoneNumberLayout = FindViewById<TextInputLayout>(Resource.Id.housePhoneNumberTextInputLayout);
        }

        private void SetToolbar()
        {
            // The header title comes from string resources, not from the activity Label.
            titleTextView.Text = Resources.GetString(Resource.String.edit_personal_data_header_title);
        }

        private void LoadToolbar()
        {
            // Makes the back control visible; SetFieldsEvents wires its click handler.
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void NavigateBack()
        {
            // The presenter calls this on a back click and after a successful save, once the
            // profile has been fetched again.
            Finish();
        }

        public void ShowLoading()
        {
            // Called by the presenter before the SetProfile request starts.
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            // Called by the presenter after every path of the request, including the early return
            // on a handled response.
            loadingDialog.HideDialog();
        }

        public void SetLocalData()
        {
            // The presenter reads the first stored UserSession and calls SetViewData only if one
            // exists.
            presenter.SetLocalData();
        }

        public void SetViewData(GetProfileBody userData, string document)
        {
            // Null or empty values become "", so the TextChanged handlers never see null from
            // here. The fields fire their handlers in the order email, first name, last name,
            // cell, home phone, so the home-phone length check sets the button last. For example,
            // a 7-digit home phone leaves the button enabled even when the email is invalid.
            email.Text = string.IsNullOrEmpty(userData.Email) ? string.Empty : userData.Email;
            firstName.Text = string.IsNullOrEmpty(userData.Nombre) ? string.Empty : userData.Nombre;
            secondName.Text = string.IsNullOrEmpty(userData.SegundoNombre) ? string.Empty : userData.SegundoNombre;
            lastName.Text = string.IsNullOrEmpty(userData.ApellidoPaterno) ? string.Empty : userData.ApellidoPaterno;
            secondLastName.Text = string.IsNullOrEmpty(userData.ApellidoMaterno) ? string.Empty : userData.ApellidoMaterno;
            celNumber.Text = string.IsNullOrEmpty(userData.TelefonoPrincipal) ? string.Empty : userData.TelefonoPrincipal;
            // Keeps only the last 7 characters of a longer home phone, e.g. "6012345678" shows
            // "2345678".
            housePhoneNumber.Text = string.IsNullOrEmpty(userData.TelefonoSecundario) ? string.Empty
                : userData.TelefonoSecundario.Length > 7 ? userData.TelefonoSecundario.Substring(userData.TelefonoSecundario.Length - 7) : userData.TelefonoSecundario;
            // Document number and type have no handlers, so setting them does not change the
            // button state.
            documentNumber.Text = string.IsNullOrEmpty(userData.NumeroDocumentoIdentidad) ? string.Empty : userData.NumeroDocumentoIdentidad;
            documentType.Text = string.IsNullOrEmpty(document) ? string.Empty : document;
        }

        public void ValidateAndSaveData()
        {
            // Marketing and communication consents are always sent as false. A document number of
            // exactly 7 characters gets a "1" prefix, so "1234567" is sent as "11234567". Other
            // lengths are sent unchanged.
            SetProfileBody userData = new SetProfileBody()
            {
                Nombre = firstName.Text,
                SegundoNombre = secondName.Text,
                ApellidoPaterno = lastName.Text,
                ApellidoMaterno = secondLastName.Text,
                TelefonoPrincipal = celNumber.Text,
                TelefonoSecundario = housePhoneNumber.Text,
                Email = email.Text,
                NumeroDocumentoUsuario = documentNumber.Text.Length == 7 ? $"1{documentNumber.Text}" : documentNumber.Text,
                ConsentimientoMarketing = false,
                ComunicacionPorSms = false,
                ComunicacionPorEmail = false
            };

            // The presenter adds the session username and the evvanixID, then starts the request
            // without awaiting it.
            presenter.ValidateAndSaveData(userData);
        }

        public void ShowErrorMessage(string message)
        {
            // The dialog is created before its message and button are set. Its single "Aceptar"
            // button only dismisses it.
            var builder = new AlertDialog.Builder(this);
            var alert = builder.Create();
            alert.SetMessage(message);
            alert.SetButton("Aceptar", (c, ev) =>
            {
                alert.Dismiss();
            });
            alert.Show();
        }

        public void SetButtonStatus(bool status)
        {
            // Called by the presenter's ValidateFields with the result of its presence check.
            saveAndValidateData.Enabled = status;
        }

        public void ValidateFields()
        {
            // Raw texts are passed as they are; the presenter tests only that each is non-empty
            // and answers through SetButtonStatus.
            presenter.ValidateFields(firstName.Text, lastName.Text, email.Text, celNumber.Text);
        }
    }
}
