/*
 * Declares the photo selection callbacks: confirm from the picture or from the keyboard, both with
 * a Bitmap, a float value and a reading mode, or retry.
 */
using Android.Graphics;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.PhotoReadingSelection
{
    public interface ISelecionPhotoView
    {
        void OnConfirmClicked(Bitmap bitmap, float value, string readingMode);
        void OnRetryClicked();

        void ConfirmKeyBoardClicked(Bitmap bitmap, float value, string readingMode);
    }
}
