/*
 * Runs the password-recovery step where the user enters a verification code and a new password.
 * The presenter reads every input through the view and reports results back through it. The Next
 * button first activates the code and, only if that succeeds, sets the password with the same
 * code, mapping any failure status to a view error. Each field change re-runs the checks and
 * enables Next only when the code is non-empty, the password passes all five rules and the
 * confirmation matches.
 */
using Bussiness.Facade;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using System.Text.RegularExpressions;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordValidation
{
    public class PasswordRecoveryValidationPresenter : BasePresenter
    {
        /// <summary>
        /// Cleared by OnDestroy; calls written with ?. are skipped once it is null.
        /// </summary>
        private PIasswordRecoveryValidationView view;

        public PasswordRecoveryValidationPresenter(PIasswordRecoveryValidationView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Asks the facade to send the code again for the document number the view holds. The
        /// loading dialog is hidden on both the failure and the success path.
        /// </summary>
        internal async void OnResendCodeButtonClicked()
        {
            view?.HideCodeError();

            if (!(view?.HasConnection()).Value)
            {
                view?.ShowConnectionError();
                return;
            }

            view?.ShowLoadingDialog();

            var documentNumber = view?.GetDocumentNumber();

            // The two flags are passed as literals here, unlike the SetPassword call below.
            var recoverPasswordResponse = await UserBusinessFacade.Instance.RecoverPassword(documentNumber, false, true);

            if (!recoverPasswordResponse.Success)
            {
                ValidateCodeResentCode(recoverPasswordResponse.StatusCode);
                view?.HideLoadingDialog();
                return;
            }

            view?.HideLoadingDialog();
        }

        /// <summary>
        /// Valid if response failed resending the code
        /// </summary>
        /// <param name="statusCode">Response code</param>
        private void ValidateCodeResentCode(int statusCode)
        {
            // Only -999 gets the generic error; any other failing status, such as 404, is shown as
            // invalid data.
            if(statusCode == -999) 
                view?.ShowDefaultError();
            else
                view?.ShowInvalidData();
            
        }

        /// <summary>
        /// Picks the instruction text by whether the view has an email; null and "" both choose the
        /// variant without email.
        /// </summary>
        internal void SetUpTitle()
        {
            var email = view?.GetUserEmail();
            if (string.IsNullOrEmpty(email))
            {
                view?.ShowInstructionWithoutEmail();
                return;
            }
            view?.ShowInstructionWithEmail();
        }

        internal async void OnNextButtonClicked()
        {
            view?.HideCodeError();
            if (!(view?.HasConnection()).Value)
            {
                view?.ShowConnectionError();
                return;
            }
            view?.ShowLoadingDialog();
            var verificationCode = view?.GetVerificationCode();
            // Activation must succeed before SetPassword runs, and the same verification code is
            // sent to both calls.
            var response = await UserBusinessFacade.Instance.ActivateAccount(verificationCode,false,true);
            if (!response.Success)
            {
                ValidateCodeActivateUser(response.StatusCode);
                view?.HideLoadingDialog();
                return;
            }

            var documentNumber = view?.GetDocumentNumber();
            var password = view?.GetPassword();
            // Reached only after a successful activation; UpdateUserSuccess is called only when
            // this call also succeeds.
            var responseChange = await UserBusinessFacade.Instance.SetPassword(documentNumber, password, verificationCode);
            if (!responseChange.Success)
            {
                ValidateUpdateUser(responseChange.StatusCode);
                view?.HideLoadingDialog();
                return;
            }
            view?.UpdateUserSuccess();

            view?.HideLoadingDialog();
        }

        /// <summary>
        /// Valid code responses update
        /// </summary>
        /// <param name="statusCode">Response code</param>
        private void ValidateUpdateUser(int statusCode)
        {
            // Status 1 is shown as a code error, -999 as the generic error, and anything else,
            // such as 2, as invalid data.
            switch (statusCode)
            {
                case -999:
                    view?.ShowDefaultError();
                    break;
                case 1:
                    view?.ShowCodeError();
                    break;
                default:
                    view?.ShowInvalidData();
                    break;
            }
        }

        /// <summary>
        /// Valid code responses activate account
        /// </summary>
        /// <param name="statusCode">Response code</param>
        private void ValidateCodeActivateUser(int statusCode)
        {
            // Unlike ValidateUpdateUser, every activation failure other than -999 is shown as a
            // code error.
            switch (statusCode)
            {
                case -999:
                    view?.ShowDefaultError();
                    break;
                default:
                    view?.ShowCodeError();
                    break;
            }
        }

        internal void OnVerificationCodeChanged()
        {
            DataHasChange();
        }

        internal void OnPasswordChanged()
        {
            // Only the first failing rule gets true. For "abc": the length check fails with true,
            // uppercase fails with false, lowercase passes, and number and symbol fail with false.
            var hasError = false;

            if (IsPasswordLengthValid()) 
                view?.ShowPasswordLengthSuccess();
             else 
            {
                view?.ShowPasswordLengthFailure(!hasError);
                hasError = true;
            }

            if (IsPasswordUppercaseValid()) 
                view?.ShowPasswordUppercaseSuccess();
            else
            {
                view?.ShowPasswordUppercaseFailure(!hasError);
                hasError = true;
            }

            if (IsPasswordLowercaseValid())
                view?.ShowPasswordLowercaseSuccess();
            else
            {
                view?.ShowPasswordLowercaseFailure(!hasError);
                hasError = true;
            }

            if (IsPasswordNumberValid()) 
                view?.ShowPasswordNumberSuccess();
            else
            {
                view?.ShowPasswordNumberFailure(!hasError);
                hasError = true;
            }

            if (IsPasswordSymbolValid()) 
                view?.ShowPasswordSymbolSuccess();
            else
            {
                view?.ShowPasswordSymbolFailure(!hasError);
                hasError = true;
            }

            // The password error is hidden only when all five rules pass.
            if (!hasError) 
                view?.HidePasswordError();


            // The confirmation depends on the password, so it is checked again here. The Next
            // button state is then updated twice, once inside that call and once below.
            OnPasswordConfirmationChanged();
            DataHasChange();
        }

        internal void OnPasswordConfirmationChanged()
        {
            if (IsPasswordConfirmationValid())
                view?.HidePasswordConfirmationError();
            else 
                view?.ShowPasswordConfirmationError();

            DataHasChange();
        }

        private void DataHasChange()
        {
            if (IsRegisterFormValid())
                view?.EnableNextButton();
            else
                view?.DisableNextButton();
        }

        private bool IsRegisterFormValid()
        {
            // Evaluated left to right and stops at the first false check.
            return IsVerificationCodeValid() && IsPasswordValid()  && IsPasswordConfirmationValid();
        }

        private bool IsPasswordValid()
        {
            return IsPasswordLengthValid() && IsPasswordUppercaseValid() && IsPasswordLowercaseValid() && IsPasswordNumberValid() && IsPasswordSymbolValid();
        }

        private bool IsVerificationCodeValid()
        {
            var code = view?.GetVerificationCode();
            // A null code gives a null length, and null > 0 is false.
            return code?.Length > 0;
        }

        private bool IsPasswordLengthValid()
        {
            // Requires at least 8 characters. A null password makes the comparison false.
            return view?.GetPassword()?.Length >= 8;
        }

        private bool IsPasswordUppercaseValid()
        {
            // Passes if any ASCII uppercase letter appears anywhere; "É" does not count.
            return Regex.IsMatch(view?.GetPassword(), "[A-Z]+");
        }

        private bool IsPasswordLowercaseValid()
        {
            return Regex.IsMatch(view?.GetPassword(), "[a-z]+");
        }

        private bool IsPasswordNumberValid()
        {
            return Regex.IsMatch(view?.GetPassword(), "[0-9]+");
        }

        private bool IsPasswordSymbolValid()
        {
            // \W matches any non-word character, so a space or "!" passes, but "_" does not,
            // because it is a word character.
            return Regex.IsMatch(view?.GetPassword(), "[\\W]+");
        }

        private bool IsPasswordConfirmationValid()
        {
            // Compares the two strings with case-sensitive ordinal equality; "Abc1!xyz" and
            // "abc1!xyz" do not match. A null password gives false.
            return view?.GetPassword()?.Equals(view?.GetPasswordConfirmation()) == true;
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
