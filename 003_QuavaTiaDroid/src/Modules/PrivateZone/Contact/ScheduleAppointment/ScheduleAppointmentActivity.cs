using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ScheduleAppointment
{
    /// <summary>
    /// Explains how to book an appointment at a customer service office; the button opens the booking site in the browser. Portrait only.
    /// </summary>
    [Activity(Label = "ScheduleAppointmentActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScheduleAppointmentActivity : BaseActivity, IScheduleAppointmentsView
    {
        private ScheduleAppointmentPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button scheduleAppointmentButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_schedule_appointment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new ScheduleAppointmentPresenter(this);
            FindViews();
            SetTitle();
            SetViewEvents();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Agendar cita");
        }

        public void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            scheduleAppointmentButton = FindViewById<Button>(Resource.Id.scheduleAppointmentButton);
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.schedule_appointment_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void SetViewEvents()
        {
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            scheduleAppointmentButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Agendar cita", "Tap", "Agendar cita");
                presenter.OnClickedScheduleAppointment();
            };
        }

        public void DoBack()
        {
            OnBackPressed();
        }

        /// <summary>
        /// The booking site opens in the external browser; without one a message says the function is not available.
        /// </summary>
        public void NavigateAppointment()
        {
            try
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.schedule_appointment_link)));
                StartActivity(intent);
            }
            catch (Exception)
            {
                Toast.MakeText(this, GetString(Resource.String.error_unavailable_function), ToastLength.Long).Show();
            }
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
