/*
 * Builds one MeterReadingPhotoViewer row for each reading item the host MeterReadingActivity
 * supplies. currentViewer tracks the row whose photo button was last tapped, because each later
 * step applies to that row. Photo and confirm taps go to MeterReadingPageTwoPresenter, which is
 * constructed with this fragment as its view. The IMeterReadingPageTwoView members give it the
 * camera permission check and request, the task, token, tag and coordinates, the rows, and the
 * loading, error and button states. A camera result is decoded, its recognition is stored on the
 * current row, and a SelectionPhotoDialogFragment opens. Confirming or typing a value sets the
 * row's reading, and retrying restarts the photo step; each reading that is set rechecks the
 * confirm button.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Data.models.Request.SelfReading.PostAlTask;
using Data.models.Response.SelfReading;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Photo;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.PhotoReadingSelection;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.Two
{
    /// <summary>
    /// Step two: one row per dial of the task. Its photo button opens the camera screen, whose
    /// recognised value the user accepts, retakes or types in the selection sheet. Confirm sends
    /// the readings once every dial has one.
    /// </summary>
    public class MeterReadingPageTwoFragment : BaseFragment, IMeterReadingPageTwoView, ISelecionPhotoView
    {
        /// <summary>
        /// Request codes: 10 tags the camera screen's result in OnActivityResult and 11 the
        /// permission request in OnRequestPermissionsResult. They must stay distinct.
        /// </summary>
        private const int REQUEST_PHOTO = 10;
        private const int REQUEST_CAMERA = 11;

        private readonly IMeterReadingPagesView pagesView;
        private MeterReadingPageTwoPresenter presenter;
        /// <summary>
        /// Rows in the same order as the reading info list. The presenter reads them through
        /// GetMeteringReadingList.
        /// </summary>
        private readonly List<MeterReadingPhotoViewer> meteringReadingList = new List<MeterReadingPhotoViewer>();
        /// <summary>
        /// Null until the first photo tap. OnActivityResult ignores results while it is null, and
        /// the selection callbacks do nothing.
        /// </summary>
        private MeterReadingPhotoViewer currentViewer;
        /// <summary>
        /// Replaced by each accepted camera result and null when the extra is missing or empty.
        /// Only the latest one is kept, whichever row it came from.
        /// </summary>
        private PostAlTaskDataPayloadDTOsItemBody postAlTaskDataPayload;

        private LinearLayout readingsLinearLayout;
        private Button confirmButton;
        private LoadingDialog loadingDialog;
        private GenericDialog genericDialog;

        public MeterReadingPageTwoFragment(IMeterReadingPagesView pagesView)
        {
            this.pagesView = pagesView;
        }

        /// <summary>
        /// Null when the fragment is detached or hosted elsewhere. The getters below then fall back
        /// to null, 0 or an empty list.
        /// </summary>
        private MeterReadingActivity Host => Activity as MeterReadingActivity;

        public override int ProvideLayoutId() => Resource.Layout.fragment_meter_reading_page_two;

        public override void FindViews(View view)
        {
            readingsLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.readingsLinearLayout);
            confirmButton = view.FindViewById<Button>(Resource.Id.confirmButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Created before AddReadingRows because the row click handlers and the confirm button
            // call it.
            presenter = new MeterReadingPageTwoPresenter(this);
            loadingDialog = new LoadingDialog(Activity);
            genericDialog = new GenericDialog(Activity, Resources.GetString(Resource.String.generic_request_fail_dialog_text));
            // Rows are built from the host's list once per view creation.
            AddReadingRows();
            confirmButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Lectura", "Tap", "Enviar lectura");
                presenter.OnclickedSendReadingButton();
            };
            // The initial button state is computed only after every row exists, so it sees all of
            // them.
            presenter.ValidateEnableButton();
        }

        /// <summary>
        /// One row per reading item of the task, titled with its description.
        /// </summary>
        private void AddReadingRows()
        {
            foreach (TaskDTOsItemResponse item in GetReadingInfoList())
            {
                // Inflating with the LinearLayout as root but without attaching gives the row that
                // layout's parameters; AddView then attaches it explicitly.
                View row = LayoutInflater.From(Context).Inflate(Resource.Layout.meter_reading_custom_photo_preview, readingsLinearLayout, false);
                var viewer = new MeterReadingPhotoViewer(row, item.readingType, item.readingDes);
                viewer.PhotoButton.Click += (sender, e) =>
                {
                    // Set before the presenter call, so GetTag and the coming camera result refer
                    // to this row.
                    currentViewer = viewer;
                    presenter.OnClickedPhotoButton();
                };
                meteringReadingList.Add(viewer);
                readingsLinearLayout.AddView(row);
            }
        }

        public void GoToCameraPhoto()
        {
            var intent = new Intent(Context, typeof(MeterReadingPhotoActivity));
            // The tag is read from currentViewer, so it identifies the tapped row.
            intent.PutExtra(MeterReadingPhotoActivity.EXTRA_TAG, GetTag());
            intent.PutExtra(MeterReadingPhotoActivity.EXTRA_TASK, GetTaskId());
            intent.PutExtra(MeterReadingPhotoActivity.EXTRA_TOKEN, GetTokenId());
            // The result returns to OnActivityResult under REQUEST_PHOTO.
            StartActivityForResult(intent, REQUEST_PHOTO);
        }

        /// <summary>
        /// The camera screen returns the photo as PNG bytes with the recognised value; the user
        /// then confirms it in the selection sheet.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Cancelled results, other request codes, missing data and taps with no current row
            // are all ignored, and the row keeps its previous reading.
            if (requestCode != REQUEST_PHOTO || resultCode != (int)Result.Ok || data == null || currentViewer == null)
            {
                return;
            }

            byte[] imageArray = data.GetByteArrayExtra("bitmap");
            // Null when the extra is absent. BitmapFactory also returns null for bytes it cannot
            // decode, and the dialog then receives a null bitmap.
            Bitmap bitmap = imageArray != null ? BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length) : null;
            // Both values default to 0 when the extra is absent.
            float value = data.GetFloatExtra("value", 0);
            float accuracy = data.GetFloatExtra("accuracy", 0);
            string operationId = data.GetStringExtra("operationId");
            string payload = data.GetStringExtra("postTaskPayload");
            // Kept for the presenter, which reads it through GetpostAlTaskDataPayload.
            postAlTaskDataPayload = string.IsNullOrEmpty(payload) ? null : JsonConvert.DeserializeObject<PostAlTaskDataPayloadDTOsItemBody>(payload);

            // The recognition is stored on the row before the user decides, so GetAccuracyValue
            // reports it even if a typed value is confirmed later.
            currentViewer.SetAiResult(value, accuracy, operationId);

            var dialog = new SelectionPhotoDialogFragment();
            dialog.SetAttachPhotoView(this, bitmap, value, currentViewer.GetTag(), accuracy);
            // The sheet's callbacks come back to this fragment through ISelecionPhotoView.
            dialog.Show(Activity.SupportFragmentManager, nameof(SelectionPhotoDialogFragment));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Only a grant of the single camera permission under REQUEST_CAMERA opens the camera.
            // A denial or another code goes to the base handler, and nothing else happens here.
            if (requestCode == REQUEST_CAMERA && grantResults.Length == 1 && grantResults[0] == Permission.Granted)
            {
                GoToCameraPhoto();
                return;
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        #region ISelecionPhotoView
        public void OnConfirmClicked(Bitmap bitmap, float value, string readingMode)
        {
            // Applies to the row last tapped, then rechecks whether every row now has a reading.
            currentViewer?.SetReading(bitmap, value, readingMode);
            presenter.ValidateEnableButton();
        }

        public void OnRetryClicked()
        {
            // The retry reuses the same currentViewer, so the new photo replaces this row's
            // result.
            presenter.OnClickedPhotoButton();
        }

        public void ConfirmKeyBoardClicked(Bitmap bitmap, float value, string readingMode)
        {
            // A typed value is stored the same way as a confirmed photo reading.
            currentViewer?.SetReading(bitmap, value, readingMode);
            presenter.ValidateEnableButton();
        }
        #endregion

        #region IMeterReadingPageTwoView
        public bool HasCameraPermission()
        {
            // Checked against the host activity.
            return ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) == Permission.Granted;
        }

        public void RequestCameraPermision()
        {
            // Requested through the fragment, so the answer arrives in this fragment's
            // OnRequestPermissionsResult.
            RequestPermissions(new[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
        }

        public string GetTokenId() => Host?.GetTokenId();

        public string GetTaskId() => Host?.GetTaskId();

        public string GetTag() => currentViewer?.GetTag();

        /// <summary>
        /// 0 when there is no host, which the presenter cannot tell apart from a real coordinate of
        /// 0.
        /// </summary>
        public double GetLatitude() => Host?.GetLatitude() ?? 0;

        public double GetLongitude() => Host?.GetLongitude() ?? 0;

        public List<MeterReadingPhotoViewer> GetMeteringReadingList() => meteringReadingList;

        /// <summary>
        /// An empty list when there is no host, so AddReadingRows creates no rows.
        /// </summary>
        public List<TaskDTOsItemResponse> GetReadingInfoList() => Host?.GetReadingInfoList() ?? new List<TaskDTOsItemResponse>();

        /// <summary>
        /// Accuracy of the recognition of the dial being read.
        /// </summary>
        public float GetAccuracyValue() => currentViewer?.GetAiAccuracy() ?? 0;

        public PostAlTaskDataPayloadDTOsItemBody GetpostAlTaskDataPayload() => postAlTaskDataPayload;

        public void GotoSummary()
        {
            pagesView.GoToSummary();
        }

        public void ShowSystemError()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.generic_no_internet_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            genericDialog.SetMessage(Resources.GetString(Resource.String.error_invalid_data));
            genericDialog.ShowDialog();
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void ShowOutRangeError()
        {
            // The out-of-range view is shown by the host activity; without a host nothing is
            // shown.
            Host?.ShowOutRangeView();
        }

        public void EnableConfirmButton()
        {
            confirmButton.Enabled = true;
        }

        public void DisableConfirmButton()
        {
            // Kept disabled until the presenter finds every row has a reading.
            confirmButton.Enabled = false;
        }
        #endregion

        public override void OnDestroy()
        {
            // Null-conditional because OnDestroy can run without OnViewCreated having created the
            // presenter.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
