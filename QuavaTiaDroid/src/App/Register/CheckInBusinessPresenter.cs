/*
 * Drives the business sign-up form: it validates each field as the user types, decides when the
 * next button is enabled, and on submit checks for existing accounts before creating one. The
 * per-field validators write error text and colour onto each TextInputLayout and treat an empty
 * field as error-free. TextChangeEditText applies the stricter all-fields-filled rule to the
 * button. ClickToRegisterNext stores the entered values in the static DataManager, which
 * CreateNewAccountBodyUniqueId then reads back, so those assignments must come first. It then
 * chains two account lookups, account creation, profile setup and a status change, and stops at
 * the first response that SSLExceptionManagerCore.RetrieveResponse flags.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Bussiness.Base;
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
using System;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// Holds no per-instance fields, so every method works only on the views and values passed in
    /// and on the static DataManager; one shared instance can serve the screen.
    /// </summary>
    public class CheckInBusinessPresenter
    {
        /// <summary>
        /// Backing field for Intance; it stays null until the first get.
        /// </summary>
        private static CheckInBusinessPresenter instance;
        public static CheckInBusinessPresenter Intance
        {
            get
            {
                // Creates the instance on first access; every later call returns the same object.
                if (instance == null)
                {
                    instance = new CheckInBusinessPresenter();
                }
                return instance;
            }
        }

        #region validation
        /// <summary>
        /// Runs every per-field validator once, in form order, so a single call refreshes all error
        /// messages and the password checklist. Each validator reads only its own text and writes
        /// only to its own layout or rows, so the order does not change the outcome. It never
        /// touches the next button; TextChangeEditText decides that.
        /// </summary>
        public void EditTextMessageValidation
            (
                Activity activity,
                EditText txtCheckInFirstName,
                TextInputLayout tilCheckInFirstName,
                EditText txtCheckInFirstSurname,
                EditText txtCheckInSecondSurname,
                TextInputLayout tilCheckInFirstSurname,
                TextInputLayout tilCheckInSecondSurname,
                EditText txtUserIdentification,
                TextInputLayout tilCheckUserIdentification,
                EditText txtCheckInEmail,
                TextInputLayout tilCheckInEmail,
                EditText txtCheckInPhone,
                TextInputLayout tilCheckInPhone,
                EditText txtCheckInPassword,
                TextInputLayout tilCheckInPassword,
                EditText txtCheckInReenterPassword,
                TextInputLayout tilCheckInReenterPassword,
                TextView txtCheckInPasswordCharacters,
                TextView txtCheckInPasswordCharacters2,
                TextView txtCheckInPasswordCharacters3,
                TextView txtCheckInPasswordCharacters4,
                TextView txtCheckInPasswordCharacters5,
                ImageView imgCheckInPasswordCharacters,
                ImageView imgCheckInPasswordCharacters2,
                ImageView imgCheckInPasswordCharacters3,
                ImageView imgCheckInPasswordCharacters4,
                ImageView imgCheckInPasswordCharacters5,
                MaterialSpinner identificationSpinner,
                MaterialSpinner phoneidentificationspinner,
                TextView numberPhoneExample
            )
        {
            TxtCheckInNameValidate(activity,
                txtCheckInFirstName.Text,
                tilCheckInFirstName
            );

            TxtCheckInSurNameValidate(activity,
                txtCheckInFirstSurname.Text,
                tilCheckInFirstSurname
            );

            TxtCheckInSecondSurnameValidate(activity,
                txtCheckInSecondSurname.Text,
                tilCheckInSecondSurname
            );

            // The identification check also needs the document-type spinner, because the number
            // rules depend on the selected type.
            TxtCheckUserIdentificationValidate(activity,
                txtUserIdentification.Text,
                tilCheckUserIdentification,
                identificationSpinner
            );

            TxtCheckInEmailValidate(activity,
                txtCheckInEmail.Text,
                tilCheckInEmail
            );

            // The phone check needs the country spinner for its rules and the example label, which
            // it hides while an error shows.
            TxtCheckInPhoneValidate(activity,
                txtCheckInPhone.Text,
                tilCheckInPhone,
                numberPhoneExample,
                phoneidentificationspinner
            );

            // The password check gets five checklist rows, each a label plus an icon, and
            // recolours all of them on every call.
            TxtCheckInPasswordValidate(activity,
                txtCheckInPassword.Text,
                tilCheckInPassword,
                txtCheckInPasswordCharacters,
                txtCheckInPasswordCharacters2,
                txtCheckInPasswordCharacters3,
                txtCheckInPasswordCharacters4,
                txtCheckInPasswordCharacters5,
                imgCheckInPasswordCharacters,
                imgCheckInPasswordCharacters2,
                imgCheckInPasswordCharacters3,
                imgCheckInPasswordCharacters4,
                imgCheckInPasswordCharacters5
            );

            // The confirmation is compared against the raw password text, not a trimmed copy.
            TxtCheckInReenterPasswordValidate(activity,
                txtCheckInPassword.Text,
                txtCheckInReenterPassword.Text,
                tilCheckInReenterPassword
            );
        }

        /// <summary>
        /// Accepts a first name whose trimmed length is 0 or at least 2, so only a single visible
        /// character fails. For example "A" has trimmed length 1 and shows the error, while "" and
        /// "Al" clear it. Empty passes so that an untouched field shows no error;
        /// TextChangeEditText still blocks the button for it.
        /// </summary>
        private void TxtCheckInNameValidate(
            Activity activity,
            string txtCheckInFirstName,
            TextInputLayout tilCheckInFirstName
        )
        {
            if (txtCheckInFirstName.Trim().Length >= 2 || txtCheckInFirstName.Trim().Length == 0)
            {
                // Clearing Error and setting ErrorEnabled to false removes the message; the black
                // colour is restored so the field is back to its neutral state.
                tilCheckInFirstName.Error = null;
                tilCheckInFirstName.ErrorEnabled = false;
                tilCheckInFirstName.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                return;
            }
            // Error is reset to null before the new message is set, the same reset-then-set
            // pattern every validator here uses.
            tilCheckInFirstName.Error = null;
            tilCheckInFirstName.Error = "Revisa tu nombre, parece que no está correcto.";
            tilCheckInFirstName.ErrorEnabled = true;
            tilCheckInFirstName.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }

        /// <summary>
        /// Same rule as the first name: a trimmed length of 0 or at least 2 passes, and a length of
        /// 1 fails.
        /// </summary>
        private void TxtCheckInSurNameValidate(
            Activity activity,
            string txtCheckInFirstSurname,
            TextInputLayout tilCheckInFirstSurname
        )
        {
            if (txtCheckInFirstSurname.Trim().Length >= 2 || txtCheckInFirstSurname.Trim().Length == 0)
            {
                tilCheckInFirstSurname.Error = null;
                tilCheckInFirstSurname.ErrorEnabled = false;
                tilCheckInFirstSurname.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                return;
            }
            tilCheckInFirstSurname.Error = null;
            tilCheckInFirstSurname.Error = "Revisa tu apellido, parece que no está correcto.";
            tilCheckInFirstSurname.ErrorEnabled = true;
            tilCheckInFirstSurname.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }

        /// <summary>
        /// The second surname follows the same 0-or-at-least-2 rule, so an empty value shows no
        /// error here even though TextChangeEditText requires at least 2 characters for it.
        /// </summary>
        private void TxtCheckInSecondSurnameValidate(
            Activity activity,
            string txtCheckInSecondSurname,
            TextInputLayout tilCheckInSecondSurname
        )
        {
            if (txtCheckInSecondSurname.Trim().Length >= 2 || txtCheckInSecondSurname.Trim().Length == 0)
            {
                tilCheckInSecondSurname.Error = null;
                tilCheckInSecondSurname.ErrorEnabled = false;
                tilCheckInSecondSurname.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                return;
            }
            tilCheckInSecondSurname.Error = null;
            tilCheckInSecondSurname.Error = "Revisa tu apellido, parece que no está correcto.";
            tilCheckInSecondSurname.ErrorEnabled = true;
            tilCheckInSecondSurname.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }

        /// <summary>
        /// Checks the trimmed number against the rules for the type chosen in the spinner. Empty
        /// input clears the error without reading the spinner at all.
        /// </summary>
        private void TxtCheckUserIdentificationValidate(
            Activity activity,
            string txtCheckUserIdentification,
            TextInputLayout tilCheckInUserIdentification,
            MaterialSpinner userIdentificationType
        )
        {
            // Trim removes the surrounding spaces; the ToString call returns the same string.
            string identificationNumber = txtCheckUserIdentification.Trim().ToString();
            // Skip validation if identification number is empty
            if (identificationNumber.Length == 0)
            {
                hideIdentificationError(activity, tilCheckInUserIdentification);
                return;
            }
            // SelectedItem is read only when a number is present; its ToString gives the label the
            // switch below matches, such as "CC" or "NIT".
            string identificationType = userIdentificationType.SelectedItem.ToString();
            // Validate using the static method
            if (!TransverseUtilitiesAndroid.DocumentNumberIsValidCO(identificationType, identificationNumber))
            {
                // Show appropriate error based on identification type
                string errorMessage = "";
                // Only CE, CC, NUIP and NIT have their own message. Any other type that fails
                // validation leaves errorMessage empty, so the error area is enabled with blank
                // text.
                switch (identificationType)
                {
                    case "CE":
                        errorMessage = activity.Resources.GetString(Resource.String.ce_email_invalid);
                        break;
                    case "CC":
                        errorMessage = activity.Resources.GetString(Resource.String.dni_email_invalid);
                        break;
                    case "NUIP":
                        errorMessage = activity.Resources.GetString(Resource.String.nuip_email_invalid);
                        break;
                    case "NIT":
                        errorMessage = activity.Resources.GetString(Resource.String.nit_email_invalid);
                        break;
                }
                showIdentificationError(activity, tilCheckInUserIdentification, errorMessage);
                return;
            }
            // If validation passes, hide any error message
            hideIdentificationError(activity, tilCheckInUserIdentification);
        }
        /// <summary>
        /// Resets, sets the message, enables the error area and colours it orange, in the same
        /// steps the inline validators use.
        /// </summary>
        private void showIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification, string message)
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.Error = message;
            tilCheckInUserIdentification.ErrorEnabled = true;
            tilCheckInUserIdentification.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }
        /// <summary>
        /// Counterpart of showIdentificationError, used for both the empty case and the valid case.
        /// </summary>
        private void hideIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification)
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.ErrorEnabled = false;
            tilCheckInUserIdentification.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(context.ApplicationContext, Resource.Color.black));
        }

        /// <summary>
        /// Validates the local number, without its international prefix, against the country chosen
        /// in the phone spinner. The example label is shown while the field is valid or empty, and
        /// hidden while the error message, which carries its own example, is visible.
        /// </summary>
        private void TxtCheckInPhoneValidate(
            Activity activity,
            string txtCheckInPhone,
            TextInputLayout tilCheckInPhone,
            TextView numberPhoneExample,
            MaterialSpinner phoneidentificationspinner
        )
        {
            // Si valida correctamente o esta vacío
            if (TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtCheckInPhone, phoneidentificationspinner.SelectedItem.ToString()) || txtCheckInPhone.Trim().Length == 0)
            {
                // Making the label visible again here undoes the hide left by an earlier failed
                // check.
                numberPhoneExample.Visibility = ViewStates.Visible;
                tilCheckInPhone.Error = null;
                tilCheckInPhone.ErrorEnabled = false;
                tilCheckInPhone.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                return;
            }
            tilCheckInPhone.Error = null;
            numberPhoneExample.Visibility = ViewStates.Gone;
            tilCheckInPhone.Error = "Revisa el formato del número Ej: +573001234567";
            tilCheckInPhone.ErrorEnabled = true;
            tilCheckInPhone.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }
        /// <summary>
        /// Accepts a value that ValidateEmail approves or one that is empty after trimming; the
        /// validator receives the untrimmed text.
        /// </summary>
        private void TxtCheckInEmailValidate(
            Activity activity,
            string txtCheckInEmail,
            TextInputLayout tilCheckInEmail
        )
        {
            if (TransverseUtilitiesAndroid.ValidateEmail(txtCheckInEmail) || txtCheckInEmail.Trim().Length == 0)
            {
                tilCheckInEmail.Error = null;
                tilCheckInEmail.ErrorEnabled = false;
                tilCheckInEmail.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                return;
            }
            tilCheckInEmail.Error = null;
            tilCheckInEmail.Error = "Revisa tu correo, parece que no está correcto.";
            tilCheckInEmail.ErrorEnabled = true;
            tilCheckInEmail.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }
        /// <summary>
        /// Updates the password field error and a five-row checklist covering length, uppercase,
        /// lowercase, digit and symbol. Every row is first reset to black with the cancel icon and
        /// then set again from the current text, so the result never depends on the previous state.
        /// </summary>
        private void TxtCheckInPasswordValidate(
            Activity activity,
            string txtCheckInPassword,
            TextInputLayout tilCheckInPassword,
            TextView txtCheckInPasswordCharacters,
            TextView txtCheckInPasswordCharacters2,
            TextView txtCheckInPasswordCharacters3,
            TextView txtCheckInPasswordCharacters4,
            TextView txtCheckInPasswordCharacters5,
            ImageView imgCheckInPasswordCharacters,
            ImageView imgCheckInPasswordCharacters2,
            ImageView imgCheckInPasswordCharacters3,
            ImageView imgCheckInPasswordCharacters4,
            ImageView imgCheckInPasswordCharacters5

        )
        {
            txtCheckInPasswordCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
            imgCheckInPasswordCharacters.SetImageResource(Resource.Drawable.ic_icono_cancelar);

            txtCheckInPasswordCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
            imgCheckInPasswordCharacters2.SetImageResource(Resource.Drawable.ic_icono_cancelar);

            txtCheckInPasswordCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
            imgCheckInPasswordCharacters3.SetImageResource(Resource.Drawable.ic_icono_cancelar);

            txtCheckInPasswordCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
            imgCheckInPasswordCharacters4.SetImageResource(Resource.Drawable.ic_icono_cancelar);

            txtCheckInPasswordCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
            imgCheckInPasswordCharacters5.SetImageResource(Resource.Drawable.ic_icono_cancelar);

            // The four character-class results are computed once and reused for both the field
            // error and the checklist rows.
            bool ValidUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(txtCheckInPassword);
            bool ValidLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(txtCheckInPassword);
            bool ValidNumberPass = TransverseUtilitiesAndroid.ValidNumberPass(txtCheckInPassword);
            bool ValidSpecialChar = TransverseUtilitiesAndroid.ValidSpecialChar(txtCheckInPassword);



            // Lengths 1 to 7 go to the else branch and show only the minimum-length message.
            // Length 0 enters this branch and is cleared again at its end. Length 8 or more shows
            // the first missing class, checked in the order uppercase, lowercase, digit, symbol.
            // For example "abcdefgh" reports the missing uppercase, and "Abcdefg1" reports the
            // missing symbol.
            if (txtCheckInPassword.Trim().Length >= 8 || txtCheckInPassword.Trim().Length == 0)
            {
                // Here the error is cleared with an empty string instead of null; with
                // ErrorEnabled set to false it is hidden either way.
                tilCheckInPassword.Error = "";
                tilCheckInPassword.ErrorEnabled = false;
                tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));

                if (!ValidUpperCase)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos una mayúscula.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
                }
                else if (!ValidLowerCase)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos una minúscula.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
                }
                else if (!ValidNumberPass)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos un número.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
                }
                else if (!ValidSpecialChar)
                {
                    tilCheckInPassword.Error = "Tu contraseña debe tener al menos un símbolo.";
                    tilCheckInPassword.ErrorEnabled = true;
                    tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
                }
                else
                {
                    tilCheckInPassword.Error = "";
                    tilCheckInPassword.ErrorEnabled = false;
                    tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                }

                // An empty password may fail the class checks above, so this clears whatever
                // message they set and leaves an untouched field without an error.
                if (txtCheckInPassword.Trim().Length == 0)
                {
                    tilCheckInPassword.Error = "";
                    tilCheckInPassword.ErrorEnabled = false;
                    tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                }
            }
            else
            {
                // Only the length message is shown while the text is 1 to 7 characters long; the
                // class messages wait until at least 8 characters are typed.
                tilCheckInPassword.Error = "\nTu contraseña debe tener mínimo 8 caracteres.";
                tilCheckInPassword.ErrorEnabled = true;
                tilCheckInPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
            }

            // The first checklist row also has an upper bound of 30, which the field error above
            // does not apply. A 31-character password therefore gets no length error, but this row
            // stays unchecked. Both checks use the trimmed length.
            if ((txtCheckInPassword.Trim().Length >= 8 && txtCheckInPassword.Trim().Length <= 30))
            {
                txtCheckInPasswordCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.valid));
                imgCheckInPasswordCharacters.SetImageResource(Resource.Drawable.ic_icono_acpetar);
            }
            else
            {
                txtCheckInPasswordCharacters.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
                imgCheckInPasswordCharacters.SetImageResource(Resource.Drawable.ic_icono_cancelar);
            }

            // Rows 2 to 5 follow the four class checks directly and ignore length, so they can
            // turn green while the length row is still unchecked.
            if (ValidUpperCase == false)
            {
                txtCheckInPasswordCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
                imgCheckInPasswordCharacters2.SetImageResource(Resource.Drawable.ic_icono_cancelar);
            }
            else
            {
                txtCheckInPasswordCharacters2.SetTextColor(activity.Resources.GetColor(Resource.Color.valid));
                imgCheckInPasswordCharacters2.SetImageResource(Resource.Drawable.ic_icono_acpetar);
            }
            if (ValidLowerCase == false)
            {
                txtCheckInPasswordCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
                imgCheckInPasswordCharacters3.SetImageResource(Resource.Drawable.ic_icono_cancelar);
            }
            else
            {
                txtCheckInPasswordCharacters3.SetTextColor(activity.Resources.GetColor(Resource.Color.valid));
                imgCheckInPasswordCharacters3.SetImageResource(Resource.Drawable.ic_icono_acpetar);
            }
            if (ValidNumberPass == false)
            {
                txtCheckInPasswordCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
                imgCheckInPasswordCharacters4.SetImageResource(Resource.Drawable.ic_icono_cancelar);
            }
            else
            {
                txtCheckInPasswordCharacters4.SetTextColor(activity.Resources.GetColor(Resource.Color.valid));
                imgCheckInPasswordCharacters4.SetImageResource(Resource.Drawable.ic_icono_acpetar);
            }
            if (ValidSpecialChar == false)
            {
                txtCheckInPasswordCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.black));
                imgCheckInPasswordCharacters5.SetImageResource(Resource.Drawable.ic_icono_cancelar);
            }
            else
            {
                txtCheckInPasswordCharacters5.SetTextColor(activity.Resources.GetColor(Resource.Color.valid));
                imgCheckInPasswordCharacters5.SetImageResource(Resource.Drawable.ic_icono_acpetar);
            }



        }
        /// <summary>
        /// Uses an exact, case-sensitive comparison with the password as typed. A confirmation that
        /// is empty after trimming is accepted, so one made only of spaces shows no error.
        /// </summary>
        private void TxtCheckInReenterPasswordValidate(
            Activity activity,
            string txtCheckInPassword,
            string txtCheckInReenterPassword,
            TextInputLayout tilCheckInReenterPassword
        )
        {
            if (txtCheckInReenterPassword.Equals(txtCheckInPassword) || txtCheckInReenterPassword.Trim().Length == 0)
            {
                tilCheckInReenterPassword.Error = null;
                tilCheckInReenterPassword.ErrorEnabled = false;
                tilCheckInReenterPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
                return;
            }
            tilCheckInReenterPassword.Error = null;
            tilCheckInReenterPassword.Error = "\nDebes ingresar la misma contraseña.";
            tilCheckInReenterPassword.ErrorEnabled = true;
            tilCheckInReenterPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
        }

        /// <summary>
        /// Called on text changes to decide whether the next button can be used and to refresh the
        /// confirmation error. Unlike the per-field validators, it treats empty fields as failures:
        /// every condition must hold, including both checkboxes being checked.
        /// </summary>
        public void TextChangeEditText(
            Activity activity,
            EditText txtCheckInFirstName,
            EditText txtCheckInFirstSurname,
            EditText txtCheckInSecondSurname,
            EditText txtCheckInUserIdentification,
            EditText txtCheckInEmail,
            EditText txtCheckInPhone,
            EditText txtCheckInPassword,
            EditText txtCheckInReenterPassword,
            Button btnCheckInNext,
            CheckBox termsAnCondition,
            CheckBox privacy,
            MaterialSpinner userIdentificationType,
            MaterialSpinner phoneidentificationspinner,
            TextInputLayout tilCheckInReenterPassword
        )
        {
            bool ValidUpperCase = TransverseUtilitiesAndroid.ValidUpperCase(txtCheckInPassword.Text);
            bool ValidLowerCase = TransverseUtilitiesAndroid.ValidLowerCase(txtCheckInPassword.Text);
            bool ValidNumberPass = TransverseUtilitiesAndroid.ValidNumberPass(txtCheckInPassword.Text);
            bool ValidSpecialChar = TransverseUtilitiesAndroid.ValidSpecialChar(txtCheckInPassword.Text);
            // Ordinal comparison of the untrimmed texts, so two empty fields count as matching.
            bool validPasswords = txtCheckInReenterPassword.Text.Equals(txtCheckInPassword.Text);

            // The mismatch message appears only once something is typed in the confirmation. This
            // check uses the untrimmed length, so spaces alone count as typed here.
            if (!validPasswords && txtCheckInReenterPassword.Text.Length != 0)
            {
                tilCheckInReenterPassword.Error = "\nDebes ingresar la misma contraseña.";
                tilCheckInReenterPassword.ErrorEnabled = true;
                tilCheckInReenterPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.evvanixOrangeColor));
            }
            else
            {
                tilCheckInReenterPassword.Error = "";
                tilCheckInReenterPassword.ErrorEnabled = false;
                tilCheckInReenterPassword.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(activity.ApplicationContext, Resource.Color.black));
            }

            // The selected document type chooses the number rules that DocumentNumberIsValidCO
            // applies.
            var currentIdentification = userIdentificationType.SelectedItem.ToString();

            // The conditions are evaluated left to right and stop at the first false one, so later
            // validators run only while earlier ones pass. For example, an empty second surname
            // shows no field error but fails the third condition, and the button is disabled.
            if (txtCheckInFirstName.Text.Trim().Length >= 2 &&
                txtCheckInFirstSurname.Text.Trim().Length >= 2 &&
                txtCheckInSecondSurname.Text.Trim().Length >= 2 &&
                TransverseUtilitiesAndroid.DocumentNumberIsValidCO(currentIdentification, txtCheckInUserIdentification.Text) &&
                TransverseUtilitiesAndroid.ValidateEmail(txtCheckInEmail.Text) &&
                TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtCheckInPhone.Text, phoneidentificationspinner.SelectedItem.ToString()) &&
                txtCheckInPassword.Text.Trim().Length >= 8 &&
                ValidUpperCase &&
                ValidLowerCase &&
                ValidNumberPass &&
                ValidSpecialChar &&
                validPasswords &&
                txtCheckInReenterPassword.Text.Equals(txtCheckInPassword.Text) &&
                termsAnCondition.Checked &&
                privacy.Checked
            )
            {
                // Returns straight after enabling, so the disable call below runs only when a
                // condition fails.
                enableNextButton(activity, btnCheckInNext);
                return;
            }
            disableNextButton(activity, btnCheckInNext);
        }

        /// <summary>
        /// Switches to the active background and green text in the same call that enables the
        /// button, so its look and its Enabled state change together.
        /// </summary>
        private void enableNextButton(Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(QuavaTia.Droid.Resource.Drawable.button_background);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.greenColor));
            btnCheckInNext.Enabled = true;
        }

        /// <summary>
        /// The grey background and the button text colour mark the disabled state.
        /// </summary>
        private void disableNextButton(Context context, Button btnCheckInNext)
        {
            btnCheckInNext.Background = context.Resources.GetDrawable(QuavaTia.Droid.Resource.Drawable.button_backgroundgray);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(Resource.Color.textButtonColor));
            btnCheckInNext.Enabled = false;
        }

        /// <summary>
        /// Prefixes the phone number with the calling code taken from the phone spinner's label.
        /// The label must contain a comma, with the code in the second part; the parentheses are
        /// removed and any later parts are ignored. For example, a label "Colombia,(+57)" with
        /// "3001234567" gives "+573001234567". A label without a comma throws at the index.
        /// </summary>
        private string Composemobileprefix(MaterialSpinner phoneidentificationspinner, string phonenumber)
        {
            string mobilephonenumber = "";
            string phoneSelected = phoneidentificationspinner.SelectedItem.ToString();
            string[] phoneSelectedTokens = phoneSelected.Split(",");
            string phoneSelectedprefix = phoneSelectedTokens[1];
            phoneSelectedprefix = phoneSelectedprefix.Replace("(", "");
            phoneSelectedprefix = phoneSelectedprefix.Replace(")", "");
            mobilephonenumber = phoneSelectedprefix + phonenumber;
            // Trim drops spaces left at either end, such as one that followed the comma in the
            // label.
            return mobilephonenumber.Trim();
        }

        /// <summary>
        /// Submits the form. It is async void, so the caller gets control back at the first await
        /// and cannot observe completion. While it runs, the loading dialog is shown and
        /// btnCheckInFinish is disabled. Offline, the whole request block is skipped and the method
        /// only re-enables the button and closes the dialog.
        /// </summary>
        public async void ClickToRegisterNext(Activity activity,
            EditText txtCheckInUsername,
            EditText txtCheckInFirstName,
            EditText txtCheckInFirstSurname,
            EditText txtCheckInSecondSurname,
            EditText txtCheckInEmail,
            EditText txtCheckInPassword,
            EditText txtCheckInPhone,
            MaterialSpinner documentTypeSpinner,
            MaterialSpinner phoneidentificationspinner,
            EditText documentNumber,
            Button btnCheckInFinish)
        {


            // The document type is read once and reused for the stored type, the account body and
            // the profile call.
            String itemSelected = documentTypeSpinner.SelectedItem.ToString();
            LoadingDialog.ViewDialogoLoading(activity);
            // Disabling the finish button stops a second tap from starting another submission
            // while the calls are awaited.
            btnCheckInFinish.Enabled = false;


            // These assignments must come before CreateNewAccountBodyUniqueId, which reads Email,
            // Password and Phone back from DataManager rather than from its arguments.
            DataManager.DocumentNumber = documentNumber.Text;
            DataManager.DocumentType = itemSelected;
            DataManager.Password = txtCheckInPassword.Text;
            DataManager.Email = txtCheckInEmail.Text;
            // The phone is stored with the spinner's prefix, while the account and profile calls
            // later receive the number without it.
            DataManager.Phone = Composemobileprefix(phoneidentificationspinner, txtCheckInPhone.Text);
            // The body is built before the connectivity check and kept in DataManager; this method
            // does not send it.
            DataManager.CreateAccountBody = CreateNewAccountBodyUniqueId("CO", txtCheckInFirstName.Text, txtCheckInFirstSurname.Text, documentNumber.Text);
            // When there is no connection, no request is made and no message is shown.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetUserAccountsRequest getAccountsRequest;
                GetUserAccountsRequest getAccountsRequestPhone;

                // Both lookups share the document number, one keyed by email and one by the
                // prefixed phone, so a clash on either identifier is caught.
                getAccountsRequest = GetUserAccountsRequest(DataManager.Email, DataManager.DocumentNumber, "CO");
                getAccountsRequestPhone = GetUserAccountsRequest(DataManager.Phone, DataManager.DocumentNumber, "CO");

                // A true result from RetrieveResponse is treated as already handled: the dialog is
                // closed and the method returns at once, without reaching the re-enable step at
                // the end.
                ServiceResponse responseIdentity = await UserBusinessFacade.Instance.GetUserAccounts(getAccountsRequest, "CO",
                    FirebaseRemoteConfigValues.EncryptionKeyUat);
                if ((await SSLExceptionManagerCore.RetrieveResponse(responseIdentity, false)))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }

                // The phone lookup runs only after the email lookup has passed that check, so at
                // most one flagged response is handled per submission.
                var responseIdentityPhone = await UserBusinessFacade.Instance.GetUserAccounts(getAccountsRequestPhone, "CO",
                    FirebaseRemoteConfigValues.EncryptionKeyUat);

                if ((await SSLExceptionManagerCore.RetrieveResponse(responseIdentityPhone, false)))
                {
                    LoadingDialog.CloseDialogoLoading();
                    return;
                }

                // Both lookups must succeed; if either fails, only the email lookup's response is
                // passed to ShowErrorMessage.
                if (responseIdentity.Success && responseIdentityPhone.Success)
                {
                    // ResponseBody is serialised and deserialised again to turn the untyped body
                    // into a GetUserAccountsResponse.
                    var responseBody = JsonConvert.SerializeObject(responseIdentity.ResponseBody);
                    var userResponse = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseBody);

                    var responseBodyPhone = JsonConvert.SerializeObject(responseIdentityPhone.ResponseBody);
                    var userResponsePhone = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseBodyPhone);
                    // Only the email lookup's result is kept in DataManager.UserAccounts.
                    DataManager.UserAccounts = userResponse;

                    // An account is created only when neither lookup returns any user.
                    if (userResponse.Users.Length == 0 && userResponsePhone.Users.Length == 0)
                    {
                        // The OTP is sent before any account is created; this method does not use
                        // its result.
                        await ValidationAndroid.sendMobileOTP(activity, "REGISTRATION", false);

                        // The create body strips dots and hyphens from the document number and
                        // uses the phone without its prefix.
                        var newAccount = CreateNewAccountBodySF(itemSelected, documentNumber.Text, txtCheckInFirstName.Text, txtCheckInFirstSurname.Text, txtCheckInSecondSurname.Text, txtCheckInEmail.Text, txtCheckInPhone.Text);

                        // Account creation, profile setup and the status change run in sequence,
                        // each guarded by RetrieveResponse; a flagged response stops the chain and
                        // the later steps never run.
                        var response = await UserBusinessFacade.Instance.CreateNewAccount(newAccount);

                        if (await SSLExceptionManagerCore.RetrieveResponse(response, false))
                        {
                            LoadingDialog.CloseDialogoLoading();
                            return;
                        }

                        // The profile call receives the document number as typed, while
                        // newAccount.evvanixID holds the cleaned form.
                        var responseProfile = await UserBusinessFacade.Instance.SetProfileMigration(newAccount.evvanixID, documentNumber.Text, txtCheckInFirstName.Text, txtCheckInFirstSurname.Text, txtCheckInPhone.Text, txtCheckInEmail.Text, itemSelected, documentNumber.Text, null);

                        if (await SSLExceptionManagerCore.RetrieveResponse(responseProfile, false))
                        {
                            LoadingDialog.CloseDialogoLoading();
                            return;
                        }

                        // The status change is keyed by the email as username and the same
                        // evvanixID used for the account and profile.
                        var changeStatusRequest = CreateChangeStatusRequest(txtCheckInEmail.Text, newAccount.evvanixID);

                        var responseChangeStatus = await UserBusinessFacade.Instance.ChangeStatus(changeStatusRequest);
                        if (await SSLExceptionManagerCore.RetrieveResponse(responseChangeStatus, false))
                        {
                            LoadingDialog.CloseDialogoLoading();
                            return;
                        }

                        // The verification screen starts only after all three calls pass, with a
                        // transaction extra naming this step.
                        Intent intent = new Intent(activity, typeof(VerifyCheckInActivity));
                        intent.PutExtra("ADOBE_TRANSACTION", "registration-step2");
                        activity.StartActivity(intent);
                    }
                    else
                    {
                        // Shown when the email lookup or the phone lookup returns at least one
                        // user.
                        MessageActionDismissDialog.ViewDialog(activity, CommonsConstantsCO.MESSAGE_DIALOG_EXISTING_FIELDS);
                    }



                }
                else
                {
                    ValidationAndroid.ShowErrorMessage(responseIdentity, activity);
                }
            }

            // Reached after a completed flow, the existing-account dialog, a failed lookup or no
            // connection; the early returns above skip it.
            btnCheckInFinish.Enabled = true;
            LoadingDialog.CloseDialogoLoading();

        }

        /// <summary>
        /// Builds the lookup body: the email or the prefixed phone goes into username and the
        /// document number into businessId.
        /// </summary>
        private GetUserAccountsRequest GetUserAccountsRequest(string username, string businessId, string businessIdCountry)
        {
            GetUserAccountsRequest getUserAccountsRequest = new GetUserAccountsRequest()
            {
                username = username,
                businessId = businessId,
                businessIdCountry = businessIdCountry,
            };
            return getUserAccountsRequest;
        }

        /// <summary>
        /// Dots and hyphens are stripped from the number before use as username, document number
        /// and ID. For example, type "NIT" with "900.123.456-7" gives Username "9001234567" and
        /// evvanixID "NIT-9001234567".
        /// </summary>
        private NewAccountBody CreateNewAccountBodySF(string documentType, string documentNumber, string txtCheckInFirstName, string txtCheckInFirstSurname, string txtCheckInSecondSurname, string txtCheckInEmail, string txtCheckInPhone)
        {
            string documentNumberCleaned = documentNumber.Replace(".", "").Replace("-", "");
            // The customer type is fixed to "EMPRESA", and ConsentimientoPerfil is the only
            // consent field set to true; Idioma, Origen and Canal are fixed values.
            NewAccountBody body = new NewAccountBody()
            {
                TipoCliente = "EMPRESA",
                Username = documentNumberCleaned,
                Nombre = txtCheckInFirstName,
                SegundoNombre = "",
                Email = txtCheckInEmail,
                Password = "eliminar_01",
                TipoDocumento = documentType,
                NumeroDocumento = documentNumberCleaned,
                ApellidoPaterno = txtCheckInFirstSurname,
                ApellidoMaterno = txtCheckInSecondSurname,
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
                evvanixID = documentType + "-" + documentNumberCleaned,
            };

            return body;
        }

        /// <summary>
        /// Status "R2" is sent with the email as username. The field name txtCheckcompleteId holds
        /// the evvanixID, not text from a view.
        /// </summary>
        private ChangeStatusRequest CreateChangeStatusRequest(string txtCheckInEmail, string txtCheckcompleteId )
        {
            // country, statusUID, Subject and MessageId are fixed; only the username and the ID
            // change from call to call.
            ChangeStatusRequest changeStatusRequest = new ChangeStatusRequest()
            {
                country = "Colombia",
                statusUID = "R2",
                evvanixID = txtCheckcompleteId,
                Subject = "changeStatus",
                MessageId = "App",
                username = txtCheckInEmail
            };
            return changeStatusRequest;
        }

        /// <summary>
        /// Builds the create-account body only for country "CO"; any other country gets the
        /// default-constructed body. DataManager.Email, Password, Phone and UserConsents must be
        /// filled first, since this method reads them directly.
        /// </summary>
        private NewAccountBodyUniqueId CreateNewAccountBodyUniqueId(string country, string firstName, string lastName, string documentNumber)
        {
            NewAccountBodyUniqueId body = new NewAccountBodyUniqueId();
            if (country == "CO")
            {
                // A single attribute entry for the country carries the document number, uncleaned,
                // as the businessId claim.
                UserAttributes[] attributesAux = new UserAttributes[]{
                        new UserAttributes{
                            country = country,
                            claims = new Data.models.Request.User.Create.Claim[]{
                                new Data.models.Request.User.Create.Claim{name="businessId",value=documentNumber}
                            }
                        }
                };

                var attributes = attributesAux;
                // DataManager.UserConsents holds the consents as JSON. Each one is copied as
                // given, with a fixed channel and language, and an empty consents list gives an
                // empty array.
                Consent[] consents = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(DataManager.UserConsents).Consents;

                // The array is sized from consents, so the counter i fills it exactly.
                UserConsents[] userConsents = new UserConsents[consents.Length];
                int i = 0;
                foreach (Consent currentConsent in consents)
                {
                    userConsents[i] = new Data.models.Request.User.Create.UserConsents()
                    {
                        id = currentConsent.Id,
                        group = currentConsent.Group,
                        channel = "EVVANIX_APP_COL",
                        language = "es_ES",
                        given = true
                    };
                    i++;
                }

                // The metadata repeats the language and channel used for each consent.
                var metadata = new Data.models.Request.User.Create.Metadata()
                {
                    language = "es_ES",
                    processChannel = "EVVANIX_APP_COL"
                };

                // firstName and lastName come from the arguments, while email, password and phone
                // come from DataManager; at the call site lastName receives only the first
                // surname.
                body = new NewAccountBodyUniqueId()
                {
                    email = DataManager.Email,
                    password = DataManager.Password,
                    firstName = firstName,
                    phoneNumber = DataManager.Phone,
                    lastName = lastName,
                    countryCode = country,
                    attributes = attributes,
                    consents = userConsents,
                    metadata = metadata,
                };
            }
            return body;
        }

        /// <summary>
        /// Builds a "PERSONA" body from the caller's password and values as passed, with no
        /// document-number cleaning and no evvanixID, unlike CreateNewAccountBodySF.
        /// </summary>
        public NewAccountBody ObjectNewAccountBody(string username, string txtCheckInFirstName, string txtCheckInFirstSurname, string txtCheckInSecondSurname, string txtCheckInEmail, string txtCheckInPassword, string txtCheckInPhone, string txtDocumentNumber, string txtDocumentType)
        {
            // Origen is "ONEHUB" here, TelefonoSecundario is set empty and there is no Canal,
            // unlike the business body.
            var body = new NewAccountBody()
            {
                TipoCliente = "PERSONA",
                Username = username,
                NumeroDocumento = txtDocumentNumber,
                TipoDocumento = txtDocumentType,
                Nombre = txtCheckInFirstName,
                SegundoNombre = "",
                ApellidoPaterno = txtCheckInFirstSurname,
                ApellidoMaterno = txtCheckInSecondSurname,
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
            return body;
        }
        #endregion
    }
}
