using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.Two
{
    /// <summary>
    /// One dial of the meter on step two: its row with the photo button, and the reading chosen
    /// for it (the value, how it was read and what the recognition returned). The value stays 0
    /// until a reading is confirmed.
    /// </summary>
    public class MeterReadingPhotoViewer
    {
        private readonly string tag;
        private float value;
        private float aiValue;
        private float aiAccuracy;
        private string aiOperationId;
        private string readingMode;

        public View ItemView { get; }
        private readonly TextView titleTextView;
        private readonly TextView valueTextView;
        private readonly ImageView photoImageView;
        public Button PhotoButton { get; }

        public MeterReadingPhotoViewer(View itemView, string tag, string title)
        {
            this.tag = tag;
            ItemView = itemView;
            titleTextView = itemView.FindViewById<TextView>(Resource.Id.rateTitleTextView);
            valueTextView = itemView.FindViewById<TextView>(Resource.Id.photoTextView);
            photoImageView = itemView.FindViewById<ImageView>(Resource.Id.photoImageView);
            PhotoButton = itemView.FindViewById<Button>(Resource.Id.takePhotoButton);
            titleTextView.Text = title;
        }

        /// <summary>
        /// What the recognition service read from the photo.
        /// </summary>
        public void SetAiResult(float aiValue, float aiAccuracy, string aiOperationId)
        {
            this.aiValue = aiValue;
            this.aiAccuracy = aiAccuracy;
            this.aiOperationId = aiOperationId;
        }

        /// <summary>
        /// The reading the user confirmed, with its mode as the selection sheet names it (read
        /// from the photo, or typed).
        /// </summary>
        public void SetReading(Bitmap bitmap, float value, string readingMode)
        {
            this.value = value;
            this.readingMode = readingMode;
            valueTextView.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (bitmap != null)
            {
                photoImageView.SetImageBitmap(bitmap);
                photoImageView.Visibility = ViewStates.Visible;
            }
        }

        public float GetValue() => value;

        public float GetAiValue() => aiValue;

        public float GetAiAccuracy() => aiAccuracy;

        public string GetAiOperationIds() => aiOperationId;

        public string GetReadingModes() => readingMode;

        public string GetTag() => tag;
    }
}
