using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Commons.FailureAtHome;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout
{
    /// <summary>
    /// Power failure at home: the user picks the supply without power, and its failure follow-up opens (an open ticket, or the report form). Portrait only.
    /// </summary>
    [Activity(Label = "BlackoutListSupplyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class BlackoutListSupplyActivity : BaseActivity, ISupplyCallback
    {
        private BlackoutListSupplyPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        public override int ProvideLayoutId() => Resource.Layout.activity_blackout_list_supply;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new BlackoutListSupplyPresenter(this);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            titleTextView.Text = GetString(Resource.String.emergency_toolbar_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            ShowSuppliesList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Falla en el hogar - Cuentas");
        }

        public void ShowSuppliesList()
        {
            if (SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.blackoutListFragment, SuppliesFragment.NewInstance(GetString(Resource.String.emergency_supplylist_top_text)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            SendAnalyticsEvent("Falla en el hogar - Cuentas", "Tap", "Seleccionar cuenta");
            presenter.OnSupplySelected(supply);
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

        /// <summary>
        /// The supply detail travels as JSON in SUPPLY, as from the summary's SOS option.
        /// </summary>
        public void NavigateToFailureAtHome(ListaSuministro supply)
        {
            var intent = new Intent(this, typeof(FailureAtHomeActivity));
            intent.PutExtra(FailureAtHomeActivity.EXTRA_SUPPLY, JsonConvert.SerializeObject(supply.SupplyDetail));
            intent.PutExtra(FailureAtHomeActivity.EXTRA_SUPPLY_NUMBER, supply.CodigoSuministro);
            StartActivity(intent);
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
