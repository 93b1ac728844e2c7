/*
 * Declares view setup through FindViews, SetTitle and SetViewEvents, plus back and connect
 * navigation.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Connect
{
    public interface IConnectActivityView
    {
        void FindViews();

        void DoBack();
        
        void SetTitle();
        
        void SetViewEvents();

        void NavigateConnect();
    }
}
