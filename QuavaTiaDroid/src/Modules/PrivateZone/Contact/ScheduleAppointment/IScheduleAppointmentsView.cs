/*
 * Declares view setup through FindViews, SetTitle and SetViewEvents, plus back and appointment
 * navigation.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ScheduleAppointment
{
    public interface IScheduleAppointmentsView
    {
        void FindViews();

        void DoBack();
        
        void SetTitle();
        
        void SetViewEvents();

        void NavigateAppointment();
    }
}
