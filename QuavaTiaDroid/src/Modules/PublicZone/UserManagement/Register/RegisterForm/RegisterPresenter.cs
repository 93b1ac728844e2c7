/*
 * Validates a sign-up form field by field as the user edits it, and submits the finished form to
 * create an account. Each On...Changed handler reads the current input back from the view and
 * shows or hides that field's error. It then calls DataHasChange, which re-runs every check
 * through IsRegisterFormValid to enable or disable the next button. OnNextButtonClicked copies the
 * view's fields into a NewAccountBody, sends it through the user business facade, and maps a
 * failed response's status code to an error message before navigating on. The presenter keeps no
 * form state of its own, only the view reference, which OnDestroy clears so later null-conditional
 * calls do nothing.
 */
using System;
using System.Text.RegularExpressions;
using Bussiness.Base;
using Bussiness.Facade;
using Data.models.Request.User.Create;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.App.SSLExceptionManager;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterForm
{
    public class RegisterPresenter : BasePresenter
    {
        public RegisterPresenter(IRegisterFragmentView registerView)
        {
            view = registerView;
        }

        public override void OnDestroy()
        {
            view = null;
        }

        public void OnFirstNameChanged()
        {
            if (IsFirstNameValid())
            {
                view?.HideFirstNameError();
            }
            else
            {
                view?.ShowFirstNameError();
            }
            // The next button depends on every field, so each handler ends by re-checking the
            // whole form rather than just this field.
            DataHasChange();
        }

        public void OnSurnameChanged()
        {
            if (IsSurnameValid())
            {
                view?.HideSurnameError();
            }
            else
            {
                view?.ShowSurnameError();
            }
            DataHasChange();
        }

        public void OnDocumentTypeChanged()
        {
            view?.UpdateDocumentNumberHint();
            // The number is re-validated because its allowed length depends on the type; for
            // example an 11-character number valid for NUIP becomes invalid after switching to
            // NIT, which needs exactly 10.
            OnDocumentNumberChanged();
            DataHasChange();
        }

        public void OnDocumentNumberChanged()
        {
            string documentNumber = view?.GetDocumentNumber();

            // An empty number hides the error so an untouched field is not flagged, but
            // IsDocumentNumberValid still returns false for it, keeping the next button disabled.
            if (string.IsNullOrEmpty(documentNumber))
            {
                view?.HideDocumentNumberError();
                DataHasChange();
                return;
            }

            string documentType = view?.GetDocumentType();
            // Each branch checks the length for its type and returns early on failure; a type not
            // listed here falls through and hides the error.
            if (documentType.Equals(CE))
            {
                if (!IsValidCC(documentNumber))
                {
                    view?.ShowDocumentNumberCeError();
                    DataHasChange();
                    return;
                }
            }
            else if (documentType.Equals(CC))
            {
                if (!IsValidCC(documentNumber))
                {
                    view?.ShowDocumentNumberCcError();
                    DataHasChange();
                    return;
                }
            }
            else if (documentType.Equals(NUIP))
            {
                if (!IsValidNUIP(documentNumber))
                {
                    view?.ShowDocumentNumberNuipError();
                    DataHasChange();
                    return;
                }
            }
            else if (documentType.Equals(NIT))
            {
                if (!IsValidNIT(documentNumber))
                {
                    view?.ShowDocumentNumberNitError();
                    DataHasChange();
                    return;
                }
            }
            
            view?.HideDocumentNumberError();
            DataHasChange();
        }

        public void OnEmailChanged()
        {
            if (IsEmailValid())
            {
                view?.HideEmailError();
            }
            else
            {
                view?.ShowEmailError();
            }
            DataHasChange();
        }

        public void OnCellphonenumberChanged()
        {
            if (IsCellphonenumberValid())
            {
                view?.HideCellphoneError();
            }
            else
            {
                view?.ShowCellphoneError();
            }
            DataHasChange();
        }

        public void OnPasswordChanged()
        {
            // Tracks whether a failure message has already been shown, so only the first failing
            // rule is passed true; for "abc", length gets true while uppercase, number and symbol
            // get false.
            var isFirstMessage = false;

            if (IsPasswordLengthValid())
            {
                view?.ShowPasswordLengthSuccess();
            }
            else
            {
                view?.ShowPasswordLengthFailure(!isFirstMessage);
                isFirstMessage = true;
            }

            if (IsPasswordUppercaseValid())
            {
                view?.ShowPasswordUppercaseSuccess();
            }
            else
            {
                view?.ShowPasswordUppercaseFailure(!isFirstMessage);
                isFirstMessage = true;
            }

            if (IsPasswordLowercaseValid())
            {
                view?.ShowPasswordLowercaseSuccess();
            }
            else
            {
                view?.ShowPasswordLowercaseFailure(!isFirstMessage);
                isFirstMessage = true;
            }

            if (IsPasswordNumberValid())
            {
                view?.ShowPasswordNumberSuccess();
            }
            else
            {
                view?.ShowPasswordNumberFailure(!isFirstMessage);
                isFirstMessage = true;
            }

            if (IsPasswordSymbolValid())
            {
                view?.ShowPasswordSymbolSuccess();
            }
            else
            {
                view?.ShowPasswordSymbolFailure(!isFirstMessage);
                isFirstMessage = true;
            }

            // The shared password error is hidden only when all five rules pass.
            if (!isFirstMessage) view?.HidePasswordError();
            // Changing the password can make a previously matching confirmation stale, so the
            // confirmation is checked again.
            OnPasswordConfirmationChanged();
            DataHasChange();
        }

        public void OnPasswordConfirmationChanged()
        {
            if (IsPasswordConfirmationValid())
            {
                view?.HidePasswordConfirmationError();
            }
            else
            {
                view?.ShowPasswordConfirmationError();
            }
            DataHasChange();
        }

        public void OnDataProtectionChanged()
        {
            // The browser opens only when the box becomes checked; unchecking just updates the
            // next button.
            if (IsDataProtectionValid())
            {
                view?.ShowProtectedDataBrowser();
            }
            DataHasChange();
        }

        public void OnProtectedDataClicked()
        {
            view?.ShowProtectedDataBrowser();
        }

        public async void OnNextButtonClicked()
        {
            view?.ShowLoadingDialog();
            // The loading dialog is shown first, so every exit path below must hide it again.
            var hasConnection = view.HasConnection();

            if (!hasConnection)
            {
                view?.ShowNotConnectionError();
                view?.HideLoadingDialog();
                return;
            }

            // Username and document number both come from the same field; the unused name parts
            // and the secondary phone are sent as empty strings.
            var newAccountBody = new NewAccountBody
            {
                TipoCliente = PERSON,
                Username = view?.GetDocumentNumber(),
                NumeroDocumento = view?.GetDocumentNumber(),
                TipoDocumento = view?.GetDocumentType(),
                Nombre = view?.GetFirstName(),
                SegundoNombre = string.Empty,
                ApellidoPaterno = view?.GetSurname(),
                ApellidoMaterno = string.Empty,
                TelefonoPrincipal = view?.GetCellphoneNumber(),
                TelefonoSecundario = string.Empty,
                Email = view?.GetEmail(),
                Password = view?.GetPassword(),
                Consentimiento = false,
                ConsentimientoMarketing = false,
                ConsentimientoTerceros = false,
                ConsentimientoPerfil = true,
                FlagNotificacionesEmail = false,
                FlagFacturaElectronica = false,
                FlagEmailOlvidado = false
            };

            var response = await BusinessBase<UserBusinessFacade>.Instance.CreateNewAccount(newAccountBody);
            // When RetrieveResponse returns true, the response counts as already dealt with: the
            // dialog closes and no error message or navigation follows.
            if (await SSLExceptionManagerCore.RetrieveResponse(response, false)) {
                view?.HideLoadingDialog();
                return;
            }

            if (!response.Success)
            {
                ShowErrorResponse(response.StatusCode, response.Message);
                view?.HideLoadingDialog();
                return;
            }

            view?.NavigateToNextSection();
            view?.HideLoadingDialog();
        }

        /// <summary>
        /// Maps -999 to the default error and 15 to the registered-user error; 32 is ambiguous, so
        /// its message decides. Any other code shows the invalid-request error.
        /// </summary>
        void ShowErrorResponse(int statuscode, string message)
        {
            switch (statuscode)
            {
                case -999:
                    view?.SowDefaultError();
                    break;
                case 15:
                    view?.SowRegisteredError();
                    break;
                case 32:
                    // The message is lowercased before the search, so "El usuario YA EXISTE"
                    // matches REGISTERED_USER and shows the registered-user error.
                    if (message.ToLower().Contains(REGISTERED_USER))
                        view?.SowRegisteredError();
                    else
                        view?.SowInvalidaRequestError();
                    break;
                default:
                    view?.SowInvalidaRequestError();
                    break;
            }
        }

        void DataHasChange()
        {
            if (IsRegisterFormValid())
            {
                view?.EnableNextButton();
            }
            else
            {
                view?.DisableNextButton();
            }
        }

        bool IsRegisterFormValid()
        {
            // The && chain stops at the first failing check; the order changes only how many
            // checks run, not the result.
            return IsFirstNameValid() && IsSurnameValid() && IsDocumentTypeValid() && IsDocumentNumberValid() && IsEmailValid() && IsCellphonenumberValid() && IsPasswordValid() && IsPasswordConfirmationValid() && IsDataProtectionValid();
        }

        bool IsFirstNameValid()
        {
            string firstName = view?.GetFirstName();
            // A null value makes the lifted comparison null > 0, which is false.
            return firstName?.Length > 0;
        }

        bool IsSurnameValid()
        {
            string firstName = view?.GetSurname();
            return firstName?.Length > 0;
        }

        bool IsDocumentTypeValid()
        {
            // Every document type is accepted, so the number check alone decides this part.
            return true;
        }

        bool IsDocumentNumberValid()
        {
            var documentType = view?.GetDocumentType();
            var documentNumber = view?.GetDocumentNumber();

            // Empty is invalid here even though OnDocumentNumberChanged hides the error for it.
            if (string.IsNullOrEmpty(documentNumber))
                return false;
            
            if (documentType.Equals(CE))
                return IsValidCE(documentNumber);
            
            if (documentType.Equals(CC))
                return IsValidCC(documentNumber);
            
            if (documentType.Equals(NUIP))
                return IsValidNUIP(documentNumber);
            
            // Any type other than CE, CC or NUIP is held to the NIT rule of exactly 10 characters.
            return IsValidNIT(documentNumber);
        }

        bool IsValidCE(string documentNumber)
        {
            // Accepts 6 to 10 characters inclusive; it counts characters, not digits.
            return documentNumber.Length >= 6 && documentNumber.Length <= 10;
        }

        bool IsValidCC(string documentNumber)
        {
            return documentNumber.Length >= 6 && documentNumber.Length <= 10;
        }

        bool IsValidNUIP(string documentNumber)
        {
            // NUIP needs exactly 11 characters.
            return documentNumber.Length == 11;
        }

        bool IsValidNIT(string documentNumber)
        {
            return documentNumber.Length == 10;
        }

        bool IsEmailValid()
        {
            return Regex.IsMatch(view?.GetEmail(), "^[a-zA-Z]{1}[\\wñÑ\\.]*@[\\w-]+(?:\\.[\\w-]+){0,}\\.[a-zA-Z]+$");
        }

        bool IsCellphonenumberValid()
        {
            // Exactly ten digits starting with 3, for example "3001234567".
            return Regex.IsMatch(view?.GetCellphoneNumber(), "^3[0-9]{9}$");
        }

        bool IsPasswordValid()
        {
            return IsPasswordLengthValid() && IsPasswordUppercaseValid() && IsPasswordLowercaseValid() && IsPasswordNumberValid() && IsPasswordSymbolValid();
        }

        bool IsPasswordLengthValid()
        {
            // A null password makes the comparison false.
            return view?.GetPassword()?.Length >= 8;
        }

        bool IsPasswordUppercaseValid()
        {
            // The pattern is unanchored, so one uppercase letter anywhere is enough.
            return Regex.IsMatch(view?.GetPassword(), "[A-Z]+");
        }

        bool IsPasswordLowercaseValid()
        {
            return Regex.IsMatch(view?.GetPassword(), "[a-z]+");
        }

        bool IsPasswordNumberValid()
        {
            return Regex.IsMatch(view?.GetPassword(), "[0-9]+");
        }

        bool IsPasswordSymbolValid()
        {
            // \W matches any non-word character, so a space or punctuation counts as a symbol,
            // while "_" and digits do not.
            return Regex.IsMatch(view?.GetPassword(), "[\\W]+");
        }

        bool IsPasswordConfirmationValid()
        {
            // Ordinal, case-sensitive comparison; a null password yields false through ??.
            return view?.GetPassword()?.Equals(view?.GetPasswordConfirmation()) ?? false;
        }

        bool IsDataProtectionValid()
        {
            // A null view reads as not accepted.
            return view?.GetDataProtection() ?? false;
        }

        public RegisterModel GetRegisterModel()
        {
            // Snapshots the current inputs, including the confirmation, which the account request
            // does not send.
            return new RegisterModel()
            {
                FirstName = view?.GetFirstName(),
                Surname = view?.GetSurname(),
                DocumentType = view?.GetDocumentType(),
                DocumentNumber = view?.GetDocumentNumber(),
                Email = view?.GetEmail(),
                CellphoneNumber = view?.GetCellphoneNumber(),
                Password = view?.GetPassword(),
                PasswordConfirmation = view?.GetPasswordConfirmation()
            };
        }

        /// <summary>
        /// Cleared by OnDestroy; every use after that is skipped through ?. except HasConnection.
        /// </summary>
        IRegisterFragmentView view;

        /// <summary>
        /// Sent as TipoCliente in every new account request.
        /// </summary>
        const string PERSON = "PERSONA";

        /// <summary>
        /// Compared against a lowercased message, so it must stay lowercase to ever match.
        /// </summary>
        const string REGISTERED_USER = "ya existe";

        const string CE = "CE";

        const string CC = "CC";

        const string NUIP = "NUIP";

        const string NIT = "NIT";
    }
}
