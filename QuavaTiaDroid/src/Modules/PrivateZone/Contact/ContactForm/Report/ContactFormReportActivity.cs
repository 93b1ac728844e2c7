/*
 * Android side of the contact form. It fills the type, reason and sub-reason spinners, forwards
 * every spinner change, text change and tap to ContactFormReportPresenter, and implements the view
 * calls the presenter makes back. Before each validation, the selected spinner positions are
 * turned into reason codes, and the supply and user session are read from Realm. Photos arrive
 * through the camera or gallery results into AttachPhotoView, and a completed send moves to
 * ContactFormSummaryActivity with the response serialized as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Case.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Data.services.Result;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Commons.AttachPhoto;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Summary;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Report
{
    /// <summary>
    /// Contact form about the principal supply: type (request, complaint, claim), reason,
    /// sub-reason, observation, optional photo and electronic notification. Portrait only.
    /// </summary>
    [Activity(Label = "ContactFormReportActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactFormReportActivity : BaseActivity, IContactFormReportView, IAttachPhotoFragmentView
    {
        /// <summary>
        /// Zero is both the camera activity request code and the camera permission request code.
        /// They arrive in different callbacks, so they do not clash.
        /// </summary>
        private const int REQUEST_CAMERA = 0;
        private const int REQUEST_GALLERY = 1;

        /// <summary>
        /// Reason and sub-reason codes with the text the user sees.
        /// </summary>
        private static readonly List<(string Code, int Text)> Reasons = new List<(string, int)>
        {
            ("MOT003", Resource.String.contact_form_reason_003),
            ("MOT004", Resource.String.contact_form_reason_004),
            ("MOT006", Resource.String.contact_form_reason_006),
            ("MOT008", Resource.String.contact_form_reason_008),
            ("MOT009", Resource.String.contact_form_reason_009),
            ("MOT015", Resource.String.contact_form_reason_015),
            ("MOT016", Resource.String.contact_form_reason_016),
            ("MOT020", Resource.String.contact_form_reason_020),
            ("MOT021", Resource.String.contact_form_reason_021),
            ("MOT022", Resource.String.contact_form_reason_022),
            ("MOT025", Resource.String.contact_form_reason_025),
            ("MOT026", Resource.String.contact_form_reason_026),
            ("MOT041", Resource.String.contact_form_reason_041),
            ("MOT237", Resource.String.contact_form_reason_237)
        };

        /// <summary>
        /// The order of these entries is the order shown in the sub-reason spinner, and
        /// UpdateReasonValue maps a selected position straight back to the entry at that index.
        /// Reordering therefore changes which code is sent, and the same holds for Reasons.
        /// </summary>
        private static readonly List<(string Code, int Text)> SubReasons = new List<(string, int)>
        {
            ("SUBMOT_001", Resource.String.contact_form_submot_001),
            ("SUBMOT_007", Resource.String.contact_form_submot_007),
            ("SUBMOT_014", Resource.String.contact_form_submot_014),
            ("SUBMOT_015", Resource.String.contact_form_submot_015),
            ("SUBMOT_016", Resource.String.contact_form_submot_016),
            ("SUBMOT_025", Resource.String.contact_form_submot_025),
            ("SUBMOT_039", Resource.String.contact_form_submot_039),
            ("SUBMOT_077", Resource.String.contact_form_submot_077),
            ("SUBMOT_080", Resource.String.contact_form_submot_080),
            ("SUBMOT_082", Resource.String.contact_form_submot_082),
            ("SUBMOT_098", Resource.String.contact_form_submot_098),
            ("SUBMOT_137", Resource.String.contact_form_submot_137),
            ("SUBMOT_147", Resource.String.contact_form_submot_147),
            ("SUBMOT_157", Resource.String.contact_form_submot_157),
            ("SUBMOT_160", Resource.String.contact_form_submot_160),
            ("SUBMOT_165", Resource.String.contact_form_submot_165),
            ("SUBMOT_168", Resource.String.contact_form_submot_168),
            ("SUBMOT_233", Resource.String.contact_form_submot_233),
            ("SUBMOT_400", Resource.String.contact_form_submot_400),
            ("SUBMOT_513", Resource.String.contact_form_submot_513)
        };

        private ContactFormReportPresenter presenter;
        private LoadingDialog loadingDialog;
        /// <summary>
        /// One dialog is shared by every error. Each Show method sets its message before showing
        /// it, so the constructor's text is only a starting value.
        /// </summary>
        private GenericDialog genericDialog;
        private AttachPhotoView attachPhotoView;
        /// <summary>
        /// Codes of the selected reason and sub-reason. UpdateReasonValue recomputes them on every
        /// validation, and they are null when a spinner has no valid selection.
        /// </summary>
        private string reasonCode;
        private string subReasonCode;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private Spinner reasonTypeSpinner;
        private Spinner reasonSpinner;
        private Spinner subReasonSpinner;
        private EditText observationEditText;
        private CheckBox notifCheckBox;
        private Button nextButton;
        private ScrollView contactFormReportScrollView;

        public override int ProvideLayoutId() => Resource.Layout.activity_contact_form_report;

        /// <summary>
        /// Order matters here. Views must be found before AttachPhotoView takes the scroll view and
        /// before spinners and events are set. The supply is loaded last because it writes into the
        /// supply bar and enables the photo view, and the button starts disabled until
        /// ValidateFields passes.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new ContactFormReportPresenter(this);
            loadingDialog = new LoadingDialog(this);
            genericDialog = new GenericDialog(this, GetString(Resource.String.generic_request_fail_dialog_text));
            FindViews();
            attachPhotoView = new AttachPhotoView(this, contactFormReportScrollView, this);
            SetUpSpinners();
            SetEvents();
            DisableNextButton();
            presenter.LoadSupply();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Contacto - Formulario");
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            reasonTypeSpinner = FindViewById<Spinner>(Resource.Id.reasonTypeSpinner);
            reasonSpinner = FindViewById<Spinner>(Resource.Id.reasonSpinner);
            subReasonSpinner = FindViewById<Spinner>(Resource.Id.subReasonSpinner);
            observationEditText = FindViewById<EditText>(Resource.Id.observationEditText);
            notifCheckBox = FindViewById<CheckBox>(Resource.Id.activityContactFormNotifCheck);
            nextButton = FindViewById<Button>(Resource.Id.nextButton);
            contactFormReportScrollView = FindViewById<ScrollView>(Resource.Id.contactFormReportScrollView);

            titleTextView.Text = GetString(Resource.String.fragment_contact_evvanix);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The type spinner reads a string array whose first item is the hint (see GetSpinnerHint).
        /// The reason lists have no hint entry, so their position 0 is already a real code.
        /// </summary>
        private void SetUpSpinners()
        {
            reasonTypeSpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, Resources.GetStringArray(Resource.Array.contact_form_reason_type_array));
            reasonSpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, Reasons.Select(x => GetString(x.Text)).ToList());
            subReasonSpinner.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, SubReasons.Select(x => GetString(x.Text)).ToList());
        }

        /// <summary>
        /// Every spinner selection and each keystroke in the observation re-runs ValidateFields, so
        /// the button state and the emergency redirect follow the latest input. The back row simply
        /// finishes the activity.
        /// </summary>
        private void SetEvents()
        {
            backLinearLayout.Click += (sender, e) => Finish();
            reasonTypeSpinner.ItemSelected += (sender, e) => presenter.ValidateFields();
            reasonSpinner.ItemSelected += (sender, e) => presenter.ValidateFields();
            subReasonSpinner.ItemSelected += (sender, e) => presenter.ValidateFields();
            observationEditText.TextChanged += (sender, e) => presenter.ValidateFields();
            notifCheckBox.Click += (sender, e) => clickedNotifElectronic();
            nextButton.Click += (sender, e) =>
            {
                // The analytics event is sent before SendRequest checks the supply and session, so
                // it is recorded even when the request stops with invalid data.
                SendAnalyticsEvent("Contacto", "Tap", "Enviar solicitud");
                presenter.SendRequest();
            };
        }

        public void ShowSupplyBar(string address, string supplyNumber)
        {
            supplyUserAddressTextView.Text = address;
            // Shows the supply number, a dash and the result of AddCheckDigitCol for it. For
            // example, supply 12345 gives "Nº de cliente 12345-" followed by that result.
            supplyClientNumberTextView.Text = $"Nº de cliente {supplyNumber}-{ValidationUtility.AddCheckDigitCol(supplyNumber)}";
        }

        /// <summary>
        /// Emergencies are reported from the emergency flow, which opens instead.
        /// </summary>
        public void NavigateToEmergency()
        {
            // Finishing removes the half-filled form, so back from the emergency flow does not
            // land here.
            StartActivity(new Intent(this, typeof(BlackoutListSupplyActivity)));
            Finish();
        }

        public void UpdateReasonValue()
        {
            // SelectedItemPosition is -1 when nothing is selected, and the range checks turn that,
            // or any position past the list, into a null code. For example, position 2 in the
            // reason spinner gives Reasons[2].Code, MOT006.
            int reason = reasonSpinner.SelectedItemPosition;
            int subReason = subReasonSpinner.SelectedItemPosition;
            reasonCode = reason >= 0 && reason < Reasons.Count ? Reasons[reason].Code : null;
            subReasonCode = subReason >= 0 && subReason < SubReasons.Count ? SubReasons[subReason].Code : null;
        }

        public void EnableNextButton()
        {
            nextButton.Enabled = true;
        }

        public void DisableNextButton()
        {
            nextButton.Enabled = false;
        }

        /// <summary>
        /// The type is the displayed text, not a code. The presenter compares it with the hint and
        /// with EMERGENCY_TYPE and sends it unchanged.
        /// </summary>
        public string GetReasonType() => reasonTypeSpinner.SelectedItem?.ToString();

        /// <summary>
        /// Re-reads the same array as SetUpSpinners, so its item 0 is the hint the type spinner
        /// starts on.
        /// </summary>
        public string GetSpinnerHint() => Resources.GetStringArray(Resource.Array.contact_form_reason_type_array)[0];

        public string GetReason() => reasonCode;

        public string GetObservation() => observationEditText.Text;

        public string GetSubReason() => subReasonCode;

        /// <summary>
        /// Returns the first SupplyPrincipal stored in Realm, or null when none is stored, in which
        /// case the presenter stops.
        /// </summary>
        public SupplyPrincipal GetsupplyPrincipal() => DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

        /// <summary>
        /// Null when there is no UserSession record or it has no userData.
        /// </summary>
        public GetProfileBody GetsUserSession() => DataManager.RealmInstance.All<UserSession>().FirstOrDefault()?.userData;

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// The response and the new case travel to the summary as JSON.
        /// </summary>
        public void NavigateToContactFormSummary(ServiceResponse response, NewRequestBody responseBody)
        {
            var intent = new Intent(this, typeof(ContactFormSummaryActivity));
            // Only Success, StatusCode and Message are copied into a new ServiceResponse, so the
            // response body is left out of this extra. The new case body goes in its own extra,
            // and ContactFormSummaryActivity reads both back under the same keys.
            intent.PutExtra(ContactFormSummaryActivity.EXTRA_RESPONSE, JsonConvert.SerializeObject(new ServiceResponse { Success = response.Success, StatusCode = response.StatusCode, Message = response.Message }));
            intent.PutExtra(ContactFormSummaryActivity.EXTRA_RESPONSE_BODY, JsonConvert.SerializeObject(responseBody));
            StartActivity(intent);
            // Finishing here means back from the summary cannot return to the submitted form.
            Finish();
        }

        public void ShowSystemError()
        {
            genericDialog.SetMessage(GetString(Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            genericDialog.SetMessage(GetString(Resource.String.generic_no_internet_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            genericDialog.SetMessage(GetString(Resource.String.error_invalid_data));
            genericDialog.ShowDialog();
        }

        public bool HasCameraPermission()
        {
            return ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Permission.Granted;
        }

        /// <summary>
        /// Without an output URI, the camera app returns only a small thumbnail Bitmap in the
        /// result's "data" extra, which OnActivityResult reads.
        /// </summary>
        public void NavigateToCamera()
        {
            StartActivityForResult(new Intent(MediaStore.ActionImageCapture), REQUEST_CAMERA);
        }

        /// <summary>
        /// The answer arrives in OnRequestPermissionsResult under the same request code.
        /// </summary>
        public void RequestCameraPermision()
        {
            RequestPermissions(new[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
        }

        public void NavigateToGalery()
        {
            // A chooser over ACTION_GET_CONTENT accepts any image type, and the picked item's URI
            // comes back as data.Data.
            var galleryIntent = new Intent();
            galleryIntent.SetType("image/*");
            galleryIntent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(galleryIntent, GetString(Resource.String.app4_select_picture_text)), REQUEST_GALLERY);
        }

        public void ShowAttachPhotoView()
        {
            attachPhotoView.EnableAttachPhoto();
        }

        public bool GetElectronicNotifCheckBox() => notifCheckBox.Checked;

        /// <summary>
        /// Analytics only: GetElectronicNotifCheckBox reads the checkbox value later, when the
        /// request is built.
        /// </summary>
        public void clickedNotifElectronic()
        {
            SendAnalyticsEvent("Contacto", "Tap", notifCheckBox.Checked ? "Acepta notificación electrónica" : "Rechaza notificación electrónica");
        }

        public Bitmap GetAttachPhoto() => attachPhotoView.GetAttachPhoto();

        /// <summary>
        /// Camera and gallery taps from AttachPhotoView go to the presenter, which decides whether
        /// a permission request is needed first.
        /// </summary>
        public void OnCameraClicked()
        {
            presenter.OnClickedAttachPhoto(true);
        }

        public void OnGalleryClicked()
        {
            presenter.OnClickedAttachPhoto(false);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled pick or a missing result intent leaves the current photo unchanged.
            if (resultCode != Result.Ok || data == null)
            {
                return;
            }
            if (requestCode == REQUEST_CAMERA)
            {
                attachPhotoView.ShowAttachPhoto((Bitmap)data.Extras.Get("data"));
            }
            else if (requestCode == REQUEST_GALLERY)
            {
                // Decodes the full image behind the picked content URI.
                attachPhotoView.ShowAttachPhoto(MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data));
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Only a single granted camera permission opens the camera straight away. A denial or
            // any other request falls through to the base handler, and nothing opens.
            if (requestCode == REQUEST_CAMERA && grantResults.Length == 1 && grantResults[0] == Permission.Granted)
            {
                NavigateToCamera();
                return;
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnDestroy()
        {
            // Detaching the presenter first makes a pending SendRequest skip its null-conditional
            // view calls when it resumes after this point.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
