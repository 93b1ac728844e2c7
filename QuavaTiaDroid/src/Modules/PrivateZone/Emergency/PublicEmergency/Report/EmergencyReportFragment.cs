/*
 * Drives the public emergency report screen as the passive view of EmergencyReportPresenter. It
 * reads the chosen address from its arguments and fills the reason spinner from a string array. It
 * forwards button clicks, spinner selections and observation edits to the presenter, which calls
 * back through the IEmergencyReportView members to read inputs, toggle the report button, show the
 * loading or error dialog, and hand a successful result to PublicEmergencyActivity. Photo
 * attachment runs through AttachPhotoView, which calls back here to check the camera permission
 * and launch the camera or gallery. The picked bitmap comes back through OnActivityResult and is
 * handed to AttachPhotoView. FindViews must have bound the view fields before OnViewCreated runs
 * its setup helpers.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Common.functions;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Commons.AttachPhoto;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using FR.Ganfra.Materialspinner;
using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Report
{
    public class EmergencyReportFragment : BaseFragment, IEmergencyReportView, IAttachPhotoFragmentView
    {
        public const string TAG = "StreetLightingReportFragment";
        /// <summary>
        /// Bundle key under which the address travels as JSON. NewInstance and GetAddressBundle
        /// write it and GetAddressExtra reads it, so all three must use this same key.
        /// </summary>
        const string ADDRESS_EXTRA = "ADDRESS_EXTRA";
        /// <summary>
        /// Request code shared by the camera intent and the camera permission request.
        /// OnActivityResult and OnRequestPermissionsResult both branch on it, and it must differ
        /// from REQUEST_GALLERY so the two activity results can be told apart.
        /// </summary>
        const int REQUEST_CAMERA = 0;
        const int REQUEST_GALLERY = 1;

        private EmergencyReportPresenter presenter;
        /// <summary>
        /// Address deserialized from the arguments by GetAddressExtra. ShowAddressHeader,
        /// GetAddressXY and ShowReportSuccess read it, so it stays null until that call.
        /// </summary>
        DireccionXY direccionXY;

        ScrollView reportScrollView;
        LinearLayout backLinearLayout;
        TextView titleTextView;
        TextView addresTextView;
        MaterialSpinner reasonMaterialSpinner;
        EditText observationEditText;
        EditText referenceEditText;
        Button reportButton;

        LoadingDialog loadingDialog;
        GenericDialog genericDialog;

        AttachPhotoView attachPhotoView;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_emergency_report;
        }

        /// <summary>
        /// Stores the address as a Json.NET string in the arguments bundle rather than as an object
        /// reference, so a recreated fragment still has it. GetAddressExtra reverses this step.
        /// </summary>
        public static EmergencyReportFragment NewInstance(DireccionXY direccionXY)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(ADDRESS_EXTRA, JsonConvert.SerializeObject(direccionXY));

            EmergencyReportFragment emergencyReportFragment = new EmergencyReportFragment
            {
                Arguments = bundle
            };

            return emergencyReportFragment;
        }

        public Bundle GetAddressBundle (DireccionXY direccionXY)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(ADDRESS_EXTRA, JsonConvert.SerializeObject(direccionXY));
            return bundle;
        }

        /// <summary>
        /// The presenter is built before SetFieldEvents wires handlers that call it.
        /// presenter.GetResultAddress runs last, after every field and handler it could reach
        /// through the view interface is set up.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            presenter = new EmergencyReportPresenter(this);

            SetUpToolbar();
            SetFieldEvents();
            SetUpDialogs();
            SetUpReasonSpinner();

            presenter.GetResultAddress();
        }

        private void SetUpToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.public_emergency_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetFieldEvents()
        {
            backLinearLayout.Click += (a, b) => { presenter.OnBackClicked(); };
            // A spinner selection and every keystroke in the observation field both re-run the
            // presenter's validation, which answers through EnableReportButton or
            // DisableReportButton. The reference field is not watched, so editing it never changes
            // the button state.
            reasonMaterialSpinner.ItemSelected += (a, b) => { presenter.ValidateReportButton(); };
            observationEditText.TextChanged += (a, b) => { presenter.ValidateReportButton(); };

            // Logs the analytics tap before asking the presenter to build and send the report.
            reportButton.Click += (a, b) => {
                SendAnalyticsEvent("Emergencia", "Tap", "Continuar proceso reporte");
                presenter.CreateReport();
            };
        }

        private void SetUpDialogs()
        {
            // AttachPhotoView receives the host activity cast to AppCompatActivity and the scroll
            // view. It also takes this fragment as the callback for camera, gallery and permission
            // calls.
            attachPhotoView = new AttachPhotoView(Activity as AndroidX.AppCompat.App.AppCompatActivity, reportScrollView, this);
            loadingDialog = new LoadingDialog(Activity);
            string dialogMessage = Resources.GetString(Resource.String.generic_dialog_error_retry_message);
            genericDialog = new GenericDialog(Activity, dialogMessage);
        }

        private void SetUpReasonSpinner()
        {
            string [] reasonArray = Activity.Resources.GetStringArray(Resource.Array.public_emergency_reason);
            var arrayAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.simple_spinner_hint_item, reasonArray);
            arrayAdapter.SetDropDownViewResource(Resource.Layout.simple_spinner_drop_item);
            reasonMaterialSpinner.Adapter = arrayAdapter;

            reasonMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
        }

        #region IEmergencyReportView

        public void GetAddressExtra()
        {
            Bundle bundle = Arguments;
            // Reads back the JSON written by NewInstance, so the fragment is expected to be
            // created through NewInstance with the ADDRESS_EXTRA key present.
            direccionXY = JsonConvert.DeserializeObject<DireccionXY>(bundle.GetString(ADDRESS_EXTRA));
        }

        public void ShowAddressHeader ()
        {
            // Joins street, number and municipality before case conversion. For example, Calle
            // "Main", NumeroCalle "12" and Municipio "Center" give "Main 12, Center".
            string address = Functions.camelUpperCase(direccionXY.Calle +  " " + direccionXY.NumeroCalle + ", " + direccionXY.Municipio);
            addresTextView.Text = address;
            addresTextView.SetTextColor(Resources.GetColor(Resource.Color.red));
        }

        public void ShowAttachPhotoView()
        {
            attachPhotoView.EnableAttachPhoto();
        }

        public string GetEmptyReason ()
        {
            return Resources.GetString(Resource.String.need_type_error);
        }

        public string GetReasonInput()
        {
            // Returns the text of the selected spinner item. GetReasonCode and GetSubReasonCode
            // use this text as the key into the presenter's reason dictionary.
            return reasonMaterialSpinner.SelectedItem.ToString();
        }

        public string GetObservationInput()
        {
            return observationEditText.Text;
        }

        /// <summary>
        /// Background, text colour and Enabled change together here and in DisableReportButton, so
        /// the button's look matches whether it accepts taps.
        /// </summary>
        public void EnableReportButton()
        {
            reportButton.Background = ContextCompat.GetDrawable(Activity, Resource.Drawable.buttons_red_background);
            reportButton.SetTextColor(Resources.GetColor(Resource.Color.white));
            reportButton.Enabled = true;
        }

        public void DisableReportButton()
        {
            reportButton.Enabled = false;
            reportButton.SetTextColor(Resources.GetColor(Resource.Color.warmGreyThree));
            reportButton.Background = ContextCompat.GetDrawable(Activity, Resource.Drawable.buttons_gray_background);
        }

        public string GetReferenceInput()
        {
            return referenceEditText.Text;
        }

        #endregion

        public string GetReasonCode ()
        {
            string reason = GetReasonInput();

            // The selected text must be a key of the presenter's dictionary, because Dictionary's
            // indexer throws KeyNotFoundException otherwise. This method returns the type of the
            // matching Reason, and GetSubReasonCode reads subType from the same entry.
            System.Collections.Generic.Dictionary<string, Reason> reasonDictionary = presenter.GetReasonDictionary();
            Reason reasonModel = reasonDictionary[reason];
            return reasonModel.type;
        }

        public string GetSubReasonCode ()
        {
            string reason = GetReasonInput();

            System.Collections.Generic.Dictionary<string, Reason> reasonDictionary = presenter.GetReasonDictionary();
            Reason reasonModel = reasonDictionary[reason];
            return reasonModel.subType;
        }

        public Data.models.Request.Case.Create.DireccionXY GetAddressXY ()
        {
            return direccionXY;
        }

        public Bitmap GetAttachPhoto ()
        {
            return attachPhotoView.GetAttachPhoto();
        }

        public void ShowReportError()
        {
            genericDialog.ShowDialog();
        }

        /// <summary>
        /// Requires the host to be PublicEmergencyActivity. Passes the returned request body
        /// together with the stored address to its ShowSumaryView.
        /// </summary>
        public void ShowReportSuccess(NewRequestBody newRequestBody)
        {
            (Activity as PublicEmergencyActivity).ShowSumaryView(newRequestBody, direccionXY);
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        #region IAttachPhotoFragmentView

        public bool HasCameraPermission()
        {
            // Returns true only when the camera permission is Granted; any other state yields
            // false.
            if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
            {
                return true;
            }
            return false;
        }

        public void NavigateToCamera()
        {
            // With no output Uri supplied, the camera app returns a small bitmap in the result
            // extras under "data", which OnActivityResult reads.
            var camera = new Intent(MediaStore.ActionImageCapture);
            StartActivityForResult(camera, REQUEST_CAMERA);
        }

        public void NavigateToGalery()
        {
            Intent galleryintent = new Intent();
            galleryintent.SetType("image/*");
            galleryintent.SetAction(Android.Content.Intent.ActionGetContent);
            // The chooser lets the user pick any app that returns image content. The result
            // arrives with REQUEST_GALLERY and a content Uri in Data.
            StartActivityForResult(Intent.CreateChooser(galleryintent, "Select Picture"), REQUEST_GALLERY);
        }

        public void RequestCameraPermision()
        {
            // Uses REQUEST_CAMERA as the permission request code, so OnRequestPermissionsResult
            // can open the camera once the user grants access.
            RequestPermissions(new string[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results with any other request code, or with a cancelled or failed result code, fall
            // through both branches and leave the attached photo unchanged.
            if (requestCode == REQUEST_CAMERA && resultCode == (int)Android.App.Result.Ok)
            {
                Bitmap bitmap = (Bitmap)data.Extras.Get("data");
                attachPhotoView.ShowAttachPhoto(bitmap);
            }
            else if (requestCode == REQUEST_GALLERY && resultCode == (int)Android.App.Result.Ok)
            {
                Android.Net.Uri uriImage = data.Data;
                Bitmap bitmap = getBitmap(uriImage);
                attachPhotoView.ShowAttachPhoto(bitmap);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == REQUEST_CAMERA)
            {
                // Opens the camera only when exactly one result came back and it is Granted. A
                // denial does nothing, and other request codes go to the base class.
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    NavigateToCamera();
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        private Bitmap getBitmap(Android.Net.Uri uriImage)
        {
            Bitmap image = null;
            // Decodes the full image behind the content Uri through the activity's
            // ContentResolver.
            image = MediaStore.Images.Media.GetBitmap(Activity.ContentResolver, uriImage);
            return image;
        }

        public void OnCameraClicked()
        {
            presenter.OnCameraClicked();
        }

        public void OnGalleryClicked()
        {
            presenter.OnGalleryClicked();
        }

        #endregion

        public void DoBack()
        {
            // Delegates to the activity's back handling, so this behaves like the system back key.
            Activity.OnBackPressed();
        }

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);

            reportScrollView = view.FindViewById<ScrollView>(Resource.Id.reportScrollView);
            addresTextView = view.FindViewById<TextView>(Resource.Id.addresTextView);
            reasonMaterialSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.reasonMaterialSpinner);
            observationEditText = view.FindViewById<EditText>(Resource.Id.observationEditText);
            referenceEditText = view.FindViewById<EditText>(Resource.Id.referenceEditText);
            reportButton = view.FindViewById<Button>(Resource.Id.reportButton);
        }

        /// <summary>
        /// Notifies the presenter before the base fragment teardown.
        /// </summary>
        public override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
