/*
 * Holds the quick registration screen's field logic as static helpers, called by the activity on
 * every focus and text change, plus an instance method that shows the existing-user dialog. Focus
 * changes run EditTextMessageValidation, which updates the email, phone and document error
 * displays. Text changes run TextChangeEditText, which enables the consult button only when the
 * document is valid together with a valid email or phone. Every check goes through the shared
 * TransverseUtilitiesAndroid validators and reads the spinners' selected item text, so both
 * spinners must have adapters before any event fires.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using CrossComponents = Common_Android.CrossSectionalComponents.CrossComponents;
using QuavaTia.Droid.App.Login;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;



namespace QuavaTia.Droid.App.Register
{
    public class RegistrationFastPresenter
    {
        /// <summary>
        /// The screen this presenter drives; it is set once in the constructor.
        /// </summary>
        private readonly IRegistrationFastView view;

        public RegistrationFastPresenter(IRegistrationFastView RegistrationFastView)
        {
            view = RegistrationFastView;
        }
        /// <summary>
        /// Goes straight to the second step, bypassing the account and client-info checks that the
        /// activity runs on its own button click.
        /// </summary>
        public void OnClickedConsultButton()
        {
            view.NavigateToRegistrationFastTwo();
        }
        
        /// <summary>
        /// Validates email, phone and document in that order; each check updates only its own
        /// widgets, so one field's error never hides another's.
        /// </summary>
        internal static void EditTextMessageValidation(
            RegistrationFastActivity registrationFastActivity,
            EditText txtCheckUserIdentification,
            TextInputLayout tilCheckInUserIdentification,
            MaterialSpinner userIdentificationType,
            EditText txtRegistFastEmail,
            TextInputLayout tilRegistFastEmail,
            EditText txtRegFastPhone,
            TextInputLayout tilRegFastPhone,
            MaterialSpinner phoneIdentificationSpinner,
            TextView numberPhoneExample,
            TextView phoneErrorMessage
            )
        {
            TxtCheckInEmailValidate(
                registrationFastActivity,
                txtRegistFastEmail.Text,
                tilRegistFastEmail
                );
            
            TxtCheckInPhoneValidate(
                registrationFastActivity,
                txtRegFastPhone.Text,
                tilRegFastPhone,
                numberPhoneExample,
                phoneIdentificationSpinner,
                phoneErrorMessage
                );

            TxtCheckUserIdentificationValidate(
                registrationFastActivity,
                txtCheckUserIdentification.Text,
                tilCheckInUserIdentification,
                userIdentificationType
                );

        }
        /// <summary>
        /// A blank or whitespace-only number clears the error instead of flagging it, so an
        /// untouched field shows nothing. Otherwise the trimmed text is checked against the rules
        /// for the selected document type.
        /// </summary>
        private static void TxtCheckUserIdentificationValidate(
            Activity activity,
            string txtCheckUserIdentification,
            TextInputLayout tilCheckInUserIdentification,
            MaterialSpinner userIdentificationType
            )
        {
            var userCheckIn = txtCheckUserIdentification.Trim();
            if (userCheckIn.Length==0)
            {
                hideIdentificationError(
                            activity,
                            tilCheckInUserIdentification,
                            ""
                            );
                return;
            }
            string itemSelected = userIdentificationType.SelectedItem.ToString();

            var isValidUserIdentification = 
                CrossComponents.TransverseUtilitiesAndroid.DocumentNumberIsValidCO(
                    itemSelected, 
                    userCheckIn
                );

            if (!isValidUserIdentification)
            {

                string messageError = "";
                // A document type not listed here leaves the message empty, so the layout enters
                // its error state with blank text.
                switch (itemSelected)
                {
                    case "CE":
                        messageError = activity.Resources.GetString(Resource.String.input_consult_user_identification_txt_checkin_validate_long_ce);
                        break;
                    case "CC":
                        messageError = activity.Resources.GetString(Resource.String.input_consult_user_identification_txt_checkin_validate_long_cc);
                        break;
                    case "NUIP":
                        messageError = activity.Resources.GetString(Resource.String.input_consult_user_identification_txt_checkin_validate_long_nuip);
                        break;
                    case "NIT":
                        messageError = activity.Resources.GetString(Resource.String.input_consult_user_identification_txt_checkin_validate_long_nit);
                        break;
            }
                showIdentificationError(
                    activity,
                    tilCheckInUserIdentification,
                    messageError,
                    itemSelected
                    );
                return;
            }
            // Reached only for a valid number; it clears both the message and the error state.
            hideIdentificationError(
                activity,
                tilCheckInUserIdentification,
                itemSelected
                );
        }

        private static void showIdentificationError(
            Context context,
            TextInputLayout tilCheckInUserIdentification,
            string message,
            string itemSelected
            )
        {
            
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.Error = message;
            tilCheckInUserIdentification.ErrorEnabled = true;
            tilCheckInUserIdentification.SetErrorTextColor(
                ContextCompat.GetColorStateList(
                    context.ApplicationContext,
                    Resource.Color.error_text
                    ));
        }

        private static void hideIdentificationError(
            Context context,
            TextInputLayout tilCheckInUserIdentification,
            string itemSelected
            )
        {
            tilCheckInUserIdentification.Error = null;
            tilCheckInUserIdentification.ErrorEnabled = false;
            tilCheckInUserIdentification.SetErrorTextColor(
                ContextCompat.GetColorStateList(
                    context.ApplicationContext,
                    Resource.Color.transparent
                    ));
        }

        /// <summary>
        /// The email is optional on this screen: blank input counts as acceptable. The validator
        /// sees the untrimmed text, while the blank test trims it.
        /// </summary>
        private static void TxtCheckInEmailValidate(
            Activity activity,
            string txtRegistFastEmail,
            TextInputLayout tilRegistFastEmail)
        {
            bool isValidRegistFastEmail=
                CrossComponents.TransverseUtilitiesAndroid.ValidateEmail(txtRegistFastEmail);
            
            // Valid or blank input removes the error and makes its colour transparent; anything
            // else falls through to the error branch.
            if (isValidRegistFastEmail || txtRegistFastEmail.Trim().Length==0)
            {
                tilRegistFastEmail.Error = null;
                tilRegistFastEmail.ErrorEnabled = false;
                tilRegistFastEmail.SetErrorTextColor(
                    ContextCompat.GetColorStateList(
                        activity.ApplicationContext,
                        Resource.Color.transparent
                    ));
                return;
            }

            tilRegistFastEmail.Error = null;
            tilRegistFastEmail.Error = "Revisa tu correo, parece que no está correcto.";
            tilRegistFastEmail.ErrorEnabled = true;
            tilRegistFastEmail.SetErrorTextColor(
                ContextCompat.GetColorStateList(
                    activity.ApplicationContext,
                    Resource.Color.error_text
                ));
        }
        /// <summary>
        /// The number is validated without its prefix, against the rules for the prefix item
        /// selected in the spinner.
        /// </summary>
        private static void TxtCheckInPhoneValidate(
            Activity activity,
            string txtCheckInPhone,
            TextInputLayout tilCheckInPhone, 
            TextView numberPhoneExample,
            MaterialSpinner phoneidentificationspinner,
            TextView phoneErrorMessage
            )
        {
            bool isValidPhone = CrossComponents.TransverseUtilitiesAndroid
                .ValidatePhonesCOwithoutPrefix(
                    txtCheckInPhone,
                    phoneidentificationspinner.SelectedItem.ToString());
            // Blank or valid input shows the example view and hides the error text; invalid input
            // swaps the two views and turns the error text the error colour.
            if (isValidPhone || (txtCheckInPhone.Trim().Length==0))
            {
                numberPhoneExample.Visibility = ViewStates.Visible;
                phoneErrorMessage.Text = "";
                phoneErrorMessage.SetTextColor(
                    ContextCompat.GetColorStateList(
                        activity.ApplicationContext,
                        Resource.Color.transparent
                    ));

                phoneErrorMessage.Visibility = ViewStates.Gone;
                return;
            }

            numberPhoneExample.Visibility = ViewStates.Gone;
            phoneErrorMessage.Text = "Revisa el formato del número Ej: +573001234567";
            phoneErrorMessage.SetTextColor(
                ContextCompat.GetColorStateList(
                    activity.ApplicationContext,
                    Resource.Color.error_text
                ));
            phoneErrorMessage.Visibility = ViewStates.Visible;

        }

        /// <summary>
        /// Example: a valid document with an invalid email but a valid phone enables the button,
        /// because only one contact field needs to pass. An invalid document always disables it.
        /// Unlike the focus validation, the document number is not trimmed here.
        /// </summary>
        public static void TextChangeEditText(
            Activity activity,
            EditText txtCedula,
            EditText txtRegistFastEmail,
            EditText txtRegFastPhone,
            MaterialSpinner userIdentificationCol,
            MaterialSpinner phoneIdentificationSpinner,
            Button btnConsultar)
        {
            var identificationNumber = txtCedula.Text;
            
            var typeIdentification = userIdentificationCol.SelectedItem.ToString();
            
            var isValidRegMail =
                CrossComponents.TransverseUtilitiesAndroid.ValidateEmail(txtRegistFastEmail.Text) ||
                CrossComponents.TransverseUtilitiesAndroid.ValidatePhonesCOwithoutPrefix(
                     txtRegFastPhone.Text, 
                     phoneIdentificationSpinner.SelectedItem.ToString()
                );

            var isValidDocumentNumber = 
                CrossComponents.TransverseUtilitiesAndroid.DocumentNumberIsValidCO(
                    typeIdentification, 
                    identificationNumber
                )
            ;
            

            if (isValidDocumentNumber && isValidRegMail)
            {
                enableNextButton(activity,btnConsultar);
                return;
            }
            disableNextButton(activity, btnConsultar);
        }

        /// <summary>
        /// Green background, white text and enabled state are set together, so the button's look
        /// always matches whether it can be pressed.
        /// </summary>
        private static void enableNextButton(
            Context context,
            Button btnConsultar
            )
        {
            btnConsultar.Background = context.Resources.GetDrawable(Resource.Drawable.rounded_button_ligth_green);
            btnConsultar.SetTextColor(context.Resources.GetColor(Resource.Color.white));
            btnConsultar.Enabled = true;
        }
        
        /// <summary>
        /// Mirrors the disabled look applied in the activity's OnCreate.
        /// </summary>
        private static void disableNextButton(
            Context context,
            Button btnConsultar
            )
        {
            btnConsultar.Background = context.Resources.GetDrawable(Resource.Drawable.rounded_button_disabled);
            btnConsultar.SetTextColor(context.Resources.GetColor(Resource.Color.white60));
            btnConsultar.Enabled = false;

        }
        

        /// <summary>
        /// The dialog is created first and then given its title, message and one button. Its
        /// handler opens LoginActivity without finishing the calling activity.
        /// </summary>
        public void ShowInfoDialog(Activity activity)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            AlertDialog alert = builder.Create();
            alert.SetTitle(activity.Resources.GetString(Resource.String.registration_fast_user_reg));
            alert.SetMessage(activity.Resources.GetString(Resource.String.registration_fast_dialog_message));
            alert.SetButton(
                activity.Resources.GetString(Resource.String.registration_fast_dialog_btn_ok), 
                (c, ev) =>
                {
                    var registerfirsttime = new Intent(activity, typeof(LoginActivity));
                    activity.StartActivity(registerfirsttime);
                }
            );
            alert.Show();
        }
    }
    
}
