/*
 * Makes the tapped supply the principal one and then opens the agreement request, which reads that
 * supply.
 */
using System.Threading.Tasks;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements
{
    /// <summary>
    /// The chosen supply becomes the principal one, which the agreement request reads.
    /// </summary>
    public class DigitalAgreementsPresenter : BasePresenter
    {
        private DigitalAgreementsActivity view;

        public DigitalAgreementsPresenter(DigitalAgreementsActivity view)
        {
            this.view = view;
        }

        /// <summary>
        /// Loading is hidden and navigation happens only after the selection completes, so the
        /// request screen sees the new principal supply. If OnDestroy ran during the await, the
        /// null checks skip the view calls.
        /// </summary>
        public async void OnSupplySelected(ListaSuministro supply)
        {
            view?.ShowLoading();
            await SuppliesPresenter.SelectSupplyPrincipal(supply.CodigoSuministro);
            view?.HideLoading();
            view?.NavigateToRequestAgreement();
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
