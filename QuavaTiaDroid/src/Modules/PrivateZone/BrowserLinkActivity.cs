using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone
{
    /// <summary>
    /// Base of the screens that explain a service whose one button opens the service's site in the
    /// external browser. A subclass gives its texts, button and presenter; the button tap is sent
    /// under its screen name.
    /// </summary>
    public abstract class BrowserLinkActivity : BaseActivity
    {
        private BasePresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button linkButton;

        protected abstract int TitleId { get; }

        protected abstract int LinkButtonId { get; }

        /// <summary>
        /// The string with the site's address.
        /// </summary>
        protected abstract int LinkId { get; }

        protected abstract string ScreenName { get; }

        /// <summary>
        /// The analytics value of the button tap.
        /// </summary>
        protected abstract string LinkEventValue { get; }

        protected abstract BasePresenter CreatePresenter();

        protected abstract void OnClickedBack();

        protected abstract void OnClickedLink();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = CreatePresenter();
            FindViews();
            SetTitle();
            SetViewEvents();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, ScreenName);
        }

        public void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            linkButton = FindViewById<Button>(LinkButtonId);
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(TitleId);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void SetViewEvents()
        {
            backLinearLayout.Click += (sender, e) => OnClickedBack();
            linkButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent(ScreenName, "Tap", LinkEventValue);
                OnClickedLink();
            };
        }

        public void DoBack()
        {
            OnBackPressed();
        }

        /// <summary>
        /// The site opens in the external browser; without one a message says the function is not available.
        /// </summary>
        protected void OpenLink()
        {
            try
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(LinkId)));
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
