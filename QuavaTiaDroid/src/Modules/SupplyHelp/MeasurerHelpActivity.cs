/*
 * Static help screen with a fixed toolbar title. Its only action is the back row, which asks
 * SupplyHelpPresenter to finish the activity through NavigateToBack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using System;

namespace QuavaTia.Droid.Modules.SupplyHelp
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MeasurerHelpActivity : BaseActivity, ISupplyHelpView
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;

        private SupplyHelpPresenter supplyHelpPresenter;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_measurer_help;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // FindViews must follow SetContentView, since the views come from this layout.
            FindViews();
            supplyHelpPresenter = new SupplyHelpPresenter(this);
            LoadToolbar();
        }

        public void NavigateToBack()
        {
            Finish();
        }

        private void LoadToolbar()
        {
            SetTitle();
            backLinearLayout.Visibility = ViewStates.Visible;
            // Unlike ClientHelpActivity, back closes the screen at once, with no in-app review
            // prompt.
            backLinearLayout.Click += (s, e) =>
            {
                supplyHelpPresenter.OnClickedBackButton();
            };
        }

        private void SetTitle()
        {
            // The title is fixed from resources; no extras are read.
            titleTextView.Text = Resources.GetString(Resource.String.measure_no_contains_tolbar_title);
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.tooloBarTitle_text_view);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.back_button_linear);
        }
    }
}
