/*
 * Declares a street-lighting report screen shaped like IEmergencyReportView, but it holds a
 * Resultado address, a point ID and a coordinates string in place of a DireccionXY. It supplies
 * reason, sub-reason, observation and reference inputs and a photo, and it takes a NewRequestBody
 * on success.
 */
using Data.models.Response.Address;
using Data.models.Response.Case.Create;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.StreetLighting.report
{
    public interface StreetLightingReportView
    {
        void GetAddressResult();
        void ShowAddressHeader();
        void ShowAttachPhotoView();
        void NavigateToGalery();
        void NavigateToCamera();
        bool HasCameraPermission();
        void RequestCameraPermision();
        string GetEmptyReason();
        string GetReasonInput();
        string GetObservationInput();
        string GetReferenceInput();
        string GetReasonCode();
        string GetSubReasonCode();
        string GetPointId();
        Android.Graphics.Bitmap GetAttachPhoto();
        Resultado GetAddressValue();
        void ShowLoading();
        void HideLoading();
        void EnableReportButton();
        void DisableReportButton();
        void ShowReportSuccess(NewRequestBody newRequestBody);
        void ShowReportError();
        void DoBack();
        string GetCoordinates();
    }
}
