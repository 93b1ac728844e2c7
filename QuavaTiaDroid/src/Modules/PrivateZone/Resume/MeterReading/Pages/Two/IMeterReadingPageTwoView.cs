/*
 * Declares the second meter reading page. Token, task and tag strings, latitude and longitude as
 * doubles, and an accuracy float are read back, along with the reading lists and a
 * PostAlTaskDataPayloadDTOsItemBody. The confirm button is toggled separately. Camera use is split
 * into a permission check, a permission request and the photo step. Errors include system,
 * internet, invalid data and out-of-range.
 */
using Data.models.Request.SelfReading.PostAlTask;
using Data.models.Response.SelfReading;
using QuavaTia.Droid.Modules.Commons;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.Two
{
    public interface IMeterReadingPageTwoView
    {
        void GoToCameraPhoto();
        bool HasCameraPermission();
        void RequestCameraPermision();
        string GetTokenId();
        string GetTaskId();
        string GetTag();
        double GetLatitude();
        double GetLongitude();
        /// <summary>
        /// The List types are written fully qualified because this file does not import
        /// System.Collections.Generic.
        /// </summary>
        System.Collections.Generic.List<MeterReadingPhotoViewer> GetMeteringReadingList();
        System.Collections.Generic.List<TaskDTOsItemResponse> GetReadingInfoList();
        float GetAccuracyValue();
        PostAlTaskDataPayloadDTOsItemBody GetpostAlTaskDataPayload();
        void GotoSummary();
        void ShowSystemError();
        void ShowInternetError();
        void ShowInvalidData();
        void ShowLoading();
        void HideLoading();
        void ShowOutRangeError();
        void EnableConfirmButton();
        void DisableConfirmButton();
    }
}
