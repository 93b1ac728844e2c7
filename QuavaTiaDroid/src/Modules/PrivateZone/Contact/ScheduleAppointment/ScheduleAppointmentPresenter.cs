using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ScheduleAppointment
{
    /// <summary>
    /// Forwards the appointment screen taps to the view. After OnDestroy the taps do nothing.
    /// </summary>
    public class ScheduleAppointmentPresenter : BasePresenter
    {
        private IScheduleAppointmentsView view;

        public ScheduleAppointmentPresenter(IScheduleAppointmentsView view)
        {
            this.view = view;
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public void OnClickedScheduleAppointment()
        {
            view?.NavigateAppointment();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
