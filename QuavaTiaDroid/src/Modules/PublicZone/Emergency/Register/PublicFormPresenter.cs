/*
 * Checks a personal-data form field by field as the user edits it, showing or hiding each field's
 * error and then deciding again whether the whole form may go on. On next, it hands a snapshot of
 * the fields and the view's supply detail to the next section. It also writes the same values into
 * the last AnonymousUserData record in Realm, which LoadData reads back to refill the form. The
 * supply screen stores the client number in that same record, and this presenter leaves that field
 * alone. OnDestroy sets the view to null.
 */
using System;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicForm;
using System.Linq;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;


using Realms;
using Data.models;
using Data.models.ManageLocalData;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Register
{
    public class PublicFormPresenter : BasePresenter
    {
        /// <summary>
        /// This is cleared in OnDestroy; methods that dereference it without ?. must run while the
        /// screen is alive.
        /// </summary>
        private IPublicFormView view;

        public PublicFormPresenter(IPublicFormView publicFormView)
        {
            view = publicFormView;
        }

        public void OnClickedBackButton()
        {
            view?.NavigateToPublicAddSupply();
        }
        /// <summary>
        /// A new type changes both the hint and the length rule, so only the next button is
        /// re-evaluated here, through the document check inside DataHasChange.
        /// </summary>
        public void OnDocumentTypeChanged()
        {
            view?.UpdateDocumentNumberHint();
            DataHasChange();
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
            DataHasChange();
        }
        public void OnLastNameChanged()
        {
            if (IsLastnameValid())
            {
                view?.HideLastnameError();
            }
            else
            {
                view?.ShowLastnameError();
            }
            DataHasChange();
        }
        public void OnDocumentNumberChanged()
        {
            string documentType = view?.GetDocumentType();
            string documentNumber = view?.GetDocumentNumber();
            // An empty number hides the error so a fresh field is not flagged, but the form stays
            // invalid until a number is entered.
            if (IsDocumentNumberValid() || string.IsNullOrEmpty(documentNumber))
            {
                view?.HideDocumentNumberError();
            }
            else
            {
                view?.ShowDocumentNumberError(documentType);
            }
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
            // Order matters here. A number that does not start with three gets the specific error
            // even if it also fails the general rule. The general error appears only for numbers
            // that start with three but fail the other check.
            if (IsCellphonenumberValid() && IsCellNumberStartInThree())
            {
                view?.HideCellphoneError();
            }
            else if (!IsCellNumberStartInThree())
            {
                view?.ShowCellphoneInThreeError();
            }
            else
            {
                view?.ShowCellphoneError();
            }
            DataHasChange();
        }

        public void OnStaticphonenumberChanged()
        {
            if (IsSecondphonenumberValid())
            {
                view?.HideSecondphoneError();
            }
            else
            {
                view?.ShowSecondphoneError();
            }
            DataHasChange();
        }

        /// <summary>
        /// Every change handler calls this, so the next button reflects all fields, not just the
        /// one edited.
        /// </summary>
        private void DataHasChange()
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

        private bool IsRegisterFormValid()
        {
            // The second phone and the starts-with-three rule are not in this condition, so their
            // errors do not block the next button. The && chain short-circuits, so the document
            // check, which also sets the field's maximum length on the view, runs only when both
            // names pass.
            return IsFirstNameValid()
                && IsLastnameValid()
                && IsDocumentNumberValid()
                && IsEmailValid()
                && IsCellphonenumberValid();
        }

        public void OnNextButtonClicked()
        {
            // Navigation starts before the save, and SaveLocalData reads every field from the view
            // again, so those values must still be readable afterwards.
            view?.NavigateToNextSection(GetPublicRegisterModel(), view?.getSupplyDetail());
            SaveLocalData();
        }

        private bool IsDocumentNumberValid()
        {
            string documentType = view?.GetDocumentType();
            bool isValidDocument = false;
            // Each known type first sets the input's maximum length on the view, and CC and CE
            // share one limit; a null or unknown type leaves the result false.
            switch (documentType)
            {
                case "CC":
                    view?.SetMaxLengthDniCe();
                    isValidDocument = ValidateDoocumentNumber();
                    break;
                case "CE":
                    view?.SetMaxLengthDniCe();
                    isValidDocument = ValidateDoocumentNumber();
                    break;
                case "NIT":
                    view?.SetMaxLengthNit();
                    isValidDocument = ValidateDoocumentNumber();
                    break;
                case "NUIP":
                    view?.SetMaxLengthNuip();
                    isValidDocument = ValidateDoocumentNumber();
                    break;

            }
            return isValidDocument;
        }
        private bool ValidateDoocumentNumber()
        {
            string documentType = view?.GetDocumentType();
            string documentNumber = view?.GetDocumentNumber();

            // Only the length is checked, not the characters. CC and CE accept 6 to 10, NIT
            // exactly 9, and NUIP 10 or 11. For example, "CC" with "12345" fails at 5 characters,
            // while "NIT" with "900123456" passes at 9. Contains is used here, but this method is
            // reached only after the caller matched the type exactly.
            bool isValidDniCC = (documentType.Contains("CC") && documentNumber.Length >= 6 && documentNumber.Length <= 10);
            bool isValidDniCE = (documentType.Contains("CE") && documentNumber.Length >= 6 && documentNumber.Length <= 10);
            bool isValidDniNit = (documentType.Contains("NIT") && documentNumber.Length == 9);
            bool isValidDniNuip = ((documentType.Contains("NUIP") && documentNumber.Length == 11) || (documentType.Contains("NUIP") && documentNumber.Length == 10));

            if (isValidDniCC || isValidDniCE || isValidDniNit || isValidDniNuip)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool IsFirstNameValid()
        {
            string firstName = view?.GetFirstName();
            return TransverseUtilitiesAndroid.ValidateNameAndSurname(firstName);
        }

        private bool IsLastnameValid()
        {
            string lastName = view?.GetLastname();
            return TransverseUtilitiesAndroid.ValidateNameAndSurname(lastName);
        }

        private bool IsEmailValid()
        {
            string email = view?.GetEmail();
            return  TransverseUtilitiesAndroid.ValidateEmail(email);
        }

        private bool IsCellphonenumberValid()
        {
            string cellphoneNumber = view?.GetCellphoneNumber();
            return ValidationUtility.ValidatePhoneCoSaleforce(cellphoneNumber);
        }

        private bool IsCellNumberStartInThree()
        {
            string cellphoneNumber = view?.GetCellphoneNumber();
            return ValidationUtility.ValidatePhoneStartInThreeCO(cellphoneNumber);
        }

        private bool IsSecondphonenumberValid()
        {
            string secondphoneNumber = view?.GetSecondphoneNumber();
            return ValidationUtility.ValidateSecondPhoneCo(secondphoneNumber);
        }

        private bool IsSecondphonenumberStartInSeven()
        {
            string secondphoneNumber = view?.GetSecondphoneNumber();
            return ValidationUtility.ValidateSecondPhoneStartInSevenCO(secondphoneNumber);
        }

        /// <summary>
        /// The example hint shows only while the cellphone field is empty and disappears after the
        /// first character is typed.
        /// </summary>
        public void ValidateExamplePhoneText()
        {
            string cellphoneNumber = view?.GetCellphoneNumber();
            if (string.IsNullOrEmpty(cellphoneNumber))
            {
                view.ShowExamplePhoneText();
            }
            else
            {
                view.HideExamplePhoneText();
            }
        }

        public void ValidateExampleSecondNumberText()
        {
            string secondphoneNumber = view?.GetSecondphoneNumber();
            if (string.IsNullOrEmpty(secondphoneNumber))
            {
                view.ShowExampleSecondPhoneText();
            }
            else
            {
                view.HideExampleSecondPhoneText();
            }
        }

        #region LocalSave
        /// <summary>
        /// A fresh model is built from the view's values at call time; the presenter keeps no copy
        /// of the form.
        /// </summary>
        public PublicFormModel GetPublicRegisterModel()
        {
            PublicFormModel publicFormModel = new PublicFormModel()
            {
                FirstName = view?.GetFirstName(),
                Surname = view?.GetLastname(),
                DocumentType = view?.GetDocumentType(),
                DocumentNumber = view?.GetDocumentNumber(),
                Email = view?.GetEmail(),
                CellphoneNumber = view?.GetCellphoneNumber(),
                SecondNumber = view.GetSecondphoneNumber()
            };
            return publicFormModel;
        }

        private void SaveLocalData()
        {
            // The last stored record is reused, so values saved earlier, such as the client number
            // from the supply screen, survive, while every form field here is overwritten.
            AnonymousUserData anonymousUserData = DataManager.RealmInstance.All<AnonymousUserData>().LastOrDefault();
            // Realm requires changes to the managed object to happen inside the write transaction;
            // only a newly created record is added.
            using (var transaction = DataManager.RealmInstance.BeginWrite())
            {
                bool isNew = false;
                if (anonymousUserData == null)
                {
                    anonymousUserData = new AnonymousUserData();
                    isNew = true;
                }
                anonymousUserData.name = view.GetFirstName();
                anonymousUserData.identityNumber = view.GetDocumentNumber();
                anonymousUserData.lastname = view.GetLastname();
                anonymousUserData.email = view.GetEmail();
                anonymousUserData.primaryPhone = view.GetCellphoneNumber();
                anonymousUserData.secondaryPhone = view.GetSecondphoneNumber();
                anonymousUserData.typeDocument = view.GetDocumentType();

                if (isNew) DataManager.RealmInstance.Add(anonymousUserData);
                transaction.Commit();
            }
        }
        #endregion

        public void LoadData()
        {
            AnonymousUserData anonymousUser = DataManager.RealmInstance.All<AnonymousUserData>().LastOrDefault();
            // Each value falls back to an empty string when no record exists or the stored field
            // is null or empty, so SetFields never receives null and a first visit shows a blank
            // form.
            var name = anonymousUser != null && anonymousUser.name != null && anonymousUser.name != "" ? anonymousUser.name : String.Empty;
            var lastname = anonymousUser != null && anonymousUser.lastname != null && anonymousUser.lastname != "" ? anonymousUser.lastname : String.Empty;
            var email = anonymousUser != null && anonymousUser.email != null && anonymousUser.email != "" ? anonymousUser.email : String.Empty;
            var primaryPhone = anonymousUser != null && anonymousUser.primaryPhone != null && anonymousUser.primaryPhone != "" ? anonymousUser.primaryPhone : String.Empty;
            var secondaryPhone = anonymousUser != null && anonymousUser.secondaryPhone != null && anonymousUser.secondaryPhone != "" ? anonymousUser.secondaryPhone : String.Empty;
            var identityNumber = anonymousUser != null && anonymousUser.identityNumber != null && anonymousUser.identityNumber != "" ? anonymousUser.identityNumber : String.Empty;
            var typeDocument = anonymousUser != null && anonymousUser.typeDocument != null && anonymousUser.typeDocument != "" ? anonymousUser.typeDocument : String.Empty;
            view?.SetFields(name, lastname, email, primaryPhone, secondaryPhone, identityNumber, typeDocument);
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
