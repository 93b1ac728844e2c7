using System;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone
{
    /// <summary>
    /// Base of the private home's menu tabs: the title bar, whose back returns to the summary tab,
    /// and option rows whose taps are sent under the tab's screen name.
    /// </summary>
    public abstract class HomeTabFragment : BaseFragment
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;

        protected abstract string ScreenName { get; }

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
        }

        public override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(Activity, ScreenName);
        }

        protected void SetTitleBar(int titleId, Action onBack)
        {
            titleTextView.Text = Resources.GetString(titleId);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (a, b) => onBack();
        }

        protected void SetTap(View row, string eventValue, Action onTap)
        {
            row.Click += (a, b) =>
            {
                SendAnalyticsEvent(ScreenName, "Tap", eventValue);
                onTap();
            };
        }

        public void DoBack()
        {
            if (Activity is HomeActivity homeActivity)
                homeActivity.showConsumption();
        }
    }
}
