/*
 * Validates the change-password form field by field and submits it. Each validator marks its own
 * field as valid or invalid, then asks the view for the status of all fields and enables the
 * submit button only when the first three statuses are true. The current password is checked
 * against the password stored in the local session. The new password is checked against five
 * rules, and the repeated password must match the new one. Submitting calls the service, turns
 * failure status codes into messages, and on success saves the new password in the session and
 * navigates away.
 */
using System;
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Profile.ChangePassword
{
    public class ChangePasswordPresenter : BasePresenter
    {
        private IChangePassword view;

        public ChangePasswordPresenter(IChangePassword changePasswordView)
        {
            this.view = changePasswordView;
        }
        /// <summary>
        /// An empty value, a missing session, a missing stored password or a mismatch all show the
        /// same error and disable the button.
        /// </summary>
        public void ValidateCurrentPassword(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                view?.ShowErrorCurrentPassword();
                view?.DisableButtonValidation();
                return;
            }

            var user = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

            if (user == null || string.IsNullOrEmpty(user.Password))
            {
                view?.ShowErrorCurrentPassword();
                view?.DisableButtonValidation();
                return;
            }

            // `!=` on strings compares ordinally, so the check is case-sensitive.
            if (user.Password != value)
            {
                view?.ShowErrorCurrentPassword();
                view?.DisableButtonValidation();
                return;
            }

            // A valid field alone does not enable the button; the other fields must also be
            // reported valid.
            view?.ShowSuccessCurrentPassword();

            if (!GetStatusValidation())
            {
                view?.DisableButtonValidation();
                return;
            }

            view?.EnableButtonValidation();
        }

        /// <summary>
        /// Each rule is checked and shown on its own, so the user sees the state of all five checks
        /// on every call.
        /// </summary>
        public void ValidateNewPassword(string password)
        {
            var minLength = PasswordValidations.ValidMinLength(password);
            var upperCase = PasswordValidations.ValidUpperCase(password);
            var lowerCase = PasswordValidations.ValidLowerCase(password);
            var numberPass = PasswordValidations.ValidNumberPass(password);
            var specialCharacter = PasswordValidations.ValidSpecialChar(password);

            if (minLength)
            {
                view?.ShowSuccessCheckInPasswordCharacters();
            }
            else
            {
                view?.ShowErrorCheckInPasswordCharacters();
            }

            if (upperCase)
            {
                view?.ShowSuccessCheckInPasswordCapitalLetter();
            }
            else
            {
                view?.ShowErrorCheckInPasswordCapitalLetter();
            }

            if (lowerCase)
            {
                view?.ShowSuccessCheckInPasswordLowerCase();
            }
            else
            {
                view?.ShowErrorCheckInPasswordLowerCase();
            }

            if (numberPass)
            {
                view?.ShowSuccessCheckInPasswordNumber();
            }
            else
            {
                view?.ShowErrorCheckInPasswordNumber();
            }

            if (specialCharacter)
            {
                view?.ShowSuccessCheckInPasswordSymbol();
            }
            else
            {
                view?.ShowErrorCheckInPasswordSymbol();
            }

            // When any rule fails, the button is disabled before the method returns.
            if (!GetStatusNewPasswordValidation(minLength, upperCase, lowerCase, numberPass, specialCharacter))
            {
                view?.ShowErrorNewPassword();
                view?.DisableButtonValidation();
                return;
            }

            view?.ShowSuccessNewPassword();

            if (!GetStatusValidation())
            {
                view?.DisableButtonValidation();
                return;
            }

            view?.EnableButtonValidation();

        }

        public void ValidateRepeatPassword(string repeatNewPassword)
        {
            if (string.IsNullOrEmpty(repeatNewPassword))
            {
                view?.ShowErrorRepeatPassword();
                view?.DisableButtonValidation();
                return;
            }

            // The repeated value is compared with whatever is in the new-password field at this
            // moment, not with a stored value.
            var newPassword = view?.GetNewPassword();

            if (!PasswordValidations.IsSamePassword(newPassword, repeatNewPassword))
            {
                view?.ShowErrorRepeatPassword();
                view?.DisableButtonValidation();
                return;
            }

            view?.ShowSuccessRepeatPassword();

            if (!GetStatusValidation())
            {
                view?.DisableButtonValidation();
                return;
            }

            view?.EnableButtonValidation();
        }

        /// <summary>
        /// Only the first three entries from the view are read. Missing entries become false
        /// through `FirstOrDefault`, so a list like [true, true] gives a third value of false and
        /// the method returns false.
        /// </summary>
        private bool GetStatusValidation()
        {
            bool isActiveButton = false;

            var validations = view?.GetStatusValidation();
            var validation1 = validations.FirstOrDefault();
            var validation2 = validations.Skip(1).FirstOrDefault();
            var validation3 = validations.Skip(2).FirstOrDefault();

            if (validation1 && validation2 && validation3)
            {
                isActiveButton = true;
            }
            return isActiveButton;
        }

        private bool GetStatusNewPasswordValidation(bool minLength, bool upperCase, bool lowerCase, bool numberPass, bool specialCharacter)
        {
            bool isActiveButton = false;

            // All five rules must pass, so for example a password that fails only the symbol rule
            // is rejected.
            if (minLength && upperCase && lowerCase && numberPass && specialCharacter)
            {
                isActiveButton = true;
            }

            return isActiveButton;
        }

        public async void CallServiceChangePassword(string currentPass, string newPass)
        {
            view?.ShowLoadingDialog();

            var user = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

            // Without a session username, no request is sent and a system error is shown.
            if (user == null || string.IsNullOrEmpty(user.Username))
            {
                view?.HideLoadingDialog();
                view?.ShowSystemError();
                return;
            }

            ServiceResponse currentState = await BusinessBase<UserBusinessFacade>.Instance
                .ChangePassword(user.Username, currentPass, newPass);
            
            if (!currentState.Success)
            {
                // Every branch hides the dialog first. -1 shows the internet error, 204 shows
                // invalid data, and -999 or any other code shows a system error.
                switch (currentState.StatusCode)
                {
                    case -999:
                        view?.HideLoadingDialog();
                        view?.ShowSystemError();
                        break;

                    case -1:
                        view?.HideLoadingDialog();
                        view?.ShowInternetError();
                        break;

                    case 204:
                        view?.HideLoadingDialog();
                        view?.ShowInvalidData();
                        break;

                    default:
                        view?.HideLoadingDialog();
                        view?.ShowSystemError();
                        break;
                }
                return;
            }

            // The session is saved with the new password so that later current-password checks
            // compare against it. The username and user data are kept, and the last argument is an
            // empty string.
            ValidationUtility.SaveUserSession(user.Username, newPass, user.userData, "");
            view?.HideLoadingDialog();
            view?.NavigateToMyEvvanix();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
