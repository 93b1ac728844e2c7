using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ChatToAttention
{
    /// <summary>
    /// Explains the customer service chat; the button opens the chat in the browser. Portrait only.
    /// </summary>
    [Activity(Label = "ChatToAttentionActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChatToAttentionActivity : BaseActivity, IChatToAttentionView
    {
        private ChatToAttentionPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button chatToAttentionButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_chat_to_attention;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new ChatToAttentionPresenter(this);
            FindViews();
            SetTitle();
            SetViewEvents();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Chat de atención");
        }

        public void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            chatToAttentionButton = FindViewById<Button>(Resource.Id.chatToAttentionButton);
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.chat_to_attention_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void SetViewEvents()
        {
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            chatToAttentionButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Chat de atención", "Tap", "Abrir chat");
                presenter.OnClickedChat();
            };
        }

        public void DoBack()
        {
            OnBackPressed();
        }

        /// <summary>
        /// The chat opens in the external browser; without one a message says the function is not available.
        /// </summary>
        public void NavigateToChat()
        {
            try
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.chat_to_attention_link)));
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
