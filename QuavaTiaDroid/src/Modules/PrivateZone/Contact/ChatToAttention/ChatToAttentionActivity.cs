/*
 * Informational screen for the customer service chat, built on BrowserLinkActivity. The overrides
 * supply the layout, title, button, link resource and analytics names. Button taps go through
 * ChatToAttentionPresenter, which calls NavigateToChat back to open the link.
 */
using Android.App;
using Android.Content.PM;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ChatToAttention
{
    /// <summary>
    /// Explains the customer service chat; the button opens the chat in the browser. Portrait only.
    /// </summary>
    [Activity(Label = "ChatToAttentionActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChatToAttentionActivity : BrowserLinkActivity, IChatToAttentionView
    {
        private ChatToAttentionPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_chat_to_attention;

        protected override int TitleId => Resource.String.chat_to_attention_title;

        protected override int LinkButtonId => Resource.Id.chatToAttentionButton;

        protected override int LinkId => Resource.String.chat_to_attention_link;

        protected override string ScreenName => "Chat de atención";

        protected override string LinkEventValue => "Abrir chat";

        /// <summary>
        /// The field is set here, so the back and link handlers work only after the base class has
        /// called CreatePresenter.
        /// </summary>
        protected override BasePresenter CreatePresenter() => presenter = new ChatToAttentionPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnClickedLink() => presenter.OnClickedChat();

        public void NavigateToChat()
        {
            OpenLink();
        }
    }
}
