using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply.ListSupply
{
    /// <summary>
    /// The supply chosen in "Mis cuentas" becomes the principal one and the summary is shown for
    /// it.
    /// </summary>
    public class AddSupplyListPresenter : BasePresenter
    {
        private AddSupplyListActivity view;

        public AddSupplyListPresenter(AddSupplyListActivity view)
        {
            this.view = view;
        }

        public async void OnSupplySelected(ListaSuministro supply)
        {
            view?.ShowLoading();
            await SuppliesPresenter.SelectSupplyPrincipal(supply.CodigoSuministro);
            view?.HideLoading();
            view?.NavigateToResume();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
