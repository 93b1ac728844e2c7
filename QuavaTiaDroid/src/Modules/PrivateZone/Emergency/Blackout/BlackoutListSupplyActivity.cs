using Android.App;
using Android.Content;
using Android.Content.PM;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Commons.FailureAtHome;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout
{
    /// <summary>
    /// Power failure at home: the user picks the supply without power, and its failure follow-up opens (an open ticket, or the report form). Portrait only.
    /// </summary>
    [Activity(Label = "BlackoutListSupplyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class BlackoutListSupplyActivity : SupplyPickerActivity
    {
        private BlackoutListSupplyPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_blackout_list_supply;

        protected override int TitleId => Resource.String.emergency_toolbar_text;

        protected override int ListContainerId => Resource.Id.blackoutListFragment;

        protected override int ListTitleId => Resource.String.emergency_supplylist_top_text;

        protected override string ScreenName => "Falla en el hogar - Cuentas";

        protected override BasePresenter CreatePresenter() => presenter = new BlackoutListSupplyPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnSupplyChosen(ListaSuministro supply) => presenter.OnSupplySelected(supply);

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
    }
}
