/*
 * Declares a blackout report screen with the same shape as IContactFormReportView, except that it
 * adds GetLocation and has no notification checkbox members. It supplies reason, sub-reason,
 * observation and hint text, the principal supply, the profile and an attached Bitmap, and it
 * receives button, loading and error feedback.
 */
using Android.Graphics;
using Data.models.Home;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using Data.models.Response.User.Retrieve;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Report
{
    public interface IBlackoutReportView
    {
        void ShowSupplyBar(string address, string supplyNumber);

        void NavigateToEmergency();

        void UpdateReasonValue();

        void EnableNextButton();
        
        void DisableNextButton();
        
        string GetReasonType();

        string GetLocation();
		
        string GetSpinnerHint();
        
        string GetReason();
        
        string GetObservation();
        
        string GetSubReason();
        
        SupplyPrincipal GetsupplyPrincipal();
        
        GetProfileBody GetsUserSession();
        
        void ShowLoading();
        
        /// <summary>
        /// Takes a NewRequestEmergenciesBody, whereas IBlackoutSummaryView.GetResponseBody returns
        /// a NewRequestBody, so the body type differs between these two views.
        /// </summary>
        void NavigateToBlackoutSummary(ServiceResponse response, NewRequestEmergenciesBody responseBody);

        void HideLoading();
        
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
