using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Connect
{
    /// <summary>
    /// Presents the Connect site; the button opens it in the browser. Portrait only.
    /// </summary>
    [Activity(Label = "ConnectActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConnectActivity : BaseActivity, IConnectActivityView
    {
        private ConnectPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button connectButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_connect;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new ConnectPresenter(this);
            FindViews();
            SetTitle();
            SetViewEvents();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Conecta");
        }

        public void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            connectButton = FindViewById<Button>(Resource.Id.connectButton);
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.connect_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void SetViewEvents()
        {
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            connectButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Conecta", "Tap", "Ir a Conecta");
                presenter.OnClickedConnect();
            };
        }

        public void DoBack()
        {
            OnBackPressed();
        }

        /// <summary>
        /// The site opens in the external browser; without one a message says the function is not available.
        /// </summary>
        public void NavigateConnect()
        {
            try
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.connect_link)));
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
