/*
 * Declares a single ShowMapView member for the blackout schedule view.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule
{
    public interface IBlackoutScheduleView
    {
        void ShowMapView();
    }
}
