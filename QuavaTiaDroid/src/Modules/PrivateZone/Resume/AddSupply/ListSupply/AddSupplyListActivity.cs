/*
 * Shows the account's supplies in a SuppliesFragment and passes the one the user taps to
 * AddSupplyListPresenter. The presenter answers through ShowLoading, HideLoading and
 * NavigateToResume. The add and delete buttons each log an analytics tap and start their own
 * screen without waiting for a result. The presenter is created in OnCreate before the fragment is
 * added, and released in OnDestroy.
 */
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
using QuavaTia.Droid.Modules.PrivateZone.Resume.DeleteSupply;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply.ListSupply
{
    /// <summary>
    /// "Mis cuentas": the supplies linked to the account. Choosing one makes it the supply shown
    /// on the summary; the buttons add another supply or remove one. Portrait only.
    /// </summary>
    [Activity(Label = "AddSupplyListActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddSupplyListActivity : BaseActivity, IAddSupplyListView, ISupplyCallback
    {
        /// <summary>
        /// Created in OnCreate and told to drop its view in OnDestroy, so its later calls on the
        /// view, which are null-conditional, do nothing once this screen is gone.
        /// </summary>
        private AddSupplyListPresenter presenter;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;
        private Button addAccountButton;
        private Button deleteAccountButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_supply_list;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new AddSupplyListPresenter(this);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            addAccountButton = FindViewById<Button>(Resource.Id.addAccountButton);
            deleteAccountButton = FindViewById<Button>(Resource.Id.deleteAccountButton);

            titleTextView.Text = GetString(Resource.String.add_supply_list_title_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            // Back only closes this screen and returns to whatever started it.
            backLinearLayout.Click += (sender, e) => Finish();
            addAccountButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Mis cuentas", "Tap", "Agregar cuenta");
                StartActivity(new Intent(this, typeof(AddSupplyActivity)));
            };
            deleteAccountButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Mis cuentas", "Tap", "Eliminar cuenta");
                NavigateToDeleteSupply();
            };

            var transaction = SupportFragmentManager.BeginTransaction();
            // The fragment is tagged with its type name and given the "my account" string
            // resource. It reports taps back through ISupplyCallback.
            transaction.Add(Resource.Id.supplyListFragment, SuppliesFragment.NewInstance(GetString(Resource.String.add_supply_my_account)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Logged on every resume, so returning from the add or delete screens counts as
            // another view.
            SendAnalyticsScreen(this, "Mis cuentas");
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            // The presenter shows the loading overlay, awaits setting this supply as principal,
            // hides the overlay and then calls NavigateToResume.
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

        public void NavigateToDeleteSupply()
        {
            StartActivity(new Intent(this, typeof(DeleteSupplyActivity)));
        }

        /// <summary>
        /// The summary is shown again, built for the chosen supply.
        /// </summary>
        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // With ClearTop, a HomeActivity already in the task has the activities above it
            // cleared instead of a second summary being stacked.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        protected override void OnDestroy()
        {
            // The presenter is released before the base teardown runs.
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
