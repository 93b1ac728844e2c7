/*
 * Help screen whose toolbar title comes from the EXTRA_TITLE string set by the caller. Pressing
 * back first awaits an in-app review prompt from AppReviewAndroid and then asks
 * SupplyHelpPresenter to close the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace QuavaTia.Droid.Modules.SupplyHelp
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ClientHelpActivity : BaseActivity, ISupplyHelpView
    {
        private TextView tolbarTitleTextView;
        private LinearLayout backLinearLayout;
        private AppReviewAndroid appReviewAndroid;

        private SupplyHelpPresenter supplyHelpPresenter;

        public const string EXTRA_TITLE = "TOOLBAR_TITLE";

        private string toolarTitle;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_supply_help;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            // Xamarin.Essentials needs the current activity before its APIs are used; permission
            // results are forwarded to it below.
            Platform.Init(this, savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            // Extras must be read before LoadToolbar, which puts toolarTitle into the toolbar.
            GetExtras();
            supplyHelpPresenter = new SupplyHelpPresenter(this);
            appReviewAndroid = new AppReviewAndroid();
            LoadToolbar();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public void NavigateToBack()
        {
            Finish();
        }

        private void LoadToolbar()
        {
            SetTitle();
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += async (s, e) =>
            {
                // The close waits until the review call completes.
                await appReviewAndroid.InAppReview().ConfigureAwait(false);
                supplyHelpPresenter.OnClickedBackButton();
            };
        }

        private void GetExtras()
        {
            // Callers must supply extras with EXTRA_TITLE; ValidateSupplyPaymentActivity passes
            // the help_client_supply string.
            toolarTitle = Intent.Extras.GetString(EXTRA_TITLE);
        }

        private void SetTitle()
        {
            tolbarTitleTextView.Text = toolarTitle;
        }

        private void FindViews()
        {
            tolbarTitleTextView = FindViewById<TextView>(Resource.Id.tooloBarTitle_text_view);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.back_button_linear);
        }
    }
}
