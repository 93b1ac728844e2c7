/*
 * Declares the two calls that show or hide the empty result of a filter.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List
{
    public interface INotificationAdapterView
    {
        void ShowEmptyFilter();

        void HideEmptyFilter();
    }
}
