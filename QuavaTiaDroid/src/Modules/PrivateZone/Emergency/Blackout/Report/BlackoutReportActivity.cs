using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Summary;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicReport;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Report
{
    /// <summary>
    /// The private zone's power failure report: the public report's screen, with the logged-in
    /// user's data instead of the contact form's and the chosen supply (the failure screen's
    /// SUPPLY and SUPPLY_NUMBER) in its supply bar. Portrait only.
    /// </summary>
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class BlackoutReportActivity : PublicReportActivity, IBlackoutReportView
    {
        private BlackoutReportPresenter presenter;

        protected override PublicReportPresenter CreatePresenter() => presenter = new BlackoutReportPresenter(this);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            presenter.LoadSupply();
        }

        protected override Intent SummaryIntent() => new Intent(this, typeof(BlackoutSummaryActivity))
            .PutExtra(BlackoutSummaryActivity.EXTRA_ADDRESS, getSupplyDetail()?.Direccion);

        public void ShowSupplyBar(string address, string supplyNumber)
        {
            FindViewById<TextView>(Resource.Id.numberSupplyTextView).Text = GetString(Resource.String.public_form_supply_number) + " " + supplyNumber + " · " + address;
        }

        /// <summary>
        /// The failure screen closed itself, so finishing goes back to the summary or the
        /// emergency tab's supply list.
        /// </summary>
        public void NavigateToEmergency()
        {
            Finish();
        }

        public SupplyPrincipal GetsupplyPrincipal() => new SupplyPrincipal { CodigoSuministro = getNumberSupply(), Direccion = getSupplyDetail()?.Direccion };

        public GetProfileBody GetsUserSession() => DataManager.RealmInstance.All<UserSession>().FirstOrDefault()?.userData;
    }
}
