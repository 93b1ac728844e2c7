/*
 * Captures a meter photo with the legacy camera API and returns it to the activity that launched
 * this one. The camera is opened on the preview texture when it becomes available and released
 * when that texture is destroyed. A button press goes through the presenter to GoToTakePhoto, and
 * the picture callback builds two small rotated bitmaps before asking the presenter to send one.
 * SetActivityFinish returns a PNG of the preview bitmap and the response values as an Ok result.
 * The error methods show a dialog and restart the preview so another capture can be made.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware;
using Android.Hardware.Camera2;
using Android.Locations;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models;
using Data.models.Request;
using Data.models.Request.SelfReading.PostAlTask;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.Utils;

using Newtonsoft;
using Newtonsoft.Json;

using System;
using System.Linq;
using System.Text;

using static Android.Content.PM.PackageManager;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Photo
{
    [Activity(
        Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class MeterReadingPhotoActivity : BaseActivity, IMeterReadingPhotoView, Android.Views.TextureView.ISurfaceTextureListener,Android.Hardware.Camera.IPictureCallback
    {
        #region UI
        /// <summary>
        /// Null until the texture is available, and null again after closeCamera.
        /// </summary>
        Android.Hardware.Camera cameraPhoto;
        TextureView photoTextureView;
        SurfaceView photoSurfaceview;
        Button takePhotoButton;
        /// <summary>
        /// GetBitmap hands bitmapService to the presenter, while bitmapPreview is the one returned
        /// to the caller as PNG. Both are built the same way from the same picture data.
        /// </summary>
        Bitmap bitmapService;
        Bitmap bitmapPreview;
        MeterReadingPhotoPresenter presenter;
        #endregion

        #region EXTRA
        /// <summary>
        /// Extra keys read in GetExtras. EXTRA_TOKEN uses the same key as MeterReadingActivity.
        /// </summary>
        public const string EXTRA_TAG = "tag";
        public const string EXTRA_TASK = "taskId";
        public const string EXTRA_TOKEN = "tokenID";

        string tokenId;
        string taskId;
        string tag;

        /// <summary>
        /// Filled by SetActivityFinish and copied into the result intent.
        /// </summary>
        float rateValue;
        float rateAccuracy;
        string operationId;
        #endregion

        LoadingDialog loadingDialog;
        GenericDialog genericDialog;

        PostAlTaskDataPayloadDTOsItemBody postAlTaskDataPayload;

        /// <summary>
        /// Blocks a second TakePicture until RestartCamera sets it again, so repeated taps during a
        /// capture are ignored.
        /// </summary>
        bool enablePhoto = true;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_meter_reading_photo;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Xamarin.Essentials must be initialised with this activity before its APIs are used.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            SetContentView(ProvideLayoutId());

            takePhotoButton = FindViewById<Button>(Resource.Id.takePhotoButton);
            photoTextureView = FindViewById<TextureView>(Resource.Id.photoTextureView);
            photoSurfaceview = FindViewById<SurfaceView>(Resource.Id.photoSurfaceview);
            presenter = new MeterReadingPhotoPresenter(this);
            // The camera is opened from OnSurfaceTextureAvailable once this listener sees the
            // texture become ready.
            photoTextureView.SurfaceTextureListener = this;
            loadingDialog = new LoadingDialog(this);
            SetFieldsEvents();
            GetExtras();
        }

        private void GetExtras()
        {
            tag = Intent.Extras.GetString(EXTRA_TAG);
            taskId = Intent.Extras.GetString(EXTRA_TASK);
            tokenId = Intent.Extras.GetString(EXTRA_TOKEN);
            
        }

        private void SetFieldsEvents()
        {
            takePhotoButton.Click += (a, b) =>
            {
                presenter.OnClickedTakePhoto();
            };
        }

        public void GoToTakePhoto()
        {
            if (enablePhoto)
            {
                // The camera must already be open. Only the JPEG callback, this activity, is
                // passed, so the picture arrives in OnPictureTaken.
                cameraPhoto.TakePicture(null, null, this);
                enablePhoto = false;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        public void closeCamera()
        {
            // Stops the preview, detaches the preview callback and releases the camera. Setting
            // the field to null lets RestartCamera see that the camera is closed.
            if (cameraPhoto != null)
            {
                cameraPhoto.StopPreview();
                cameraPhoto.SetPreviewCallback(null);
                cameraPhoto.Lock();
                cameraPhoto.Release();
                cameraPhoto = null;
            }
        }

        public void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height)
        {
            try
            {
                // Camera.Open() with no argument opens the first back-facing camera. A display
                // orientation of 90 matches the portrait-locked activity.
                cameraPhoto = Android.Hardware.Camera.Open();
                cameraPhoto.SetPreviewTexture(surface);
                cameraPhoto.SetDisplayOrientation(90);
                cameraPhoto.StartPreview();

                Android.Hardware.Camera.Parameters param = cameraPhoto.GetParameters();
                param.FocusMode = "continuous-picture";
                cameraPhoto.SetParameters(param);

                // The surface view is drawn above the texture in a transparent format, so it can
                // overlay the preview.
                photoSurfaceview.SetZOrderOnTop(true);
                photoSurfaceview.Holder.SetFormat(Format.Transparent);

            }
            catch (Java.IO.IOException ex)
            {
                // Only IOException is caught here. Other exceptions propagate.
                System.Console.WriteLine(ex.Message);
            }
        }

        public bool OnSurfaceTextureDestroyed(SurfaceTexture surface)
        {
            // The camera is released here and opened again when the surface becomes available.
            closeCamera();
            // Returning true tells the framework that the texture may be released.
            return true;
        }

        public void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height)
        {
        }

        public void OnSurfaceTextureUpdated(SurfaceTexture surface)
        {
        }

        public void OnPictureTaken(byte[] data, Android.Hardware.Camera camera)
        {
            // The preview stays stopped until RestartCamera runs or the activity ends.
            camera.StopPreview();
            bitmapService = CreateBitmap(data, 0, 300);
            bitmapPreview = CreateBitmap(data, 0, 300);
            presenter.SendRequestPhoto();
        }

        private void FinishTakePhoto()
        {
            var stream = new System.IO.MemoryStream();
            // PNG is lossless, so the quality value 100 has no effect.
            bitmapPreview.Compress(Bitmap.CompressFormat.Png, 100, stream);
            var imageArray = stream.ToArray();
            var postAlTaskPayload = JsonConvert.SerializeObject(postAlTaskDataPayload);

            var intent = new Intent();
            intent.PutExtra("bitmap", imageArray);
            intent.PutExtra("value", rateValue);
            intent.PutExtra("accuracy", rateAccuracy);
            intent.PutExtra("operationId", operationId);
            intent.PutExtra("postTaskPayload", postAlTaskPayload);

            // The Ok result and these extras go back to the launching activity's OnActivityResult.
            SetResult(Result.Ok, intent);
            
            this.Finish();


        }

        /// <summary>
        /// Scales the photo to 300 px high while keeping the aspect ratio, crops the left part as
        /// wide as a third of that height, and rotates the crop 90 degrees. For a 4000×3000 photo
        /// the width becomes 400, the scaled image is 400×300, the crop is 100×300, and the result
        /// is 300×100. The width argument is overwritten.
        /// </summary>
        private Bitmap CreateBitmap(byte[] data, int width, int height)
        {
            Bitmap imgBitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
            width = imgBitmap.Width * height / imgBitmap.Height;
            int newPosition = height / 3;
            imgBitmap = Bitmap.CreateScaledBitmap(imgBitmap, width, height, false);
            Matrix matrix = new Matrix();
            matrix.PostRotate(90);
            Bitmap rotatedBitmap = Bitmap.CreateBitmap(imgBitmap, 0, 0, newPosition, height, matrix, true);

            return rotatedBitmap;
        }

        public string GetTokenId()
        {
            return tokenId;
        }

        public string GetTaskId()
        {
            return taskId;
        }

        public string GetTag()
        {
            return tag;
        }

        /// <summary>
        /// Null until a picture has been taken.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return bitmapService;
        }

        public void ShowSystemError()
        {
            // Each error dialog also restarts the preview and re-enables capture.
            genericDialog = new GenericDialog(this,CommonsConstantsCO.MESSAGE_DIALOG_SYSTEMERROR);
            genericDialog.ShowDialog();
            RestartCamera();
        }

        public void ShowInternetError()
        {
            genericDialog = new GenericDialog(this, CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
            genericDialog.ShowDialog();
            RestartCamera();
        }

        public void ShowInvalidData()
        {
            genericDialog = new GenericDialog(this, CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA);
            genericDialog.ShowDialog();
            RestartCamera();
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// Stores the response values and finishes at once, with those values in the result.
        /// </summary>
        public void SetActivityFinish(float rateValue, float rateAccuracy,string operationId,PostAlTaskDataPayloadDTOsItemBody postpayload)
        {
            this.rateValue = rateValue;
            this.rateAccuracy = rateAccuracy;
            this.operationId = operationId;
            postAlTaskDataPayload = postpayload;
            FinishTakePhoto();
        }

        private void RestartCamera()
        {
            // Restarts the preview only if the camera is still open.
            cameraPhoto?.StartPreview();
            enablePhoto = true;
        }
    }

}
