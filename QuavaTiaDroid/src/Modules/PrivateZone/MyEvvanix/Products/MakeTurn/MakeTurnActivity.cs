/*
 * Shows a screen whose continue button opens a web address from the string resources in the
 * external browser, through the presenter. Tapping continue sets `makeTurnFlag`, so when the user
 * comes back and `OnResume` runs, the activity goes to the home screen. Back taps go through the
 * presenter to `DoBack`.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products.MakeTurn
{
    [Activity(Label = "MakeTurnActivity")]
    public class MakeTurnActivity : BaseActivity, IMakeTurnActivityView
    {
        MakeTurnPresenter makeTurnPresenter;
        TextView appBarTitle;
        LinearLayout backLinearLayout;
        Button makeTurnButton;
        /// <summary>
        /// This is set only by the continue tap, so the first `OnResume` after creation does not
        /// navigate.
        /// </summary>
        bool makeTurnFlag = false;
        public override int ProvideLayoutId() => Resource.Layout.make_turn_layout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetTitle();
            SetViewEvents();
            backLinearLayout.Visibility = ViewStates.Visible;
            // The presenter is created after the click handlers are attached. The handlers read
            // the field only when a tap happens, so the order works.
            makeTurnPresenter = new MakeTurnPresenter(this);
        }

        public void FindViews()
        {
            appBarTitle = FindViewById<TextView>(Resource.Id.navBarTitle);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.navBarGroup);
            makeTurnButton = FindViewById<Button>(Resource.Id.btnMakeTurn);
        }

        public async void NavigatePractigiros()
        {
            await makeTurnPresenter.LoadingFlexipagos(this.GetString(Resource.String.make_turn_adress_web));
        }

        public void DoBack()
        {
            OnBackPressed();
        }

        public void SetTitle()
        {
            this.appBarTitle.Text = base.GetString(Resource.String.make_turn_activity_app_bar);
        }

        public void SetViewEvents()
        {
            backLinearLayout.Click += (a, b) => makeTurnPresenter.OnClickedBackButton();
            makeTurnButton.Click += (a, b) =>
            {
                makeTurnPresenter.OnClickedButtonContinue();
                // The flag is set once the browser launch has been started; the activity then
                // pauses, and the next `OnResume` sends the user home.
                makeTurnFlag = true;
            };
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (makeTurnFlag)
            {
                NavigateHome();
            }
        }

        public void NavigateHome()
        {
            Intent intent = new Intent(this, typeof(HomeActivity));
            // `ClearTop` finishes the activities above an existing `HomeActivity` in the task,
            // this one included, instead of stacking a new copy on top.
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }
    }
}
