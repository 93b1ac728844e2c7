/*
 * Shows the confirmation screen after an emergency report, with the address and the case number of
 * the new case. NewInstance stores both objects as JSON in the arguments. On view creation the
 * presenter asks this fragment to read them back, then to fill the address header and the case
 * number, in that order. The button goes through the presenter to NavigateToResume, which logs an
 * analytics event and asks PublicEmergencyActivity to continue.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Summary
{
    public class EmergencySummaryFragment : BaseFragment, IEmergencySummaryView
    {
        public const string TAG = "EmergencySummaryFragment";
        /// <summary>
        /// Argument keys for the two JSON payloads. NewInstance writes and GetAddresAndRequest
        /// reads with these same keys.
        /// </summary>
        const string REQUEST_BODY_EXTRA = "REQUEST_BODY_EXTRA";
        const string ADDRESS_XY_EXTRA = "ADDRESS_XY_EXTRA";

        private EmergencySummaryPresenter presenter;

        TextView titleTextView;
        TextView addresTextView;
        TextView caseNumberTextView;
        Button goToSumaryButton;

        /// <summary>
        /// Filled only by GetAddresAndRequest. ShowAddresHeader and ShowCaseNumber dereference
        /// these fields, so they must run after it.
        /// </summary>
        DireccionXY direccionXY;
        NewRequestBody newRequestBody;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_streetlighting_summary;
        }

        public static EmergencySummaryFragment NewInstance(NewRequestBody newRequestBody, DireccionXY direccionXY)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(REQUEST_BODY_EXTRA, JsonConvert.SerializeObject(newRequestBody));
            bundle.PutString(ADDRESS_XY_EXTRA, JsonConvert.SerializeObject(direccionXY));

            EmergencySummaryFragment emergencySummaryFragment = new EmergencySummaryFragment
            {
                Arguments = bundle
            };

            return emergencySummaryFragment;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            presenter = new EmergencySummaryPresenter(this);

            SetUpToolbar();
            SetFieldEvents();
            presenter.GetAddressAndRequest();
        }

        private void SetUpToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.public_emergency_title);
        }

        private void SetFieldEvents()
        {
            goToSumaryButton.Click += (a, b) => { presenter.OnResumeClicked(); };
        }

        #region IEmergencySummaryView

        public void GetAddresAndRequest()
        {
            Bundle bundle = Arguments;

            direccionXY = JsonConvert.DeserializeObject<DireccionXY>(bundle.GetString(ADDRESS_XY_EXTRA));
            newRequestBody = JsonConvert.DeserializeObject<NewRequestBody>(bundle.GetString(REQUEST_BODY_EXTRA));
        }

        public void ShowAddresHeader()
        {
            // Uses the same format as the report screen header, for example "Main 12, Center"
            // before case conversion.
            string address = Functions.camelUpperCase(direccionXY.Calle + " " + direccionXY.NumeroCalle + ", " + direccionXY.Municipio);
            addresTextView.Text = address;
            addresTextView.SetTextColor(Resources.GetColor(Resource.Color.red));
        }

        /// <summary>
        /// Requires the host to be PublicEmergencyActivity, whose NavigateToResume performs the
        /// move.
        /// </summary>
        public void NavigateToResume()
        {
            SendAnalyticsEvent("Emergencia", "Tap", "Atrás");
            (Activity as PublicEmergencyActivity).NavigateToResume();
        }

        public void ShowCaseNumber()
        {
            // Appends the case number after the localized label, separated by one space.
            string caseNumber = Resources.GetString(Resource.String.report_succes_number) + " " + newRequestBody.NumeroCaso;
            caseNumberTextView.Text = caseNumber;
        }

        #endregion
        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            addresTextView = view.FindViewById<TextView>(Resource.Id.addresTextView);
            caseNumberTextView = view.FindViewById<TextView>(Resource.Id.caseNumberTextView);
            goToSumaryButton = view.FindViewById<Button>(Resource.Id.goToSumaryButton);
        }

        public override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
