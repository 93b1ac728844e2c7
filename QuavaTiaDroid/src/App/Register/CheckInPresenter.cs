/*
 * Validates an Android sign-up form and then registers the user with a chain of remote calls.
 * EditTextMessageValidation runs one check per field, and each check writes only that field's
 * error views. TextChangeEditText runs the same rules again as a single gate that enables or
 * disables the next button. ClickToRegisterNext stores the typed values in DataManager, looks up
 * existing accounts by e-mail and by phone, and, when both lookups come back empty, sends an OTP,
 * creates the account, sets the profile, changes the status and opens the verification screen.
 * CreateNewAccountBodyUniqueId reads the document number, e-mail, password and phone back from
 * DataManager, so those must be set before it is called.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.Core.Content;
using Bussiness.Facade;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Request.User.Create;
using Data.models.Request.User.Update;
using Data.models.Response.User.Create;
using Data.services.Result;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Firebase;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Plugin.Connectivity;
using static Common.functions.CommonsConstantsCO;

namespace QuavaTia.Droid.App.Register
{
    public class CheckInPresenter
    {
        /// <summary>
        /// Backing field for the shared presenter. The class keeps no other fields, so one instance
        /// can serve every call without state carrying over between screens.
        /// </summary>
        private static CheckInPresenter instance = null;

        /// <summary>
        /// Builds the presenter on first read and returns that same instance on every later read.
        /// </summary>
        public static CheckInPresenter Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CheckInPresenter();
                }

                return instance;
            }
        }
        /// <summary>
        /// Runs every field check in form order. Each check reads one field's text and updates only
        /// that field's error views, so one failing field never stops the others from being
        /// checked. The confirmation check is given the password text as well, so it compares both
        /// boxes as they are at this moment.
        /// </summary>
        public void EditTextMessageValidation(Activity activity, EditText txtCheckInFirstName, TextInputLayout tilCheckInFirstName,
            EditText txtCheckInFirstSurname, TextInputLayout tilCheckInFirstSurname,
            EditText txtCheckInSecondSurname, TextInputLayout tilCheckInSecondSurname,
            EditText txtUserIdentification, TextInputLayout tilCheckUserIdentification,
            EditText txtCheckInEmail, TextInputLayout tilCheckInEmail,
            EditText txtCheckInPhone, TextInputLayout tilCheckInPhone,
            EditText txtCheckInPassword, TextInputLayout tilCheckInPassword, EditText txtCheckInReenterPassword, TextInputLayout tilCheckInReenterPassword,
            TextView txtCheckInPasswordCharacters, TextView txtCheckInPasswordCharacters2, TextView txtCheckInPasswordCharacters3, TextView txtCheckInPasswordCharacters4, TextView txtCheckInPasswordCharacters5,
            ImageView imgCheckInPasswordCharacters, ImageView imgCheckInPasswordCharacters2, ImageView imgCheckInPasswordCharacters3, ImageView imgCheckInPasswordCharacters4, ImageView imgCheckInPasswordCharacters5,
            MaterialSpinner identificationSpinner,
            MaterialSpinner phoneidentificationspinner,
            TextView numberPhoneExample,
            TextView nitErrorMessage,
            EditText userIdentificationTextB2B2,
            TextView phoneErrorMessage)
        {
            TxtCheckInNameValidate(activity, txtCheckInFirstName.Text, tilCheckInFirstName);
            TxtCheckInSurNameValidate(activity, txtCheckInFirstSurname.Text, tilCheckInFirstSurname);
            TxtCheckInSecondSurnameValidate(activity, txtCheckInSecondSurname.Text, tilCheckInSecondSurname);
            // The identification check gets both the number box and the second box, because the
            // full document number is their joined text.
            TxtCheckUserIdentificationValidate(activity, txtUserIdentification.Text, tilCheckUserIdentification, identificationSpinner, nitErrorMessage, userIdentificationTextB2B2.Text);
            TxtCheckInEmailValidate(activity, txtCheckInEmail.Text, tilCheckInEmail);
            // The phone check needs the prefix spinner, since its selected item is passed to the
            // validator together with the number.
            TxtCheckInPhoneValidate(activity, txtCheckInPhone.Text, tilCheckInPhone, numberPhoneExample, phoneidentificationspinner, phoneErrorMessage);
            TxtCheckInPasswordValidate(activity, txtCheckInPassword.Text, tilCheckInPassword, txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2, txtCheckInPasswordCharacters3, txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5, imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5);
            TxtCheckInReenterPasswordValidate(activity, txtCheckInPassword.Text, txtCheckInReenterPassword.Text, tilCheckInReenterPassword);
        }
        /// <summary>
        /// Flags only a name that is exactly one character long after trimming. An empty field
        /// clears the error, so an untouched field shows nothing. For example, " A " trims to "A",
        /// which has length 1 and shows the error, while "Al" passes. This check sets no upper
        /// length limit.
        /// </summary>
        private void TxtCheckInNameValidate(Activity activity, string txtCheckInFirstName, TextInputLayout tilCheckInFirstName)
        {
            if (txtCheckInFirstName.Trim().Length < 2 && txtCheckInFirstName.Trim().Length > 0)
            {
                tilCheckInFirstName.Error = null;
                tilCheckInFirstName.Error = "Revisa tu nombre, parece que no está correcto.";
                tilCheckInFirstName.ErrorEnabled = true;
                // On failure the error text takes the accent colour, and the else branch sets it
                // back to white so the hidden error leaves no visible colour.
                tilCheckInFirstName.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInFirstName.Error = null;
                tilCheckInFirstName.ErrorEnabled = false;
                tilCheckInFirstName.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }
        }

        /// <summary>
        /// Follows the same one-character rule as the first name, with its own message.
        /// </summary>
        private void TxtCheckInSurNameValidate(Activity activity, string txtCheckInFirstSurname, TextInputLayout tilCheckInFirstSurname)
        {
            if (txtCheckInFirstSurname.Trim().Length < 2 && txtCheckInFirstSurname.Trim().Length > 0)
            {
                tilCheckInFirstSurname.Error = null;
                tilCheckInFirstSurname.Error = "Revisa tu apellido, parece que no está correcto.";
                tilCheckInFirstSurname.ErrorEnabled = true;
                tilCheckInFirstSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInFirstSurname.Error = null;
                tilCheckInFirstSurname.ErrorEnabled = false;
                tilCheckInFirstSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }
        }


        /// <summary>
        /// Applies the same one-character rule to the third name field. TextChangeEditText does not
        /// include this field in its gate, so an empty field here never blocks the next button.
        /// </summary>
        private void TxtCheckInSecondSurnameValidate(Activity activity, string txtCheckInSecondSurname, TextInputLayout tilCheckInSecondSurname)
        {
            if (txtCheckInSecondSurname.Trim().Length < 2 && txtCheckInSecondSurname.Trim().Length > 0)
            {
                tilCheckInSecondSurname.Error = null;
                tilCheckInSecondSurname.Error = "Revisa tu sector industrial, parece que no está correcto.";
                tilCheckInSecondSurname.ErrorEnabled = true;
                tilCheckInSecondSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInSecondSurname.Error = null;
                tilCheckInSecondSurname.ErrorEnabled = false;
                tilCheckInSecondSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }
        }


        /// <summary>
        /// Checks the document number for the type chosen in the spinner. The number is the trimmed
        /// main box joined with the trimmed second box, so "900123456" and "7" become "9001234567".
        /// </summary>
        private void TxtCheckUserIdentificationValidate(Activity activity, string txtCheckUserIdentification, TextInputLayout tilCheckInUserIdentification, MaterialSpinner userIdentificationType, TextView nitErrorMessage, string userIdentificationTextB2B2)
        {
            var textIdentityUser = txtCheckUserIdentification.Trim().ToString();
            var textIdentityComplete = userIdentificationTextB2B2.Trim().ToString();
            var textIdentityCompleteUser = textIdentityUser + textIdentityComplete;
            // When both boxes are empty, the error is hidden with an empty type. That takes the
            // non-NIT branch of hideIdentificationError, so only the layout error is cleared and
            // the separate NIT message view is left as it was.
            if (textIdentityCompleteUser.Length == 0)
            {
                hideIdentificationError(activity, tilCheckInUserIdentification, nitErrorMessage, "");
                return;
            }
            // The spinner item's text picks both the validation rule and the message key. Any type
            // other than the four listed below leaves the message empty, so the error is shown
            // with an empty string.
            string itemSelected = userIdentificationType.SelectedItem.ToString();
            var verifyDocumentType = TransverseUtilitiesAndroid.DocumentNumberIsValidCO(itemSelected, textIdentityCompleteUser);
            if (!verifyDocumentType)
            {
                string message = "";
                switch (itemSelected)
                {
                    case "CE":
                        message = activity.Resources.GetString(Resource.String.CE_ValidationError);
                        break;
                    case "CC":
                        message = activity.Resources.GetString(Resource.String.document_ValidationError);
                        break;
                    case "NUIP":
                        message = activity.Resources.GetString(Resource.String.NUI_ValidationError);
                        break;
                    case "NIT":
                        message = activity.Resources.GetString(Resource.String.NIT_ValidationError);
                        break;
                }
                // Passing the type lets the error go to the separate text view for NIT and to the
                // input layout for every other type.
                showIdentificationError(activity, tilCheckInUserIdentification, message, nitErrorMessage, itemSelected);
            }
            else
            {
                hideIdentificationError(activity, tilCheckInUserIdentification, nitErrorMessage, itemSelected);
            }
        }


        /// <summary>
        /// Shows an identification error in one of two places: a dedicated text view for NIT, or
        /// the input layout's built-in error for the other types.
        /// </summary>
        private void showIdentificationError(Android.Content.Context context, TextInputLayout tilCheckInUserIdentification, string message, TextView nitErrorMessage, string itemSelected)
        {
            // The literal is placed first, so a null selection compares as false and takes the
            // layout branch instead of throwing.
            if ("NIT".Equals(itemSelected))
            {
                nitErrorMessage.Text = message;
                nitErrorMessage.SetTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.evvanix_font));
                nitErrorMessage.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                tilCheckInUserIdentification.Error = null;
                tilCheckInUserIdentification.Error = message;
                tilCheckInUserIdentification.ErrorEnabled = true;
                tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.evvanix_font));

            }
        }

        /// <summary>
        /// Reverses showIdentificationError in the same place that the current type uses. Gone
        /// frees the NIT view's space. The place used by the other type is not touched here;
        /// userIdentificationChanged clears the layout error when the type changes.
        /// </summary>
        private void hideIdentificationError(Android.Content.Context context, TextInputLayout tilCheckInUserIdentification, TextView nitErrorMessage, string itemSelected)
        {
            if ("NIT".Equals(itemSelected))
            {
                nitErrorMessage.Text = "";
                nitErrorMessage.SetTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.white));
                nitErrorMessage.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                tilCheckInUserIdentification.Error = null;
                tilCheckInUserIdentification.ErrorEnabled = false;
                tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.white));
            }

        }

        /// <summary>
        /// The example line and the error line swap in the same spot. A valid number or an empty
        /// box shows the example and hides the error; anything else hides the example and shows the
        /// message. The validator runs before the empty test, so it is called even on an empty box.
        /// </summary>
        private void TxtCheckInPhoneValidate(Activity activity, string txtCheckInPhone, TextInputLayout tilCheckInPhone, TextView numberPhoneExample, MaterialSpinner phoneidentificationspinner, TextView phoneErrorMessage)
        {
            if (TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtCheckInPhone, phoneidentificationspinner.SelectedItem.ToString()) || txtCheckInPhone.Trim().Length == 0)
            {
                numberPhoneExample.Visibility = Android.Views.ViewStates.Visible;
                phoneErrorMessage.Text = "";
                phoneErrorMessage.SetTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
                phoneErrorMessage.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                numberPhoneExample.Visibility = Android.Views.ViewStates.Gone;
                phoneErrorMessage.Text = "Revisa el formato del número Ej: +573001234567";
                phoneErrorMessage.SetTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
                phoneErrorMessage.Visibility = Android.Views.ViewStates.Visible;
            }
        }

        /// <summary>
        /// Shows the error only when the box is not empty and ValidateEmail rejects the text. An
        /// empty box clears the error, so untouched fields stay quiet.
        /// </summary>
        private void TxtCheckInEmailValidate(Activity activity, string txtCheckInEmail, TextInputLayout tilCheckInEmail)
        {
            if (!TransverseUtilitiesAndroid.ValidateEmail(txtCheckInEmail) && txtCheckInEmail.Trim().Length > 0)
            {
                tilCheckInEmail.Error = null;
                tilCheckInEmail.Error = "Revisa tu correo, parece que no está correcto.";
                tilCheckInEmail.ErrorEnabled = true;
                tilCheckInEmail.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInEmail.Error = null;
                tilCheckInEmail.ErrorEnabled = false;
                tilCheckInEmail.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }
        }
        /// <summary>
        /// Updates both the password error text and five indicator rows: length, uppercase,
        /// lowercase, number and symbol, in that order of the row parameters.
        /// </summary>
        private void TxtCheckInPasswordValidate(Activity activity, string txtCheckInPassword, TextInputLayout tilCheckInPassword, TextView txtCheckInPasswordCharacters, TextView txtCheckInPasswordCharacters2, TextView txtCheckInPasswordCharacters3, TextView txtCheckInPasswordCharacters4, TextView txtCheckInPasswordCharacters5, ImageView imgCheckInPasswordCharacters, ImageView imgCheckInPasswordCharacters2, ImageView imgCheckInPasswordCharacters3, ImageView imgCheckInPasswordCharacters4, ImageView imgCheckInPasswordCharacters5)
        {
            txtCheckInPasswordCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
            imgCheckInPasswordCharacters.SetImageResource(Resource.Drawable.ic_error_no);
            txtCheckInPasswordCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
            imgCheckInPasswordCharacters2.SetImageResource(Resource.Drawable.ic_error_no);
            txtCheckInPasswordCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
            imgCheckInPasswordCharacters3.SetImageResource(Resource.Drawable.ic_error_no);
            txtCheckInPasswordCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
            imgCheckInPasswordCharacters4.SetImageResource(Resource.Drawable.ic_error_no);
            txtCheckInPasswordCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
            imgCheckInPasswordCharacters5.SetImageResource(Resource.Drawable.ic_error_no);

            // The four character-class flags are computed once and used both to pick the error
            // message and to colour the indicator rows below.
            bool hasUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(txtCheckInPassword);
            bool hasLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(txtCheckInPassword);
            bool hasNumber = TransverseUtilitiesAndroid.ValidNumberPass(txtCheckInPassword);
            bool hasSymbol = TransverseUtilitiesAndroid.ValidSpecialChar(txtCheckInPassword);

            // A trimmed length of 1 to 7 shows only the minimum-length message, which takes
            // priority over every class message. Otherwise the first missing class is reported,
            // checked in the order uppercase, lowercase, number, symbol, so only one message shows
            // at a time. For example, "abcdefgh" reports the missing uppercase, and "Abcdefg1"
            // reports the missing symbol.
            if (txtCheckInPassword.Trim().Length < 8 && txtCheckInPassword.Trim().Length > 0)
            {
                tilCheckInPassword.Error = "\nTu contraseña debe tener mínimo 8 caracteres.";
                tilCheckInPassword.ErrorEnabled = true;
                tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInPassword.Error = "";
                tilCheckInPassword.ErrorEnabled = false;
                tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));

                if (!hasUpperCase)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos una mayúscula.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
                }
                else if (!hasLowerCase)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos una minúscula.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
                }
                else if (!hasNumber)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos un número.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
                }
                else if (!hasSymbol)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos un símbolo.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
                }
                else
                {
                    tilCheckInPassword.Error = "";
                    tilCheckInPassword.ErrorEnabled = false;
                    tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
                }
                // An empty box skips the length branch, because 0 is not greater than 0, and then
                // fails every class test above. This block clears the error just set, so an
                // untouched field shows none.
                if (txtCheckInPassword.Trim().Length == 0)
                {
                    tilCheckInPassword.Error = "";
                    tilCheckInPassword.ErrorEnabled = false;
                    tilCheckInPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
                }
            }


            // The length row turns green only for 8 to 30 trimmed characters. Longer input puts
            // the row back to the unmet look, while the error text above sets no upper limit.
            if (txtCheckInPassword.Trim().Length >= 8 && txtCheckInPassword.Trim().Length <= 30)
            {
                txtCheckInPasswordCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanix_green));
                imgCheckInPasswordCharacters.SetImageResource(Resource.Drawable.ic_alert_saving);
            }
            else
            {
                txtCheckInPasswordCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                imgCheckInPasswordCharacters.SetImageResource(Resource.Drawable.ic_error_no);
            }

            // Each class row follows its own flag regardless of length, so rows can turn green
            // while the password is still shorter than 8 characters.
            if (!hasUpperCase)
            {
                txtCheckInPasswordCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                imgCheckInPasswordCharacters2.SetImageResource(Resource.Drawable.ic_error_no);

            }
            else
            {
                txtCheckInPasswordCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanix_green));
                imgCheckInPasswordCharacters2.SetImageResource(Resource.Drawable.ic_alert_saving);
            }

            if (!hasLowerCase)
            {
                txtCheckInPasswordCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                imgCheckInPasswordCharacters3.SetImageResource(Resource.Drawable.ic_error_no);

            }
            else
            {
                txtCheckInPasswordCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanix_green));
                imgCheckInPasswordCharacters3.SetImageResource(Resource.Drawable.ic_alert_saving);
            }

            if (!hasNumber)
            {
                txtCheckInPasswordCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                imgCheckInPasswordCharacters4.SetImageResource(Resource.Drawable.ic_error_no);

            }
            else
            {
                txtCheckInPasswordCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanix_green));
                imgCheckInPasswordCharacters4.SetImageResource(Resource.Drawable.ic_alert_saving);
            }

            if (!hasSymbol)
            {
                txtCheckInPasswordCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.white));
                imgCheckInPasswordCharacters5.SetImageResource(Resource.Drawable.ic_error_no);
            }
            else
            {
                txtCheckInPasswordCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.evvanix_green));
                imgCheckInPasswordCharacters5.SetImageResource(Resource.Drawable.ic_alert_saving);
            }
        }


        /// <summary>
        /// Compares the untrimmed texts with exact, case-sensitive equality, so "Abc$1234" and
        /// "Abc$1234 " differ. The error shows only when the confirmation trims to something
        /// non-empty.
        /// </summary>
        private void TxtCheckInReenterPasswordValidate(Activity activity, string txtCheckInPassword, string txtCheckInReenterPassword, TextInputLayout tilCheckInReenterPassword)
        {
            if (!txtCheckInReenterPassword.Equals(txtCheckInPassword) && txtCheckInReenterPassword.Trim().Length > 0)
            {
                tilCheckInReenterPassword.Error = null;
                tilCheckInReenterPassword.Error = "\nDebes ingresar la misma contraseña.";
                tilCheckInReenterPassword.ErrorEnabled = true;
                tilCheckInReenterPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInReenterPassword.Error = null;
                tilCheckInReenterPassword.ErrorEnabled = false;
                tilCheckInReenterPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }
        }

        /// <summary>
        /// Sets the keyboard of the number field for the document type just chosen: letters and
        /// digits for a CE, digits for the other types. The error of the previous type is cleared;
        /// the caller then runs the field checks again.
        /// </summary>
        public void userIdentificationChanged(Activity activity, MaterialSpinner userIdentificationSpinner, EditText userIdentificationText, TextInputLayout userIdentificationInput)
        {
            // The null-conditional gives null when nothing is selected, which picks the numeric
            // keyboard. Only "CE" gets the text class, which allows letters.
            string itemSelected = userIdentificationSpinner.SelectedItem?.ToString();
            userIdentificationText.InputType = "CE".Equals(itemSelected) ? Android.Text.InputTypes.ClassText : Android.Text.InputTypes.ClassNumber;
            // Clears only the layout error. A NIT message in its own text view stays until the
            // next identification check hides it.
            userIdentificationInput.Error = null;
            userIdentificationInput.ErrorEnabled = false;
        }

        /// <summary>
        /// Recomputes the whole form on each call and enables the next button only when every rule
        /// passes and both checkboxes are ticked. It also refreshes the confirmation error, using
        /// the raw length, so a confirmation made only of spaces is flagged here but not by
        /// TxtCheckInReenterPasswordValidate.
        /// </summary>
        public void TextChangeEditText(Activity activity,
            EditText txtCheckInFirstName, EditText txtCheckInFirstSurname, EditText txtCheckInSecondSurname, EditText txtCheckInUserIdentification, EditText txtCheckInEmail,
            EditText txtCheckInPhone, EditText txtCheckInPassword, EditText txtCheckInReenterPassword,
            Button btnCheckInNext, CheckBox termsAnCondition, CheckBox privacy, MaterialSpinner userIdentificationType,
            MaterialSpinner phoneidentificationspinner, TextInputLayout tilCheckInReenterPassword,
            EditText userIdentificationTextB2B2)
        {
            bool hasUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(txtCheckInPassword.Text);
            bool hasLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(txtCheckInPassword.Text);
            bool hasNumber = TransverseUtilitiesAndroid.ValidNumberPass(txtCheckInPassword.Text);
            bool hasSymbol = TransverseUtilitiesAndroid.ValidSpecialChar(txtCheckInPassword.Text);
            // Exact, case-sensitive match between the two password boxes. The same comparison
            // appears again inside the gate below.
            bool passwordsMatch = txtCheckInReenterPassword.Text.Equals(txtCheckInPassword.Text);

            if (!passwordsMatch && txtCheckInReenterPassword.Text.Length != 0)
            {
                tilCheckInReenterPassword.Error = "\nDebes ingresar la misma contraseña.";
                tilCheckInReenterPassword.ErrorEnabled = true;
                tilCheckInReenterPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanix_font));
            }
            else
            {
                tilCheckInReenterPassword.Error = "";
                tilCheckInReenterPassword.ErrorEnabled = false;
                tilCheckInReenterPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.white));
            }

            // The identification texts are joined without trimming here, unlike in the per-field
            // check, so any surrounding spaces reach DocumentNumberIsValidCO.
            var textIdentityUser = txtCheckInUserIdentification.Text;
            var textIdentityComplete = userIdentificationTextB2B2.Text;
            var textIdentityCompleteUser = textIdentityUser + textIdentityComplete;
            string itemSelected = userIdentificationType.SelectedItem.ToString();
            // The conditions are joined with &&, so evaluation stops at the first failure and
            // later validators are not called. Empty names fail here even though the message
            // checks show no error for them. The password needs at least 8 trimmed characters,
            // with no 30-character cap, plus all four character classes.
            if (txtCheckInFirstName.Text.Trim().Length >= 2 &&
                txtCheckInFirstSurname.Text.Trim().Length >= 2
                &&
                (TransverseUtilitiesAndroid.DocumentNumberIsValidCO(itemSelected, textIdentityCompleteUser)) &&
                TransverseUtilitiesAndroid.ValidateEmail(txtCheckInEmail.Text)
                &&
                TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtCheckInPhone.Text, phoneidentificationspinner.SelectedItem.ToString())
                && txtCheckInPassword.Text.Trim().Length >= 8 && hasUpperCase == true
                && hasLowerCase == true && hasNumber == true && hasSymbol == true && passwordsMatch == true && txtCheckInReenterPassword.Text.Equals(txtCheckInPassword.Text) && termsAnCondition.Checked == true && privacy.Checked == true)
            {
                enableNextButton(activity, btnCheckInNext);
            }
            else
            {
                disableNextButton(activity, btnCheckInNext);
            }
        }

        /// <summary>
        /// Sets the background, text colour and Enabled flag together, so how the button looks
        /// always matches whether it can be clicked.
        /// </summary>
        private void enableNextButton(Android.Content.Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(Resource.Drawable.border_button_evvanix_green);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.white));
            btnCheckInNext.Enabled = true;
        }

        /// <summary>
        /// The disabled counterpart: a gray background, gray text and Enabled set to false.
        /// </summary>
        private void disableNextButton(Android.Content.Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(Resource.Drawable.border_button_evvanix_gray);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.evvanix_gray_font));
            btnCheckInNext.Enabled = false;
        }

        /// <summary>
        /// Builds the full phone number from the spinner item. The item text is split on commas,
        /// the second part has its parentheses removed, and the result is put in front of the
        /// number. For example, "X,(+57)" with "3001234567" gives "+573001234567". The final Trim
        /// drops a space after the comma. An item with no comma throws at the index.
        /// </summary>
        private string Composemobileprefix(MaterialSpinner phoneidentificationspinner, string phonenumber)
        {
            string completemobilenumber = "";
            string itemPhoneType = phoneidentificationspinner.SelectedItem.ToString();
            string[] itemSplitPhoneType = itemPhoneType.Split(",");
            string itemSplitPhoneTypeDigit = itemSplitPhoneType[1];
            itemSplitPhoneTypeDigit = itemSplitPhoneTypeDigit.Replace("(", "");
            itemSplitPhoneTypeDigit = itemSplitPhoneTypeDigit.Replace(")", "");

            completemobilenumber = itemSplitPhoneTypeDigit + phonenumber;
            return completemobilenumber.Trim();
        }

        /// <summary>
        /// Registration flow. Because it is async void, the caller cannot await it, and an
        /// exception inside surfaces on the UI context instead of reaching the caller. The loading
        /// dialog and the disabled button cover the time spent in the awaited calls.
        /// </summary>
        public async void ClickToRegisterNext(Activity activity, EditText txtCheckInUsername, EditText txtCheckInFirstName,
            EditText txtCheckInFirstSurname, EditText txtCheckInSecondSurname, EditText txtCheckInEmail,
            EditText txtCheckInPassword, EditText txtCheckInPhone, MaterialSpinner documentTypeSpinner,
            MaterialSpinner phoneidentificationspinner, EditText documentNumber, Button btnCheckInFinish, bool isBusiness,
            EditText userIdentificationTextB2B2)
        {
            // The document number is the two boxes joined as typed, with no trimming.
            string docNumber = documentNumber.Text + userIdentificationTextB2B2.Text;
            string itemSelected = documentTypeSpinner.SelectedItem.ToString();
            LoadingDialog.ViewDialogoLoading(activity);
            btnCheckInFinish.Enabled = false;
            // For a business, FormatNit turns "9001234567" into "900.123.456-7". For a person, the
            // type is prefixed, so "CC" and "1020304050" give "CC-1020304050". This value decides
            // the lookup fields in GetUserAccountsRequest and becomes the claim value in the
            // unique-id body.
            DataManager.DocumentNumber = isBusiness ? FormatNit(docNumber) : itemSelected + "-" + docNumber;
            DataManager.DocumentType = itemSelected;
            DataManager.Password = txtCheckInPassword.Text;
            DataManager.Email = txtCheckInEmail.Text;
            DataManager.Phone = Composemobileprefix(phoneidentificationspinner, txtCheckInPhone.Text);
            // Must stay after the DataManager assignments above, because the builder reads the
            // document number, e-mail, password and phone from DataManager.
            DataManager.CreateAccountBody = CreateNewAccountBodyUniqueId("CO", txtCheckInFirstName.Text, txtCheckInFirstSurname.Text, isBusiness);

            // When offline, no request is sent and control falls through to re-enable the button
            // and close the dialog.
            if (CrossConnectivity.Current.IsConnected)
            {
                // Two lookups share the same document number: one uses the e-mail as username, the
                // other the composed phone.
                var getAccountsRequest = GetUserAccountsRequest(DataManager.Email, DataManager.DocumentNumber, "CO");
                var getAccountsRequestPhone = GetUserAccountsRequest(DataManager.Phone, DataManager.DocumentNumber, "CO");
                ServiceResponse response = await UserBusinessFacade.Instance.GetUserAccounts(getAccountsRequest, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);
                // When RetrieveResponse returns true, the flow stops after closing the dialog. The
                // phone lookup is guarded the same way.
                if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                };

                ServiceResponse responsePhone = await UserBusinessFacade.Instance.GetUserAccounts(getAccountsRequestPhone, "CO", FirebaseRemoteConfigValues.EncryptionKeyUat);
                if (await SSLExceptionManagerCore.RetrieveResponse(responsePhone, false))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                };
                // Both lookups must succeed. Otherwise the error shown comes from the e-mail
                // response, even when only the phone lookup failed.
                if (response.Success && responsePhone.Success)
                {
                    // ResponseBody is turned into the typed response through a JSON round trip.
                    // Only the e-mail result is stored in DataManager.
                    string resultBodyAccount = JsonConvert.SerializeObject(response.ResponseBody);
                    GetUserAccountsResponse responseUserAccount = JsonConvert.DeserializeObject<GetUserAccountsResponse>(resultBodyAccount);
                    string responseBodyPhone = JsonConvert.SerializeObject(responsePhone.ResponseBody);
                    GetUserAccountsResponse responseUserAccountPhone = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseBodyPhone);
                    DataManager.UserAccounts = responseUserAccount;

                    // Registration continues only when neither lookup returns any user. Any match,
                    // by e-mail or by phone, shows the existing-fields dialog instead.
                    if (responseUserAccount.Users.Length == 0 && responseUserAccountPhone.Users.Length == 0)
                    {
                        // The OTP, account creation, profile, status change and navigation run one
                        // after another, each awaited in turn. Their results are not checked, so
                        // the verification screen opens once all of them have finished.
                        await ValidationAndroid.sendMobileOTP(activity, "REGISTRATION", false);

                        // This body gets the phone as typed, without the prefix that
                        // DataManager.Phone carries.
                        NewAccountBody newAccountBody = CreateNewAccountBodySF(itemSelected, docNumber, txtCheckInFirstName.Text, txtCheckInFirstSurname.Text, txtCheckInSecondSurname.Text, txtCheckInEmail.Text, txtCheckInPhone.Text, isBusiness);
                        await UserBusinessFacade.Instance.CreateNewAccount(newAccountBody);
                        // set Profile
                        SetProfileBody setProfileBody = CreateSetProfileBodySF(itemSelected, docNumber, txtCheckInFirstName.Text, txtCheckInFirstSurname.Text, txtCheckInSecondSurname.Text, txtCheckInEmail.Text, txtCheckInPhone.Text);
                        if (isBusiness)
                        {
                            // The business profile receives the document number as typed, and the
                            // same value is passed twice. evvanixID comes from the profile body,
                            // where dots are removed.
                            await UserBusinessFacade.Instance.SetProfileMigration(setProfileBody.evvanixID, docNumber, txtCheckInFirstName.Text, txtCheckInFirstSurname.Text,
                                                                                txtCheckInPhone.Text, txtCheckInEmail.Text, itemSelected, docNumber, "SI");
                        }
                        else
                        {
                            await UserBusinessFacade.Instance.SetProfile(setProfileBody);
                        }
                        // change status
                        ChangeStatusRequest changeStatusRequest = CreateChangeStatusRequest(txtCheckInEmail.Text, setProfileBody.evvanixID);
                        await UserBusinessFacade.Instance.ChangeStatus(changeStatusRequest);
                        // navigation
                        Intent intent = new Intent(activity, typeof(VerifyCheckInActivity));
                        // The extra passes a step label to the verification activity along with
                        // the intent.
                        intent.PutExtra("ADOBE_TRANSACTION", "registration-step2");
                        activity.StartActivity(intent);
                    }
                    else
                    {
                        MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_EXISTING_FIELDS);
                    }
                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(response, activity);
                };
            }
            btnCheckInFinish.Enabled = true;
            LoadingDialog.CloseDialogoLoading();
        }

        /// <summary>
        /// Builds the personal profile body. Dots are stripped from the document number, so
        /// "900.123.456" becomes "900123456" and evvanixID becomes "NIT-900123456". On an
        /// exception, the empty body created first is returned.
        /// </summary>
        private SetProfileBody CreateSetProfileBodySF(string documentType, string documentNumber, string txtCheckInFirstName, string txtCheckInFirstSurname, string txtCheckInSecondSurname, string txtCheckInEmail, string txtCheckInPhone)
        {
            SetProfileBody SetProfileBody = new SetProfileBody();
            try
            {
                documentNumber = documentNumber.Replace(".", "");
                SetProfileBody = new SetProfileBody
                {
                    TipoCliente = "PERSONA",
                    Username = documentNumber,
                    Nombre = txtCheckInFirstName,
                    SegundoNombre = string.Empty,
                    ApellidoPaterno = txtCheckInFirstSurname,
                    ApellidoMaterno = !string.IsNullOrEmpty(txtCheckInSecondSurname) ? txtCheckInSecondSurname : string.Empty,
                    TelefonoPrincipal = txtCheckInPhone,
                    TelefonoSecundario = string.Empty,
                    Email = txtCheckInEmail,
                    NumeroDocumentoUsuario = documentNumber,
                    ConsentimientoMarketing = false,
                    Origen = "COD",
                    ComunicacionPorSms = false,
                    ComunicacionPorEmail = false,
                    evvanixID = documentType + "-" + documentNumber,
                    Uso = "SI",
                };

            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("CreateSetProfileBodySF Exception : " + e.Message);
            }
            return SetProfileBody;
        }

        /// <summary>
        /// Fills the business fields or the personal fields, depending on what isNit reports for
        /// the document id, and the username in both cases. If building the request throws, the
        /// empty request created first is returned.
        /// </summary>
        private GetUserAccountsRequest GetUserAccountsRequest(string username, string personalId, string personalIdCountry)
        {
            GetUserAccountsRequest getAccountsRequest = new GetUserAccountsRequest();
            try
            {
                if (TransverseUtilitiesAndroid.isNit(personalId))
                {
                    getAccountsRequest = new GetUserAccountsRequest
                    {
                        username = username,
                        businessId = personalId,
                        businessIdCountry = personalIdCountry
                    };
                }
                else
                {
                    getAccountsRequest = new GetUserAccountsRequest
                    {
                        username = username,
                        personalId = personalId,
                        personalIdCountry = personalIdCountry
                    };
                }

            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("GetUserAccountsRequest Exception : " + e.Message);
            }
            return getAccountsRequest;
        }

        /// <summary>
        /// Builds the legacy account body. The customer type follows isBusiness, and dots are
        /// stripped from the document number as in the profile body, so evvanixID is composed the
        /// same way in both for the same inputs. If building the body throws, the empty body
        /// created first is returned.
        /// </summary>
        private NewAccountBody CreateNewAccountBodySF(string documentType, string documentNumber, string txtCheckInFirstName, string txtCheckInFirstSurname, string txtCheckInSecondSurname, string txtCheckInEmail, string txtCheckInPhone, bool isBusiness)
        {
            NewAccountBody newAccountBody = new NewAccountBody();
            try
            {
                documentNumber = documentNumber.Replace(".", "");
                newAccountBody = new NewAccountBody
                {
                    TipoCliente = isBusiness ? "EMPRESA" : "PERSONA",
                    Username = documentNumber,
                    Nombre = txtCheckInFirstName,
                    Email = txtCheckInEmail,
                    Password = "eliminar_01",
                    TipoDocumento = documentType,
                    NumeroDocumento = documentNumber,
                    ApellidoPaterno = txtCheckInFirstSurname,
                    ApellidoMaterno = string.Empty,
                    TelefonoPrincipal = txtCheckInPhone,
                    Consentimiento = false,
                    ConsentimientoMarketing = false,
                    ConsentimientoTerceros = false,
                    ConsentimientoPerfil = true,
                    FlagNotificacionesEmail = false,
                    FlagFacturaElectronica = false,
                    FlagEmailOlvidado = false,
                    Idioma = "ES",
                    Origen = "COD",
                    Canal = "CAN002",
                    evvanixID = documentType + "-" + documentNumber,
                };
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("CreateNewAccountBodySF Exception : " + e.Message);
            }
            return newAccountBody;
        }

        /// <summary>
        /// The status update is keyed by e-mail as username together with the composed evvanixID.
        /// </summary>
        private ChangeStatusRequest CreateChangeStatusRequest(string txtCheckInEmail, string txtCheckcompleteID)
        {
            // Apart from evvanixID and username, every field is a fixed value.
            ChangeStatusRequest changeStatusRequest = new ChangeStatusRequest
            {
                country = "Colombia",
                statusUID = "R2",
                evvanixID = txtCheckcompleteID,
                Subject = "changeStatus",
                MessageId = "App",
                username = txtCheckInEmail,
            };
            return changeStatusRequest;
        }

        /// <summary>
        /// Builds the unique-id account body from DataManager values. Only the country "CO" fills
        /// it; any other country gets the empty body constructed first.
        /// </summary>
        private NewAccountBodyUniqueId CreateNewAccountBodyUniqueId(string country, string firstName, string lastName, bool isBusiness)
        {
            NewAccountBodyUniqueId newAccountBody = new NewAccountBodyUniqueId();
            if (country == "CO")
            {
                var userAttributes = new UserAttributes[]
                {
                    new UserAttributes
                     {
                        country = country,
                        claims = new Claim[]
                        {
                            new Claim
                            {
                                // The claim name follows the account kind, and its value is
                                // DataManager.DocumentNumber, which ClickToRegisterNext sets to
                                // either the formatted NIT or the type-prefixed number.
                                name = isBusiness ? "businessId" : "personalId",
                                value = DataManager.DocumentNumber
                            }
                        }
                    },
                };
                
                // Requires DataManager.UserConsents to hold a JSON string with a Consents array.
                var retrieveConsentsResponse = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(DataManager.UserConsents);
                Consent[] consents = retrieveConsentsResponse.Consents;
                
                // The array is sized to the consent count, and indexConsent fills positions 0 to
                // n-1 in source order. Every consent is sent as given, with a fixed channel and
                // language.
                UserConsents[] userConsents = new UserConsents[consents.Length];
                int indexConsent = 0;
                foreach (var item in consents)
                {
                    userConsents[indexConsent] = new UserConsents()
                    {
                        id = item.Id,
                        group = item.Group,
                        channel = "EVVANIX_APP_COL",
                        language = "es_ES",
                        given = true
                    };
                    indexConsent++;
                }
                
                var metadata = new Metadata()
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                };
                
                newAccountBody = new NewAccountBodyUniqueId
                {
                    email = DataManager.Email,
                    password = DataManager.Password,
                    firstName = firstName,
                    phoneNumber = DataManager.Phone,
                    lastName = lastName,
                    countryCode = country,
                    attributes = userAttributes,
                    consents = userConsents,
                    metadata = metadata
                };
            }
            return newAccountBody;
        }

        /// <summary>
        /// Public builder that copies its arguments into the body as given. Unlike
        /// CreateNewAccountBodySF, it does not strip dots, sets no evvanixID and uses a different
        /// origin value.
        /// </summary>
        public NewAccountBody ObjectNewAccountBody(string username, string txtCheckInFirstName, string txtCheckInFirstSurname,
            string txtCheckInEmail, string txtCheckInPassword, string txtCheckInPhone,string txtDocumentNumber, string txtDocumentType)
        {
            return new NewAccountBody
            {
                TipoCliente = "PERSONA",
                Username = username,
                NumeroDocumento = txtDocumentNumber,
                TipoDocumento = txtDocumentType,
                Nombre = txtCheckInFirstName,
                SegundoNombre = "",
                ApellidoPaterno = txtCheckInFirstSurname,
                ApellidoMaterno = "",
                TelefonoPrincipal = txtCheckInPhone,
                TelefonoSecundario = "",
                Email = txtCheckInEmail,
                Password = txtCheckInPassword,
                Consentimiento = false,
                ConsentimientoMarketing = false,
                ConsentimientoTerceros = false,
                ConsentimientoPerfil = true,
                FlagNotificacionesEmail = false,
                FlagFacturaElectronica = false,
                FlagEmailOlvidado = false,
                Idioma = "ES",
                Origen = "ONEHUB"
            };
        }

        /// <summary>
        /// Formats a NIT as three groups of three digits plus a check part, so "9001234567" becomes
        /// "900.123.456-7". Input must have at least 9 characters or Substring throws. Exactly 9
        /// characters gives an empty check part, "900.123.456-". The input is expected without
        /// dots, because the split is by fixed positions.
        /// </summary>
        private string FormatNit(string nit)
        {
            var first3 = nit.Substring(0, 3);
            var second3 = nit.Substring(3, 3);
            var third3 = nit.Substring(6, 3);
            var checkPart = nit.Substring(9);
            return first3 + "." + second3 + "." + third3 + "-" + checkPart;
        }
    }
}
