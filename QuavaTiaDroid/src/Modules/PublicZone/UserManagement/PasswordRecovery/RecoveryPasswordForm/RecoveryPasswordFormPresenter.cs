/*
 * Checks a document type and number entered on a password recovery screen and enables the next
 * button only when the number's length fits the selected type, then asks the user business facade
 * to start recovery for that number. The view is the only shared state, and every call goes
 * through it with null-conditional access, so once OnDestroy clears it later calls do nothing.
 * Most edit paths end by recomputing the button state through DataHasChange.
 */
using Data.models.Request.User;


using Data.models.Response.User.Update;
using Data.services.Result;
using Bussiness.Base;
using Bussiness.Facade;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordForm
{
    public class RecoveryPasswordFormPresenter : BasePresenter
    {
        /// <summary>
        /// Nullable because OnDestroy clears it, so a recovery call that finishes after destroy
        /// touches nothing.
        /// </summary>
        private IRecoveryPasswordFormView? view;
        /// <summary>
        /// These codes are compared with the view's document type string using an exact,
        /// case-sensitive string.Equals.
        /// </summary>
        private const string CE = "CE";
        private const string CC = "CC";
        private const string NUIP= "NUIP";
        private const string NIT = "NIT";

        public RecoveryPasswordFormPresenter(IRecoveryPasswordFormView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Revalidates the current number under the new type, since a length that is valid for one
        /// type may not be valid for another. For example, 10 characters pass NIT but fail NUIP.
        /// </summary>
        internal void OnDocumentTypeChanged()
        {
            view?.UpdateDocumentNumberHint();
            OnDocumentNumberChanged();
            DataHasChange();
        }

        /// <summary>
        /// Prefills only from non-empty extras, so null or empty extras leave the view's current
        /// values.
        /// </summary>
        internal void GetExtras()
        {
            string? documentNumberExtra = view?.GetDocumentNumberExtra();
            string? documentTypeExtra = view?.GetDocumentTypeExtra();
            if (! string.IsNullOrEmpty(documentNumberExtra))
            {
                view?.ShowDefaultDocumentNumber(documentNumberExtra);
            }
            if (!string.IsNullOrEmpty(documentTypeExtra))
            {
                view?.ShowDefaultDocumentType(documentTypeExtra);
            }
        }

        internal void OnDocumentNumberChanged()
        {
            string? documentNumber = view?.GetDocumentNumber();
            // Empty input hides any error instead of showing one, yet the button still ends up
            // disabled because IsDocumentNumberValid rejects an empty number.
            if(string.IsNullOrEmpty(documentNumber))
            {
                view?.HideDocumentNumberError();
                DataHasChange();
                return;
            }
            // Spaces are stripped and written back to the view, and the method returns without
            // validating or updating the button. The cleaned value is checked only if this method
            // runs again.
            if (documentNumber.Contains(" "))
            {
                string documentNumberWithoutWhiteSpace = documentNumber.Replace(" ", "");
                view?.SetDocumentNumberWithoutWhiteSpace(documentNumberWithoutWhiteSpace);
                return;
            }
            string? documentType = view?.GetDocumentType();
            // The null-forgiving operator assumes the view always returns a type, so a null type
            // throws here. CE and CC share the same 6–10 character rule.
            if (documentType!.Equals(CE) && !IsValidCC(documentNumber))
            {
                view?.ShowDocumentNumberCeError();
                DataHasChange();
                return;
            }
            if (documentType.Equals(CC) && !IsValidCC(documentNumber))
            {
                view?.ShowDocumentNumberCcError();
                DataHasChange();
                return;
            }
            if (documentType.Equals(NUIP) && !IsValidNUIP(documentNumber))
            {
                view?.ShowDocumentNumberNuipError();
                DataHasChange();
                return;
            }
            if (documentType.Equals(NIT) && !IsValidNIT(documentNumber))
            {
                view?.ShowDocumentNumberNitError();
                DataHasChange();
                return;
            }
            // Reached when the number fits its type, or when the type matches none of the four
            // codes.
            view?.HideDocumentNumberError();
            DataHasChange();
        }

        /// <summary>
        /// Declared async void, so the caller cannot await it. Every early exit hides the loading
        /// dialog that is shown at the start.
        /// </summary>
        internal async void OnNextButtonClicked()
        {
            view?.ShowLoadingDialog();

            if (! (view?.HasConnection() ?? false))
            {
                view?.ShowNotConnectionError();
                view?.HideLoadingDialog();
                return;
            }
            string? documentNumber = view?.GetDocumentNumber();
            ServiceResponse serviceResponse = await UserBusinessFacade.Instance.RecoverPassword(documentNumber!, false, true);
            if (! serviceResponse.Success)
            {
                ShowErrorResponse(serviceResponse.StatusCode);
                view?.HideLoadingDialog();
                return;
            }
            // Exact type comparison, so even a subclass of RecoverPasswordResponse takes this
            // error path.
            if (serviceResponse.ResponseBody.GetType() != typeof(RecoverPasswordResponse))
            {
                view?.ShowDefaultError();
                view?.HideLoadingDialog();
                return;
            }
            RecoverPasswordResponse responseBody = (RecoverPasswordResponse) serviceResponse.ResponseBody;
            if(responseBody.Body == null)
            {
                view?.ShowDefaultError();
                view?.HideLoadingDialog();
                return;
            }
            // A missing email becomes an empty string, so navigation still goes ahead with a
            // non-null value.
            if(responseBody.Body.Email == null)
            {
                responseBody.Body.Email = string.Empty;
            }
            view?.NavigateToPasswordRecoveryValidation(responseBody.Body.Email, documentNumber!);
            view?.HideLoadingDialog();
        }

        /// <summary>
        /// -999 maps to the generic error, and any other failing status is shown as invalid data.
        /// </summary>
        private void ShowErrorResponse(int statuscode)
        {
            if(statuscode == -999)
            {
                view?.ShowDefaultError();
                return;
            }
            view?.ShowInvalidData();
        }

        /// <summary>
        /// The form counts as valid exactly when the document number is valid.
        /// </summary>
        private void DataHasChange()
        {
            if (IsPasswordRecoveryFormValid())
            {
                view?.EnableNextButton();
                return;
            }
            view?.DisableNextButton();
        }

        private bool IsPasswordRecoveryFormValid()
        {
            return IsDocumentNumberValid();
        }

        private bool IsValidCC(string documentNumber)
        {
            if (documentNumber.Length >= 6 && documentNumber.Length <= 10)
            {
                return true;
            }
            return false;
        }

        private bool IsValidCE(string documentNumber)
        {
            if (documentNumber.Length >= 6 && documentNumber.Length <= 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks length only, not content, so any 11 characters pass.
        /// </summary>
        private bool IsValidNUIP(string documentNumber)
        {
            if (documentNumber.Length == 11)
            {
                return true;
            }
            return false;
        }

        private bool IsValidNIT(string documentNumber)
        {
            if (documentNumber.Length == 10)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Any type other than CE, CC or NUIP falls through to the NIT rule of exactly 10
        /// characters. For example, "1234567890" passes and "12345678901" fails.
        /// </summary>
        private bool IsDocumentNumberValid()
        {
            string? documentType = view?.GetDocumentType();
            string? documentNumber = view?.GetDocumentNumber();
            if (string.IsNullOrEmpty(documentNumber))
            {
                return false;
            }
            if (documentType!.Equals(CE))
            {
                return IsValidCE(documentNumber);
            }
            if (documentType.Equals(CC))
            {
                return IsValidCC(documentNumber);
            }
            if (documentType.Equals(NUIP))
            {
                return IsValidNUIP(documentNumber);
            }
            return IsValidNIT(documentNumber);
        }

        /// <summary>
        /// After this, every view call in the presenter becomes a no-op.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
