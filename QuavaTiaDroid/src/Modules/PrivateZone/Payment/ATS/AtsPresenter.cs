using System.Threading.Tasks;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS
{
    /// <summary>
    /// The chosen supply becomes the principal one, which the extension request reads.
    /// </summary>
    public class AtsPresenter : BasePresenter
    {
        private AtsActivity view;

        public AtsPresenter(AtsActivity view)
        {
            this.view = view;
        }

        public async void OnSupplySelected(ListaSuministro supply)
        {
            view?.ShowLoading();
            // Awaited so the principal supply is stored before the request opens. Navigation
            // follows whatever the result.
            await SuppliesPresenter.SelectSupplyPrincipal(supply.CodigoSuministro);
            view?.HideLoading();
            view?.NavigateToGenerateAts();
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            // Cleared so a selection still awaiting after destroy no longer reaches the activity.
            view = null;
        }
    }
}
