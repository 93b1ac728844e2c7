/*
 * Declares the public blackout report. Reason, sub reason, location, observation, spinner hint and
 * supply number are read as strings. The supply detail and PublicFormModel from the form step are
 * read back too. A camera permission check and request, camera and gallery navigation and the
 * attached Bitmap cover the photo.
 */
using Android.Graphics;
using Data.models.Response.Case.Create;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicReport
{
    public interface IPublicReportView
    {
        string GetReasonType();

        string GetLocation();

        string GetSpinnerHint();

        void EnableNextButton();

        void DisableNextButton();

        string GetReason();

        string GetObservation();

        string GetSubReason();

        string getNumberSupply();

        SupplyDetailBody getSupplyDetail();

        PublicForm.PublicFormModel getPublicFormModel();

        void UpdateReasonValue();

        void NavigateToPublicForm();

        void ShowLoading();
        void HideLoading();
        /// <summary>
        /// Passes a NewRequestEmergenciesBody, while the summary view's GetResponseBody returns a
        /// NewRequestBody.
        /// </summary>
        void NavigateToBlackoutSummary(ServiceResponse response, NewRequestEmergenciesBody responseBody);
        void ShowSystemError();
        void ShowInternetError();
        void ShowInvalidData();
        bool HasCameraPermission();
        void NavigateToCamera();
        void RequestCameraPermision();
        void NavigateToGalery();
        void ShowAttachPhotoView();
        Bitmap GetAttachPhoto();
    }
}
