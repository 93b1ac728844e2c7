using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace QuavaTia.Droid.Modules.Commons.AttachPhoto
{
    /// <summary>
    /// Optional photo section of a report form. Once enabled, a tap opens the camera-or-gallery
    /// sheet, whose choice goes to the form; the form hands the picture back through
    /// ShowAttachPhoto and reads it with GetAttachPhoto.
    /// </summary>
    public class AttachPhotoView
    {
        private readonly AppCompatActivity activity;
        private readonly IAttachPhotoFragmentView view;
        private Bitmap attachPhoto;

        private LinearLayout attachPhotoLinearLayout;
        private LinearLayout photoLinearLayout;
        private ImageView photoImageView;
        private TextView photoTextView;

        public AttachPhotoView(AppCompatActivity activity, View layoutView, IAttachPhotoFragmentView view)
        {
            this.activity = activity;
            this.view = view;
            attachPhotoLinearLayout = layoutView.FindViewById<LinearLayout>(Resource.Id.attachPhotoLinearLayout);
            photoLinearLayout = layoutView.FindViewById<LinearLayout>(Resource.Id.photoLinearLayout);
            photoImageView = layoutView.FindViewById<ImageView>(Resource.Id.photoImageView);
            photoTextView = layoutView.FindViewById<TextView>(Resource.Id.photoTextView);
            photoLinearLayout.Click += (sender, e) => ShowAttachPhotoOptions();
        }

        public void EnableAttachPhoto()
        {
            attachPhotoLinearLayout.Visibility = ViewStates.Visible;
        }

        private void ShowAttachPhotoOptions()
        {
            var dialog = new AttachPhotoDialogFragment();
            dialog.SetAttachPhotoView(view);
            dialog.Show(activity.SupportFragmentManager, nameof(AttachPhotoDialogFragment));
        }

        /// <summary>
        /// A new picture replaces the one attached before.
        /// </summary>
        public void ShowAttachPhoto(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return;
            }
            attachPhoto = bitmap;
            photoImageView.SetImageBitmap(bitmap);
            photoImageView.Visibility = ViewStates.Visible;
            photoTextView.Text = activity.GetString(Resource.String.attach_photo_change_text);
        }

        /// <summary>
        /// Null while no picture is attached.
        /// </summary>
        public Bitmap GetAttachPhoto()
        {
            return attachPhoto;
        }
    }
}
