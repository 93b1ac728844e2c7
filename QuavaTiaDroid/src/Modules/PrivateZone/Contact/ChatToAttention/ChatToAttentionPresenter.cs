using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ChatToAttention
{
    /// <summary>
    /// Forwards the chat screen taps to the view. After OnDestroy the taps do nothing.
    /// </summary>
    public class ChatToAttentionPresenter : BasePresenter
    {
        private IChatToAttentionView view;

        public ChatToAttentionPresenter(IChatToAttentionView view)
        {
            this.view = view;
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public void OnClickedChat()
        {
            view?.NavigateToChat();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
