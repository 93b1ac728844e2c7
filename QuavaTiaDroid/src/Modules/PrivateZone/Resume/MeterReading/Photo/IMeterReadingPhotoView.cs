/*
 * Declares the meter reading photo screen. Token, task and tag strings and the Bitmap are read
 * back. SetActivityFinish receives a rate value, its accuracy, an operation id and the payload
 * body. System, internet and invalid data errors and loading complete it.
 */
using Android.Graphics;
using Data.models.Request.SelfReading.PostAlTask;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Photo
{
    public interface IMeterReadingPhotoView
    {
        void GoToTakePhoto();
        string GetTokenId();
        string GetTaskId();
        string GetTag();
        Bitmap GetBitmap();
        void ShowSystemError();
        void ShowInternetError();
        void ShowInvalidData();
        void ShowLoading();
        void HideLoading();
        void SetActivityFinish(float rateValue, float rateAccuracy, string operationId, PostAlTaskDataPayloadDTOsItemBody postAltaskpayload);
    }
}
