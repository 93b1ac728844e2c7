using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.Summary;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Summary
{
    /// <summary>
    /// The private zone's power failure summary: the public summary's screen, with the supply bar
    /// of the reported supply (SUPPLY holds its number, ADDRESS its address) and the way back to
    /// the private home. Portrait only.
    /// </summary>
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class BlackoutSummaryActivity : PublicSummaryActivity, IBlackoutSummaryView
    {
        public const string EXTRA_ADDRESS = "ADDRESS";

        private BlackoutSummaryPresenter presenter;

        protected override PublicSummaryPresenter CreatePresenter() => presenter = new BlackoutSummaryPresenter(this);

        protected override void SetSupplyNumber() => presenter.LoadSupply();

        public SupplyPrincipal GetsupplyPrincipal() => new SupplyPrincipal { CodigoSuministro = GetSupplyNumber(), Direccion = Intent.GetStringExtra(EXTRA_ADDRESS) };

        public void ShowSupplyBar(string address, string supplyNumber)
        {
            FindViewById<TextView>(Resource.Id.numberSupplyTextView).Text = GetString(Resource.String.public_form_supply_number) + " " + supplyNumber + " · " + address;
        }

        /// <summary>
        /// ClearTop drops the report screens above the private home.
        /// </summary>
        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void NavigateToPayment()
        {
            StartActivity(new Intent(this, typeof(PaymentSelectionActivity)));
            Finish();
        }
    }
}
