/*
 * Declares view setup through FindViews, SetTitle and SetViewEvents, plus back and chat
 * navigation.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ChatToAttention
{
    public interface IChatToAttentionView
    {
        void FindViews();

        void DoBack();
        
        void SetTitle();
        
        void SetViewEvents();

        void NavigateToChat();
    }
}
