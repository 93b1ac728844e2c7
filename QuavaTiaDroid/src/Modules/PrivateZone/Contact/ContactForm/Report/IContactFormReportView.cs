/*
 * Declares a contact-form report screen. It supplies reason, sub-reason, observation and hint
 * text, the principal supply, the user profile, an attached Bitmap and a notification checkbox
 * state. It receives next-button, loading, invalid-data and error feedback. Camera access comes
 * with HasCameraPermission and RequestCameraPermision alongside NavigateToCamera and
 * NavigateToGalery.
 */
using Android.Graphics;
using Data.models.Home;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using Data.models.Response.User.Retrieve;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Report
{
    public interface IContactFormReportView
    {
        void ShowSupplyBar(string address, string supplyNumber);

        void NavigateToEmergency();

        void UpdateReasonValue();

        void EnableNextButton();
        
        void DisableNextButton();
        
        string GetReasonType();
        
        string GetSpinnerHint();
        
        string GetReason();
        
        string GetObservation();
        
        string GetSubReason();
        
        SupplyPrincipal GetsupplyPrincipal();
        
        GetProfileBody GetsUserSession();
        
        void ShowLoading();
        
        /// <summary>
        /// Receives both the ServiceResponse and the NewRequestBody, so the next screen gets the
        /// request together with its result.
        /// </summary>
        void NavigateToContactFormSummary(ServiceResponse response, NewRequestBody responseBody);

        void HideLoading();
        
        void ShowSystemError();
        
        void ShowInternetError();
        
        void ShowInvalidData();

        bool HasCameraPermission();

        void NavigateToCamera();

        void RequestCameraPermision();

        void NavigateToGalery();

        void ShowAttachPhotoView();

        bool GetElectronicNotifCheckBox();

        void clickedNotifElectronic();

        Bitmap GetAttachPhoto();
    }
}
