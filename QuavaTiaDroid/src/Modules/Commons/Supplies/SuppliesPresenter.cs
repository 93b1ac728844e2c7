using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Home;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.Commons.Supplies
{
    /// <summary>
    /// Loads the user's supplies (the stored list, or the service when none is stored) and
    /// narrows them by the filter text.
    /// </summary>
    public class SuppliesPresenter : BasePresenter
    {
        private ISuppliesFragmentView view;
        private List<ListaSuministro> supplies = new List<ListaSuministro>();

        public SuppliesPresenter(ISuppliesFragmentView view)
        {
            this.view = view;
        }

        public async void LoadSupplies()
        {
            view?.ShowLoading();
            view?.HideSuppliesList();
            view?.HideEmptyResultMessage();

            ServiceResponse response = await BusinessBase<LoadSupplyPrincipalBusinessFacade>.Instance.ChargeListSupplies();
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            if (!response.Success && response.StatusCode != -5)
            {
                switch (response.StatusCode)
                {
                    case -1:
                        view?.ShowInternetError();
                        break;
                    case -999:
                        view?.ShowSystemError();
                        break;
                    default:
                        view?.ShowInvalidData();
                        break;
                }
                return;
            }

            supplies = DataManager.RealmInstance.All<ListaSuministro>().ToList();
            view?.SuppliesList(supplies);
            FilterSupplies();
        }

        /// <summary>
        /// Case-insensitive match of the filter text on the client number, the address and the
        /// municipality. An empty filter keeps every supply.
        /// </summary>
        public void FilterSupplies()
        {
            string filter = view?.GetFilter()?.Trim() ?? string.Empty;
            List<ListaSuministro> filtered = string.IsNullOrEmpty(filter)
                ? supplies
                : supplies.Where(x => Contains(x.CodigoSuministro, filter) || Contains(x.Direccion, filter) || Contains(x.CodigoMunicipio, filter)).ToList();

            view?.SuppliesList(filtered);
            view?.UpdateSuppliesList();
            if (filtered.Count == 0)
            {
                view?.HideSuppliesList();
                view?.ShowEmptyResultMessage();
            }
            else
            {
                view?.HideEmptyResultMessage();
                view?.ShowSuppliesList();
            }
        }

        private static bool Contains(string value, string filter)
        {
            return value != null && value.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Makes the given supply the principal one: the stored principal is replaced, and the
        /// summary is built again for it the next time it shows.
        /// </summary>
        public static async Task SelectSupplyPrincipal(string supplyNumber)
        {
            DataManager.RealmInstance.Write(() => DataManager.RealmInstance.RemoveAll<SupplyPrincipal>());
            await BusinessBase<ValidationSupplyPrincipalBusinessFacade>.Instance.AssignSupplyPrincipal(supplyNumber);
            DataManager.ReloadViewResumen = true;
            DataManager.SelectedRowSupply = true;
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            view?.NavigateToParent(supply);
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
