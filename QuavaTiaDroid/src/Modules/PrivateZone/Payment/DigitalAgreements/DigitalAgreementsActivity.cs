/*
 * Configures the shared supply-picker screen for digital agreements: its layout, titles, list
 * container and screen name. A chosen supply and the back tap both go to the presenter. The
 * presenter calls back NavigateToRequestAgreement once the supply has become principal.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements
{
    /// <summary>
    /// Digital payment agreements: the user picks the supply whose debt to pay in instalments; it becomes the principal supply and the agreement request opens. Portrait only.
    /// </summary>
    [Activity(Label = "DigitalAgreementsActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DigitalAgreementsActivity : SupplyPickerActivity, IDigitalAgreementsActivityView
    {
        private DigitalAgreementsPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_digital_agreements;

        protected override int TitleId => Resource.String.digital_agreements_title_text;

        protected override int ListContainerId => Resource.Id.digital_agreements_fragment;

        protected override int ListTitleId => Resource.String.digital_agreements_select_supply_text;

        protected override string ScreenName => "Convenios digitales";

        /// <summary>
        /// The presenter is kept in the field because the back and supply overrides below call it,
        /// so they rely on CreatePresenter having run first.
        /// </summary>
        protected override BasePresenter CreatePresenter() => presenter = new DigitalAgreementsPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnSupplyChosen(ListaSuministro supply) => presenter.OnSupplySelected(supply);

        public void NavigateToRequestAgreement()
        {
            // This screen is not finished, so back from the request returns here.
            StartActivity(new Intent(this, typeof(RequestAgreementActivity)));
        }
    }
}
