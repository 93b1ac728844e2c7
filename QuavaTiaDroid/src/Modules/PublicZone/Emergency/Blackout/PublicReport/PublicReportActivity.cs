using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Data.models.Response.Case.Create;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;
using FR.Ganfra.Materialspinner;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Commons.AttachPhoto;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicForm;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.Summary;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicReport
{
    /// <summary>
    /// Last step of the public power failure report: what happens, where, the details and an
    /// optional photo. The contact data and the supply come from the form step. Portrait only,
    /// and rotation does not recreate the screen, so a chosen photo survives it.
    /// </summary>
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class PublicReportActivity : BaseActivity, IPublicReportView, IAttachPhotoFragmentView
    {
        public const string EXTRA_SUPPLY = "SUPPLY";
        public const string EXTRA_REGISTER = "REGISTER";
        public const string EXTRA_SUPPLY_NUMBER = "SUPPLY_NUMBER";

        /// <summary>
        /// REQUEST_CAMERA is both the camera request code and the permission request code; the
        /// two come back through different callbacks.
        /// </summary>
        private const int REQUEST_CAMERA = 0;
        private const int REQUEST_GALLERY = 1;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private ScrollView reportScrollView;
        private TextView numberSupplyTextView;
        private MaterialSpinner reasonMaterialSpinner;
        private EditText locationEditText;
        private EditText observationEditText;
        private Button nextButton;

        private LoadingDialog loadingDialog;
        private GenericDialog errorDialog;
        private AttachPhotoView attachPhotoView;
        private PublicReportPresenter presenter;

        private SupplyDetailBody supplyDetail;
        private PublicFormModel publicFormModel;
        private string supplyNumber;
        private string reason;
        private string subReason;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_public_blackout;
        }

        /// <summary>
        /// Views and extras come first; the spinner is filled before its handler is attached, and
        /// the photo section exists before the presenter offers it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            FindViews();
            GetExtras();
            presenter = CreatePresenter();
            loadingDialog = new LoadingDialog(this);
            attachPhotoView = new AttachPhotoView(this, reportScrollView, this);
            SetTitle();
            SetReasonSpinnerAdapter();
            SetFieldsEvents();
            presenter.LoadPhoto();
        }

        /// <summary>
        /// The private zone's report is this screen with its own presenter.
        /// </summary>
        protected virtual PublicReportPresenter CreatePresenter() => new PublicReportPresenter(this);

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Falla en el hogar público - Reportar falla");
        }

        /// <summary>
        /// All three extras are set by the form step; SUPPLY_NUMBER already carries its label. The
        /// private zone's failure screen sends no REGISTER: the contact data come from the session.
        /// </summary>
        private void GetExtras()
        {
            supplyDetail = JsonConvert.DeserializeObject<SupplyDetailBody>(Intent.Extras.GetString(EXTRA_SUPPLY));
            publicFormModel = JsonConvert.DeserializeObject<PublicFormModel>(Intent.Extras.GetString(EXTRA_REGISTER) ?? "null");
            supplyNumber = Intent.Extras.GetString(EXTRA_SUPPLY_NUMBER);
        }

        private void SetTitle()
        {
            titleTextView.Text = Resources.GetString(Resource.String.emergency_action_title);
            backLinearLayout.Visibility = ViewStates.Visible;
            numberSupplyTextView.Text = supplyNumber;
        }

        /// <summary>
        /// The first entry is the hint, so the spinner starts on it and the report stays disabled
        /// until a failure type is picked.
        /// </summary>
        private void SetReasonSpinnerAdapter()
        {
            var reasonTypes = new List<string> { GetSpinnerHint() };
            reasonTypes.AddRange(GetReasonDictionary().Keys);
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.simple_spinner_hint_item, reasonTypes);
            adapter.SetDropDownViewResource(Resource.Layout.simple_spinner_drop_item);
            reasonMaterialSpinner.Adapter = adapter;
            reasonMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (a, b) => { presenter.OnClickedBackButton(); };
            reasonMaterialSpinner.ItemSelected += (a, b) => { presenter.OnReasonTypeChanged(); };
            observationEditText.TextChanged += (a, b) => { presenter.OnReasonChanged(); };
            locationEditText.TextChanged += (a, b) => { presenter.OnLocationChanged(); };
            nextButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Falla_en_el_hogar_público", "Tap", "Reportar falla");
                presenter.OnReporttButtonClicked();
            };
        }

        /// <summary>
        /// Keys are the failure types shown in the spinner; each maps to the request type and
        /// subtype codes sent with the case.
        /// </summary>
        private Dictionary<string, string[]> GetReasonDictionary()
        {
            return new Dictionary<string, string[]>
            {
                { GetString(Resource.String.blakout_subreason_one), new[] { "MOTCO002", "SUBCO001" } },
                { GetString(Resource.String.blakout_subreason_two), new[] { "MOTCO002", "SUBCO002" } },
                { GetString(Resource.String.blakout_subreason_three), new[] { "MOTCO002", "SUBCO003" } }
            };
        }

        #region IPublicReportView

        public string GetReasonType()
        {
            return reasonMaterialSpinner.SelectedItem.ToString();
        }

        public string GetLocation()
        {
            return locationEditText.Text;
        }

        public string GetSpinnerHint()
        {
            return GetString(Resource.String.blakout_spinner_hint);
        }

        public string GetReason()
        {
            return reason;
        }

        public string GetObservation()
        {
            return observationEditText.Text;
        }

        public string GetSubReason()
        {
            return subReason;
        }

        public string getNumberSupply()
        {
            return supplyNumber;
        }

        public SupplyDetailBody getSupplyDetail()
        {
            return supplyDetail;
        }

        public PublicFormModel getPublicFormModel()
        {
            return publicFormModel;
        }

        /// <summary>
        /// Takes the codes of the chosen failure type; the hint has none, so both go back to null.
        /// </summary>
        public void UpdateReasonValue()
        {
            GetReasonDictionary().TryGetValue(GetReasonType(), out string[] codes);
            reason = codes?[0];
            subReason = codes?[1];
        }

        /// <summary>
        /// Enabled, background and text colour change together, as on the form step.
        /// </summary>
        public void EnableNextButton()
        {
            nextButton.Enabled = true;
            nextButton.Background = GetDrawable(Resource.Drawable.background_primary_button);
            nextButton.SetTextColor(GetColorStateList(Resource.Color.text_color2));
        }

        public void DisableNextButton()
        {
            nextButton.Enabled = false;
            nextButton.Background = GetDrawable(Resource.Drawable.background_primary_button_disable);
            nextButton.SetTextColor(GetColorStateList(Resource.Color.text_color_disable));
        }

        /// <summary>
        /// The form step is still below this one, so finishing goes back to it with its data.
        /// </summary>
        public void NavigateToPublicForm()
        {
            Finish();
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
        /// The summary reads the response and the case as JSON, and SUPPLY as the supply line
        /// shown here. The emergency case body has the fields of the summary's NewRequestBody.
        /// </summary>
        public void NavigateToBlackoutSummary(ServiceResponse response, NewRequestEmergenciesBody responseBody)
        {
            var intent = SummaryIntent();
            intent.PutExtra(PublicSummaryActivity.EXTRA_RESPONSE, JsonConvert.SerializeObject(response));
            intent.PutExtra(PublicSummaryActivity.EXTRA_BODY, JsonConvert.SerializeObject(responseBody));
            intent.PutExtra(PublicSummaryActivity.EXTRA_SUPPLY, supplyNumber);
            StartActivity(intent);
        }

        /// <summary>
        /// The summary this report opens; the private zone's report opens its own.
        /// </summary>
        protected virtual Intent SummaryIntent() => new Intent(this, typeof(PublicSummaryActivity));

        public void ShowSystemError()
        {
            errorDialog = new GenericDialog(this, Resources.GetString(Resource.String.system_error_message));
            errorDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            errorDialog = new GenericDialog(this, Resources.GetString(Resource.String.internet_error_message));
            errorDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            errorDialog = new GenericDialog(this, Resources.GetString(Resource.String.generic_request_fail_dialog_text));
            errorDialog.ShowDialog();
        }

        public bool HasCameraPermission()
        {
            return ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Permission.Granted;
        }

        public void NavigateToCamera()
        {
            var camera = new Intent(MediaStore.ActionImageCapture);
            StartActivityForResult(camera, REQUEST_CAMERA);
        }

        public void RequestCameraPermision()
        {
            ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
        }

        public void NavigateToGalery()
        {
            var galleryIntent = new Intent();
            galleryIntent.SetType("image/*");
            galleryIntent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(galleryIntent, "Select Picture"), REQUEST_GALLERY);
        }

        /// <summary>
        /// The photo is optional: its section is offered once the screen is set up.
        /// </summary>
        public void ShowAttachPhotoView()
        {
            attachPhotoView.EnableAttachPhoto();
        }

        public Bitmap GetAttachPhoto()
        {
            return attachPhotoView.GetAttachPhoto();
        }

        #endregion

        #region IAttachPhotoFragmentView

        public void OnCameraClicked()
        {
            presenter.OnCameraClicked();
        }

        public void OnGalleryClicked()
        {
            presenter.OnGalleryClicked();
        }

        #endregion

        /// <summary>
        /// Both sources need resultCode Ok; a cancelled pick attaches nothing. The camera is
        /// started without an output URI, so its photo comes back as the "data" extra; the
        /// gallery gives a content URI.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == REQUEST_CAMERA && resultCode == Result.Ok)
            {
                attachPhotoView.ShowAttachPhoto((Bitmap)data.Extras.Get("data"));
            }
            else if (requestCode == REQUEST_GALLERY && resultCode == Result.Ok)
            {
                attachPhotoView.ShowAttachPhoto(MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data));
            }
        }

        /// <summary>
        /// Opens the camera once its permission is granted; a denial does nothing.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == REQUEST_CAMERA)
            {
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

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.tolbarTitleTextView);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            reportScrollView = FindViewById<ScrollView>(Resource.Id.reportScrollView);
            numberSupplyTextView = FindViewById<TextView>(Resource.Id.numberSupplyTextView);
            reasonMaterialSpinner = FindViewById<MaterialSpinner>(Resource.Id.reasonMaterialSpinner);
            locationEditText = FindViewById<EditText>(Resource.Id.locationEditText);
            observationEditText = FindViewById<EditText>(Resource.Id.observationEditText);
            nextButton = FindViewById<Button>(Resource.Id.nextButton);
        }

        /// <summary>
        /// The presenter lets go of the view first, so a request that ends later finds no view.
        /// </summary>
        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
