using Android.App;
using Android.Content;
using Android.Content.PM;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS
{
    /// <summary>
    /// Due-date extension (ATS): the user picks the supply; it becomes the principal supply and the extension request opens. Portrait only.
    /// </summary>
    [Activity(Label = "AtsActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AtsActivity : SupplyPickerActivity, IAtsActivityView
    {
        private AtsPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_ats;

        protected override int TitleId => Resource.String.ats_title_text;

        protected override int ListContainerId => Resource.Id.ats_fragment;

        protected override int ListTitleId => Resource.String.ats_select_supply_text;

        protected override string ScreenName => "Ampliación de fecha de pago";

        /// <summary>
        /// The presenter is also kept in the field, since the back and supply handlers use it.
        /// </summary>
        protected override BasePresenter CreatePresenter() => presenter = new AtsPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnSupplyChosen(ListaSuministro supply) => presenter.OnSupplySelected(supply);

        public void NavigateToGenerateAts()
        {
            // No extras are passed: the supply reaches the request as the principal supply set
            // just before.
            StartActivity(new Intent(this, typeof(GenerateAtsActivity)));
        }
    }
}
