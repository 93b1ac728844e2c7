/*
 * Fills in the browser-link screen's abstract settings for appointment booking and routes its two
 * taps through a presenter. A tap on the link button runs OnClickedLink. The presenter then calls
 * back NavigateAppointment, which calls the base class's OpenLink.
 */
using Android.App;
using Android.Content.PM;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ScheduleAppointment
{
    /// <summary>
    /// Explains how to book an appointment at a customer service office; the button opens the booking site in the browser. Portrait only.
    /// </summary>
    [Activity(Label = "ScheduleAppointmentActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScheduleAppointmentActivity : BrowserLinkActivity, IScheduleAppointmentsView
    {
        private ScheduleAppointmentPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_schedule_appointment;

        protected override int TitleId => Resource.String.schedule_appointment_title;

        protected override int LinkButtonId => Resource.Id.scheduleAppointmentButton;

        protected override int LinkId => Resource.String.schedule_appointment_link;

        protected override string ScreenName => "Agendar cita";

        protected override string LinkEventValue => "Agendar cita";

        /// <summary>
        /// The base class builds the presenter through this method. The assignment keeps a typed
        /// reference, which the two tap handlers need, so they rely on this having run.
        /// </summary>
        protected override BasePresenter CreatePresenter() => presenter = new ScheduleAppointmentPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnClickedLink() => presenter.OnClickedScheduleAppointment();

        public void NavigateAppointment()
        {
            OpenLink();
        }
    }
}
