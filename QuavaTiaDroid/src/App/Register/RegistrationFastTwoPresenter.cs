/*
 * Validates a fast-registration form and drives how its errors are shown. When a field loses
 * focus, `validateFocusChangedEvents` runs every per-field check; each check writes error text and
 * color onto its own `TextInputLayout`, the five password rule rows, or the phone message view.
 * When text changes, `validateTextChangeEvents` recomputes whether all rules hold and both
 * checkboxes are ticked, then enables or disables the next button. The validators are static, take
 * every view as an argument and keep no state between calls. An empty field usually shows no
 * error, but it still keeps the button disabled. The only instance state is the view interface,
 * used for the loading call.
 */
using System;
using Android.App;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;
using Android.Widget;
using Android.Views;
using AndroidX.Core.Content;
using Android.Graphics;
using static Bussiness.CrossCutting.CrossComponent.TransverseUtilities;
using static Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid;
using Android.Content;
using QuavaTia.Droid.App.Login;

namespace QuavaTia.Droid.App.Register
{
    /// <summary>
    /// The instance holds only the view reference; every validator is static and works on views
    /// passed in by the caller, so validation can run without a presenter instance.
    /// </summary>
    public class RegistrationFastTwoPresenter
    {
        /// <summary>
        /// Assigned once in the constructor and read only by `callShowLoading`; none of the static
        /// methods can reach it.
        /// </summary>
        private readonly IRegistrationFastTwoView view;

        public RegistrationFastTwoPresenter(IRegistrationFastTwoView RegistrationFastTwoView)
        {
            view = RegistrationFastTwoView;
        }

        /// <summary>
        /// Forwards to the view so the caller can trigger the loading state through the presenter.
        /// </summary>
        public void callShowLoading()
        {
            view.ShowLoading();
        }

        #region << Methods >>

        /// <summary>
        /// Listener enabled for screen 1
        /// </summary>
        internal static void
            validateFocusChangedEvents(Activity registrationFastTwoActivity, EditText txtRegistFastEmail,
                TextInputLayout tilUserEmail, EditText txtRegFastPassword1, TextInputLayout tilRegFastPassword1,
                EditText txtRegFastPasswordConfirm, TextInputLayout tilRegFastPasswordConfirm, TextView txtRegFastPasswordCharacters1,
                TextView txtRegFastPasswordCharacters2, TextView txtRegFastPasswordCharacters3, TextView txtRegFastPasswordCharacters4,
                TextView txtRegFastPasswordCharacters5, ImageView imgCheckInPasswordCharacters, ImageView imgCheckInPasswordCharacters2,
                ImageView imgCheckInPasswordCharacters3, ImageView imgCheckInPasswordCharacters4,
                ImageView imgCheckInPasswordCharacters5, EditText txtCedulaRegFast, TextInputLayout tilRegFastIdentif,
                MaterialSpinner userIdentificationCol, EditText EditTNameRegFast, TextInputLayout tilNameRegFast, EditText txtLastNameRegFast,
                TextInputLayout tilLastNameRegFast, EditText txtRegFastPhone, TextInputLayout tilRegFastPhone,
                MaterialSpinner phoneRegFastspinner, TextView numberPhoneExample, TextView phoneErrorMessage)
        {
            // Runs every field check on each call, whatever the earlier results, so one focus
            // change refreshes the error display of all fields, not only the one that lost focus.
            // Each check reads the field's current `Text` and writes only to its own views, so the
            // order of the calls does not change the outcome.
            TxtCheckInEmailValidate(registrationFastTwoActivity, txtRegistFastEmail.Text, tilUserEmail);

            TxtCheckInPasswordValidate(registrationFastTwoActivity, txtRegFastPassword1.Text, tilRegFastPassword1,
                txtRegFastPasswordCharacters1, txtRegFastPasswordCharacters2, txtRegFastPasswordCharacters3, txtRegFastPasswordCharacters4, txtRegFastPasswordCharacters5,
                imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5);

            // Both texts go in untrimmed, so the confirmation is compared with the exact first
            // entry, surrounding spaces included.
            TxtCheckInReenterPasswordValidate(registrationFastTwoActivity,txtRegFastPassword1.Text, txtRegFastPasswordConfirm.Text,
                tilRegFastPasswordConfirm);

            // The spinner's selected item decides which document format the number is checked
            // against.
            TxtCheckUserIdentificationValidate(registrationFastTwoActivity, txtCedulaRegFast.Text, tilRegFastIdentif, userIdentificationCol);

            TxtCheckInNameValidate(registrationFastTwoActivity, EditTNameRegFast.Text, tilNameRegFast);

            TxtCheckInSurNameValidate(registrationFastTwoActivity, txtLastNameRegFast.Text, tilLastNameRegFast);

            // The phone result is shown through `numberPhoneExample` and `phoneErrorMessage`, not
            // through the `TextInputLayout`.
            TxtCheckInPhoneValidate(registrationFastTwoActivity, txtRegFastPhone.Text, tilRegFastPhone, numberPhoneExample, phoneRegFastspinner, phoneErrorMessage);

        }

        /// <summary>
        /// Validate email format checkIn
        /// </summary>
        /// <param name="text"></param>
        /// <param name="tilUserEmail"></param>
        private static void
            TxtCheckInEmailValidate(Activity registrationFastTwoActivity, string text, TextInputLayout tilUserEmail)
        {
            // A valid email and a field that is empty after trimming both lead to the no-error
            // state, so a field of only spaces is treated as not yet filled. Any other text that
            // `ValidateEmail` rejects shows the error.
            if (Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidateEmail(text)
                || (text.Trim().Length == 0))
            {
                // Neutral state: the message is cleared, the error display is turned off and the
                // error color is reset to gray.
                tilUserEmail.Error = null;
                tilUserEmail.ErrorEnabled = false;
                tilUserEmail.SetErrorTextColor(ContextCompat.GetColorStateList(registrationFastTwoActivity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
            }
            else
            {
                tilUserEmail.Error = null;
                // Asks the user to check the email because it looks wrong; the error color turns
                // red.
                tilUserEmail.Error = "Revisa tu correo, parece que no está correcto.";
                tilUserEmail.ErrorEnabled = true;
                tilUserEmail.SetErrorTextColor(ContextCompat.GetColorStateList(registrationFastTwoActivity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
            }
        }

        /// <summary>
        /// Validate password format checkIn
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="txtRegFastPassword1"></param>
        /// <param name="tilRegFastPassword1"></param>
        private static void
            TxtCheckInPasswordValidate(Activity activity, string txtRegFastPassword1, TextInputLayout tilRegFastPassword1, TextView txtRegFastPasswordCharacters1,
            TextView txtRegFastPasswordCharacters2, TextView txtRegFastPasswordCharacters3, TextView txtRegFastPasswordCharacters4, TextView txtRegFastPasswordCharacters5,
            ImageView imgCheckInPasswordCharacters, ImageView imgCheckInPasswordCharacters2, ImageView imgCheckInPasswordCharacters3, ImageView imgCheckInPasswordCharacters4, ImageView imgCheckInPasswordCharacters5)
        {

            // All five rule rows are first reset to gray text and a gray icon, so each call starts
            // neutral; the blocks further down repaint every row green or gray from the current
            // password.
            txtRegFastPasswordCharacters1.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
            imgCheckInPasswordCharacters.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            txtRegFastPasswordCharacters2.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
            imgCheckInPasswordCharacters2.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            txtRegFastPasswordCharacters3.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
            imgCheckInPasswordCharacters3.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            txtRegFastPasswordCharacters4.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
            imgCheckInPasswordCharacters4.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            txtRegFastPasswordCharacters5.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
            imgCheckInPasswordCharacters5.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);

            // The four flags are computed on the untrimmed password. They feed both the field's
            // error chain and rule rows 2 to 5.
            bool upper = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidUpperCase(txtRegFastPassword1);
            bool lower = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidLowerCase(txtRegFastPassword1);
            bool number = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidNumberPass(txtRegFastPassword1);
            bool symbol = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidSpecialChar(txtRegFastPassword1);

            // The length gate uses the trimmed length. Zero, or eight or more, enters the rule
            // chain; one to seven goes straight to the minimum-length message. For example, "Ab1!"
            // has trimmed length 4, so only the 8-character error shows, even if its four flags
            // are all set.
            if (txtRegFastPassword1.Trim().Length >= 8 
                || txtRegFastPassword1.Trim().Length == 0)
            {
                // Cleared before the chain, so a password that passes every rule ends with no
                // error.
                tilRegFastPassword1.Error = "";
                tilRegFastPassword1.ErrorEnabled = false;
                tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));

                // Only the first failing rule is reported, checked in the order uppercase,
                // lowercase, number, symbol. For example, if both the upper and number flags are
                // false, only the uppercase message appears. The later rules show up one at a time
                // as the earlier ones are met.
                if (!upper)
                {
                    tilRegFastPassword1.Error = "Tu contraseña debe tener al menos una mayúscula.";
                    tilRegFastPassword1.ErrorEnabled = true;
                    tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
                }
                else if (!lower)
                {
                    tilRegFastPassword1.Error = "Tu contraseña debe tener al menos una minúscula.";
                    tilRegFastPassword1.ErrorEnabled = true;
                    tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
                }
                else if (!number)
                {
                    tilRegFastPassword1.Error = "Tu contraseña debe tener al menos un número.";
                    tilRegFastPassword1.ErrorEnabled = true;
                    tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
                }
                else if (!symbol)
                {
                    tilRegFastPassword1.Error = "Tu contraseña debe tener al menos un símbolo.";
                    tilRegFastPassword1.ErrorEnabled = true;
                    tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
                }
                else
                {
                    tilRegFastPassword1.Error = "";
                    tilRegFastPassword1.ErrorEnabled = false;
                    tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
                }

                // An empty password also passes the length gate and may have picked up a rule
                // message above; this block clears that again, so an empty field never ends with
                // an error.
                if(txtRegFastPassword1.Trim().Length == 0)
                {
                    tilRegFastPassword1.Error = "";
                    tilRegFastPassword1.ErrorEnabled = false;
                    tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
                }
            }
            else
            {
                // The message starts with a newline character, which pushes the text onto its own
                // line inside the error area.
                tilRegFastPassword1.Error = "\nTu contraseña debe tener mínimo 8 caracteres.";
                tilRegFastPassword1.ErrorEnabled = true;
                tilRegFastPassword1.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
            }

            // Row 1 turns green only for a trimmed length from 8 to 30 inclusive; the field error
            // has no upper limit. So a 31-character password shows no length error, yet row 1
            // stays gray.
            if (txtRegFastPassword1.Trim().Length >= 8 && txtRegFastPassword1.Trim().Length <= 30)
            {
                txtRegFastPasswordCharacters1.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.GreenCheck));
                imgCheckInPasswordCharacters.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_green);
            }
            else
            {
                txtRegFastPasswordCharacters1.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
                imgCheckInPasswordCharacters.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            }
            // Rows 2 to 5 follow the four flags one to one, green when the flag is set and gray
            // when not, whatever the length. A short password can therefore turn some rows green
            // while the field still shows the minimum-length error.
            if (!upper)
            {
                txtRegFastPasswordCharacters2.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
                imgCheckInPasswordCharacters2.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            }
            else
            {
                txtRegFastPasswordCharacters2.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.GreenCheck));
                imgCheckInPasswordCharacters2.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_green);
            }
            if (!lower)
            {
                txtRegFastPasswordCharacters3.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
                imgCheckInPasswordCharacters3.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            }
            else
            {
                txtRegFastPasswordCharacters3.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.GreenCheck));
                imgCheckInPasswordCharacters3.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_green);
            }
            if (!number)
            {
                txtRegFastPasswordCharacters4.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
                imgCheckInPasswordCharacters4.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            }
            else
            {
                txtRegFastPasswordCharacters4.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.GreenCheck));
                imgCheckInPasswordCharacters4.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_green);
            }
            if (!symbol)
            {
                txtRegFastPasswordCharacters5.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_light));
                imgCheckInPasswordCharacters5.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_gray);
            }
            else
            {
                txtRegFastPasswordCharacters5.SetTextColor(activity.Resources.GetColor(QuavaTia.Droid.Resource.Color.GreenCheck));
                imgCheckInPasswordCharacters5.SetImageResource(QuavaTia.Droid.Resource.Drawable.check_circle_green);
            }
        }

        /// <summary>
        /// Validate reenter password equals checkIn
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="txtRegFastPassword1"></param>
        /// <param name="txtCheckInReenterPassword"></param>
        /// <param name="tilCheckInReenterPassword"></param>
        private static void
            TxtCheckInReenterPasswordValidate(Activity activity, string txtRegFastPassword1, string txtCheckInReenterPassword,
                TextInputLayout tilCheckInReenterPassword)
        {
            // `string.Equals` here is ordinal and case-sensitive, so "Abc" against "abc" is a
            // mismatch. A confirmation that is empty after trimming clears the error instead of
            // comparing. `validateEqual`, by contrast, tests the untrimmed length, so a
            // spaces-only confirmation is judged differently there.
            if (txtCheckInReenterPassword.Equals(txtRegFastPassword1)
                || (txtCheckInReenterPassword.Trim().Length == 0))
            {
                tilCheckInReenterPassword.Error = null;
                tilCheckInReenterPassword.ErrorEnabled = false;
                tilCheckInReenterPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
            }
            else
            {
                tilCheckInReenterPassword.Error = null;
                // Tells the user to enter the same password; the leading newline puts the text on
                // its own line.
                tilCheckInReenterPassword.Error = "\nDebes ingresar la misma contraseña.";
                tilCheckInReenterPassword.ErrorEnabled = true;
                tilCheckInReenterPassword.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
            }
        }

        /// <summary>
        /// Validate user identification format valid checkIn
        /// </summary>
        /// <param name="txtCheckUserIdentification"></param>
        /// <param name="tilCheckInUserIdentification"></param>
        private static void
            TxtCheckUserIdentificationValidate(Activity activity, string txtCheckUserIdentification,
               TextInputLayout tilCheckInUserIdentification, MaterialSpinner userIdentificationType)
        {
            // Trimming happens before both the empty test and the format check, so surrounding
            // spaces never count as part of the document number.
            string userIdentification = txtCheckUserIdentification.Trim().ToString();

            switch (userIdentification)
            {
                // Trimmed-empty input is caught before the spinner is read, so an empty field
                // needs no selected document type and shows no error.
                case string s when s.Length == 0:
                    hideIdentificationError(activity, tilCheckInUserIdentification, "");
                    break;

                default:
                    // `SelectedItem` must be non-null here, otherwise `ToString` throws a
                    // `NullReferenceException`. The resulting string is compared below against the
                    // exact codes "CE", "CC", "NUIP" and "NIT".
                    var docType = userIdentificationType.SelectedItem.ToString();
                    if (!Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.DocumentNumberIsValidCO(docType, userIdentification))
                    {
                        string message = "";
                        // "CE" loads its message, shows it and leaves the switch at once. The
                        // other codes fall through to one shared `showIdentificationError` call
                        // after the if chain.
                        if (docType == "CE")
                        {
                            message = activity.Resources.GetString(Resource.String.invalid_document_format_CE);
                            showIdentificationError(activity, tilCheckInUserIdentification, message, docType);
                            break;
                        }
                        // Each code loads its own string resource. For a type other than these
                        // codes, the message stays empty but the field is still put into the error
                        // state, with no text.
                        if (docType == "CC")
                        {
                            message = activity.Resources.GetString(Resource.String.invalid_document_format_CC);
                        }
                        else if (docType == "NUIP")
                        {
                            message = activity.Resources.GetString(Resource.String.invalid_document_format_PE);
                        }
                        else if (docType == "NIT")
                        {
                            message = activity.Resources.GetString(Resource.String.invalid_document_format_NIT);
                        }
                        showIdentificationError(activity, tilCheckInUserIdentification, message, docType);
                        break;
                    }
                    else
                    {
                        hideIdentificationError(activity, tilCheckInUserIdentification, docType);
                        break;
                    }
            }
        }

        /// <summary>
        /// Shared error display for the identification field: the message is cleared and set again,
        /// the error is enabled and its color turns red.
        /// </summary>
        private static void showIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification, string message, string itemSelected)
        {  
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.Error = message;
            tilCheckInUserIdentification.ErrorEnabled = true;
            tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
        }

        /// <summary>
        /// Counterpart of `showIdentificationError`: no message, error display off, gray error
        /// color.
        /// </summary>
        private static void hideIdentificationError(Context context, TextInputLayout tilCheckInUserIdentification, string itemSelected)
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.ErrorEnabled = false;
            tilCheckInUserIdentification.SetErrorTextColor(ContextCompat.GetColorStateList(context.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
        }

        /// <summary>
        /// Validate first name format checkin
        /// </summary>
        /// <param name="txtCheckInFirstName"></param>
        /// <param name="tilCheckInFirstName"></param>
        private static void
            TxtCheckInNameValidate(Activity activity, string txtCheckInFirstName, TextInputLayout tilCheckInFirstName)
        {
            // Passes at two or more trimmed characters, or when empty. For example, "A" shows the
            // error, "Al" passes, and "  " trims to empty and passes.
            if (txtCheckInFirstName.Trim().Length >= 2
                || (txtCheckInFirstName.Trim().Length == 0))
            {
                tilCheckInFirstName.Error = null;
                tilCheckInFirstName.ErrorEnabled = false;
                tilCheckInFirstName.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
            }
            else
            {
                tilCheckInFirstName.Error = null;
                // Asks the user to check the first name; the error color turns red.
                tilCheckInFirstName.Error = "Revisa tu nombre, parece que no está correcto.";
                tilCheckInFirstName.ErrorEnabled = true;
                tilCheckInFirstName.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
            }
        }

        /// <summary>
        /// Validate last name format checkIn
        /// </summary>
        /// <param name="txtCheckInFirstSurname"></param>
        /// <param name="tilCheckInFirstSurname"></param>
        private static void
            TxtCheckInSurNameValidate(Activity activity, string txtCheckInFirstSurname, TextInputLayout tilCheckInFirstSurname)
        {
            // Same rule as for the first name, applied to the surname. For example, " B " trims to
            // "B", length 1, and shows the error.
            if (txtCheckInFirstSurname.Trim().Length >= 2
                || (txtCheckInFirstSurname.Trim().Length == 0))
            {
                tilCheckInFirstSurname.Error = null;
                tilCheckInFirstSurname.ErrorEnabled = false;
                tilCheckInFirstSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
            }
            else
            {
                tilCheckInFirstSurname.Error = null;
                // Asks the user to check the surname; the error color turns red.
                tilCheckInFirstSurname.Error = "Revisa tu apellido, parece que no está correcto.";
                tilCheckInFirstSurname.ErrorEnabled = true;
                tilCheckInFirstSurname.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
            }
        }

        /// <summary>
        /// Validate phone format valid checkIn
        /// </summary>
        /// <param name="txtCheckInPhone"></param>
        /// <param name="tilCheckInPhone"></param>
        private static void
            TxtCheckInPhoneValidate(Activity activity, string txtCheckInPhone, TextInputLayout tilCheckInPhone, TextView numberPhoneExample, MaterialSpinner phoneidentificationspinner, TextView phoneErrorMessage)
        {
            // Also reads the phone spinner's `SelectedItem`, which must be non-null. A valid
            // number or a trimmed-empty field shows the example hint and hides the message;
            // otherwise the two swap. Exactly one of the two views is visible after each call.
            if (Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtCheckInPhone, phoneidentificationspinner.SelectedItem.ToString())
                || (txtCheckInPhone.Trim().Length == 0))
            {
                // With no error, the example hint is shown again and the message is emptied and
                // hidden.
                numberPhoneExample.Visibility = ViewStates.Visible;
                phoneErrorMessage.Text = "";
                phoneErrorMessage.SetTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
                phoneErrorMessage.Visibility = ViewStates.Gone;
            }
            else
            {
                // The hint is hidden so the red format message, which carries its own sample
                // number, takes its place.
                numberPhoneExample.Visibility = ViewStates.Gone; 
                phoneErrorMessage.Text = "Revisa el formato del número Ej: +573001234567";
                phoneErrorMessage.SetTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
                phoneErrorMessage.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Listener enabled for screen 1
        /// </summary>
        internal static void
            validateTextChangeEvents(Activity activity, EditText txtRegistFastEmail, EditText txtRegFastPassword1,
                EditText txtRegFastPasswordConfirm, TextInputLayout tilRegFastPasswordConfirm, EditText txtCedulaRegFast, MaterialSpinner userIdentificationCol, EditText EditTNameRegFast, EditText txtLastNameRegFast,
                EditText txtRegFastPhone, MaterialSpinner phoneRegFastspinner, CheckBox termsAndConditionCheck, CheckBox privacyCheck, Button btnRegFast2Next)
        {
            // The flags are recomputed from the current text, so the button state does not depend
            // on whether the focus checks have run.
            bool upper = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidUpperCase(txtRegFastPassword1.Text);
            bool lower = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidLowerCase(txtRegFastPassword1.Text);
            bool number = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidNumberPass(txtRegFastPassword1.Text);
            bool symbol = Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidSpecialChar(txtRegFastPassword1.Text);

            // Equality is taken on untrimmed text and passed to `validateEqual`, so the
            // confirmation field's error refreshes on every text change before the button is
            // decided.
            bool equal = txtRegFastPasswordConfirm.Text.Equals(txtRegFastPassword1.Text);
            validateEqual(activity, txtRegFastPasswordConfirm, tilRegFastPasswordConfirm, equal);

            // The next button is enabled only when every condition holds. Unlike the focus checks,
            // empty fields get no allowance here: first name and surname need two trimmed
            // characters, and the password needs eight trimmed characters and all four flags.
            // There is no 30-character limit in this check. For example, if every field is valid
            // but the privacy box is unchecked, the button is disabled.
            if ((Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidateEmail(txtRegistFastEmail.Text))
                && (!(txtRegFastPassword1.Text.Trim().Length < 8)) && upper && lower && number && symbol && equal
                && (txtRegFastPasswordConfirm.Text.Equals(txtRegFastPassword1.Text))
                && Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.DocumentNumberIsValidCO(userIdentificationCol.SelectedItem.ToString(), txtCedulaRegFast.Text)
                && (EditTNameRegFast.Text.Trim().Length >= 2)
                && (txtLastNameRegFast.Text.Trim().Length >= 2)
                && (Common_Android.CrossSectionalComponents.CrossComponents.TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(txtRegFastPhone.Text, phoneRegFastspinner.SelectedItem.ToString()))
                && termsAndConditionCheck.Checked
                && privacyCheck.Checked)
            {
                enableNextButton(activity, btnRegFast2Next);
            }
            else
            {
                disableNextButton(activity, btnRegFast2Next);
            }
        }

        /// <summary>
        /// The mismatch error shows only when the confirmation has at least one character, counted
        /// without trimming. An empty confirmation always clears the error, even though the button
        /// gate still fails on it when the password is not empty.
        /// </summary>
        private static void validateEqual(Activity activity, EditText txtRegFastPasswordConfirm, TextInputLayout tilRegFastPasswordConfirm, bool equal)
        {
            if (!equal && txtRegFastPasswordConfirm.Text.Length != 0)
            {
                // Tells the user to enter the same password; the text starts on a new line.
                tilRegFastPasswordConfirm.Error = "\nDebes ingresar la misma contraseña.";
                tilRegFastPasswordConfirm.ErrorEnabled = true;
                tilRegFastPasswordConfirm.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.RedError));
            }
            else
            {
                tilRegFastPasswordConfirm.Error = "";
                tilRegFastPasswordConfirm.ErrorEnabled = false;
                tilRegFastPasswordConfirm.SetErrorTextColor(ContextCompat.GetColorStateList(activity.ApplicationContext, QuavaTia.Droid.Resource.Color.gray_light));
            }
        }

        /// <summary>
        /// enableNextButton
        /// </summary>
        /// <param name="context"></param>
        /// <param name="btnCheckInNext"></param>
        internal static void enableNextButton(Context context, Button btnCheckInNext)
        {
            // Enabled look: green button drawable and white2 text. Setting `Enabled` to true is
            // what lets taps reach the button.
            btnCheckInNext.Background = context.Resources.GetDrawable(QuavaTia.Droid.Resource.Drawable.general_green_button);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(QuavaTia.Droid.Resource.Color.white2));
            btnCheckInNext.Enabled = true;
        }

        /// <summary>
        /// disableNextButton
        /// </summary>
        /// <param name="context"></param>
        /// <param name="btnCheckInNext"></param>
        internal static void disableNextButton(Context context, Button btnCheckInNext)
        {
            // Disabled look, the mirror of `enableNextButton`: gray drawable, gray_secondary2
            // text, and `Enabled` false, so the button ignores taps.
            btnCheckInNext.Background = context.Resources.GetDrawable(QuavaTia.Droid.Resource.Drawable.general_gray_button);
            btnCheckInNext.SetTextColor(context.Resources.GetColor(QuavaTia.Droid.Resource.Color.gray_secondary2));
            btnCheckInNext.Enabled = false;
        }

        /// <summary>
        /// Shows a success dialog whose title, message and button text come from string resources.
        /// Tapping the button starts `LoginActivity` from the given activity; nothing here finishes
        /// the calling activity or sets intent flags.
        /// </summary>
        public void ShowInfoDialogRegistrationSuccess(Activity activity)
        {
            var builder = new AlertDialog.Builder(activity);
            // The dialog is created from the builder first, and its title, message and button are
            // then set on the `AlertDialog` itself before `Show`.
            AlertDialog alert = builder.Create();
            alert.SetTitle(activity.Resources.GetString(Resource.String.GeneralRegistrationTitle));
            alert.SetMessage(activity.Resources.GetString(Resource.String.GeneralRegistrationContentRegister));
            alert.SetButton(activity.Resources.GetString(Resource.String.GeneralRegistrationButton), (c, ev) =>
            {
                var i = new Intent(activity, typeof(LoginActivity));
                activity.StartActivity(i);
            });
            alert.Show();
        }

        #endregion
    }
}
