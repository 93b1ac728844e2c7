/*
 * Declares the public blackout form. Seven getters read name, last name, email, document type and
 * number and two phones back as strings, and SetFields writes the same seven. Each field has its
 * own show/hide error pair, and the phones also have example texts. The next button is toggled
 * separately. The supply detail and an untyped form model go on to the next section.
 */
using Data.models.Response.Supply.Retrive;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicForm
{
    public interface IPublicFormView
    {
        void NavigateToPublicAddSupply();

        /// <summary>
        /// Takes the form model as object; IPublicReportView.getPublicFormModel returns it typed as
        /// PublicForm.PublicFormModel.
        /// </summary>
        void NavigateToNextSection(object GetPublicFormModel, SupplyDetailBody item);

        void UpdateDocumentNumberHint();

        string GetFirstName();

        string GetLastname();

        string GetEmail();

        string GetDocumentType();

        string GetDocumentNumber();

        string GetCellphoneNumber();

        string GetSecondphoneNumber();

        SupplyDetailBody getSupplyDetail();

        void ShowEmailError();


        void HideEmailError();


        void ShowFirstNameError();


        void HideFirstNameError();


        /// <summary>
        /// The only error call that takes an argument, the document type string.
        /// </summary>
        void ShowDocumentNumberError(string documentType);


        void HideDocumentNumberError();


        void ShowLastnameError();


        void HideLastnameError();

        void ShowCellphoneError();

        void HideCellphoneError();

        void ShowSecondphoneError();

        void HideSecondphoneError();

        void ShowExamplePhoneText();

        void HideExamplePhoneText();

        void ShowExampleSecondPhoneText();

        void HideExampleSecondPhoneText();

        void EnableNextButton();

        void DisableNextButton();

        void SetFields(string firstName, string lastName, string email, string phone, string secondaryPhone, string documentNumber, string typeDocument);

        void ShowCellphoneInThreeError();

        void ShowSecondphoneInSevenError();

        /// <summary>
        /// Three max-length setters, one each for DniCe, Nuip and Nit, take no parameters, so no
        /// length passes through this interface.
        /// </summary>
        void SetMaxLengthDniCe();

        void SetMaxLengthNuip();

        void SetMaxLengthNit();

    }
}
