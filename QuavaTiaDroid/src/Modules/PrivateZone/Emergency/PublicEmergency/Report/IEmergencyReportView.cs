/*
 * Declares a public-emergency report screen. It exposes the address as a DireccionXY, the reason,
 * sub-reason, observation and reference inputs, and an attached Bitmap, with camera permission and
 * gallery routes. It toggles the report button, shows loading, and takes a NewRequestBody on
 * success and nothing on error.
 */
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Report
{
    public interface IEmergencyReportView
    {
        void GetAddressExtra();
        void ShowAddressHeader();
        void ShowAttachPhotoView();
        bool HasCameraPermission();
        void NavigateToCamera();
        void NavigateToGalery();
        void RequestCameraPermision();
        string GetEmptyReason();
        string GetReasonInput();
        string GetObservationInput();
        string GetReferenceInput();
        string GetReasonCode();
        string GetSubReasonCode();
        DireccionXY GetAddressXY();
        Android.Graphics.Bitmap GetAttachPhoto();
        void EnableReportButton();
        void DisableReportButton();
        void ShowReportSuccess(NewRequestBody newRequestBody);
        void ShowReportError();
        void ShowLoading();
        void HideLoading();
        void DoBack();
    }
}
