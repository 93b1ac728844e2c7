using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone
{
    /// <summary>
    /// Base of the screens that start by picking one of the user's supplies: the title bar with
    /// back, the supply list and the red loading bar. A subclass gives its texts and presenter and
    /// opens what the chosen supply leads to; the tap on a supply is sent under its screen name.
    /// </summary>
    public abstract class SupplyPickerActivity : BaseActivity, ISupplyCallback
    {
        private BasePresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        protected abstract int TitleId { get; }

        /// <summary>
        /// The layout's container of the supply list.
        /// </summary>
        protected abstract int ListContainerId { get; }

        /// <summary>
        /// The text the supply list shows above the supplies.
        /// </summary>
        protected abstract int ListTitleId { get; }

        protected abstract string ScreenName { get; }

        protected abstract BasePresenter CreatePresenter();

        protected abstract void OnClickedBack();

        protected abstract void OnSupplyChosen(ListaSuministro supply);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = CreatePresenter();
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            SetTitle();
            SetViewEvents();
            ShowSuppliesList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, ScreenName);
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(TitleId);
        }

        /// <summary>
        /// The supply list raises its own events; this screen only has the back link.
        /// </summary>
        public void SetViewEvents()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => OnClickedBack();
        }

        public void ShowSuppliesList()
        {
            if (SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(ListContainerId, SuppliesFragment.NewInstance(GetString(ListTitleId)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            SendAnalyticsEvent(ScreenName, "Tap", "Seleccionar cuenta");
            OnSupplyChosen(supply);
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void DoBack()
        {
            Finish();
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
