/*
 * Sends the delete request with the stored session's username, the supply code and the fixed
 * argument "8". On success it updates the local Realm data: every stored ListaSuministro with that
 * code is removed, and the principal supply is reassigned or cleared. Order matters. Whether the
 * supply was principal is read before anything is removed, and the remaining list is read after
 * the removal, so the list no longer holds the deleted supply. Failures map to three view
 * messages: -1 to the internet error, -999 to the system error, and any other code to invalid
 * data.
 */
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.DeleteSupply
{
    /// <summary>
    /// Unlinks a supply from the account. The stored copy is removed as well; when it was the
    /// principal supply, the first remaining one takes its place.
    /// </summary>
    public class DeleteSupplyPresenter : BasePresenter
    {
        /// <summary>
        /// Nulled in OnDestroy; every view call below is null-conditional, so work that finishes
        /// later reaches no screen.
        /// </summary>
        private IDeleteSupplyView view;

        public DeleteSupplyPresenter(IDeleteSupplyView view)
        {
            this.view = view;
        }

        public async void DeleteSupply(ListaSuministro supply)
        {
            string supplyNumber = supply.CodigoSuministro;
            // With no stored session the username passed is null.
            UserSession session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            view?.ShowLoading();
            ServiceResponse response = await BusinessBase<SupplyBusinessFacade>.Instance.DeleteSupply(session?.Username, supplyNumber, "8");
            // When the SSL manager reports it has dealt with the response, only the overlay is
            // hidden and no error message is shown from here.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }

            if (!response.Success)
            {
                view?.HideLoading();
                // For example, StatusCode -1 shows the no-internet text, -999 the generic failure
                // text, and a code such as 0 the invalid-data text.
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

            // Read before the removal, because afterwards no stored record would have this code to
            // compare with.
            bool wasPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault()?.CodigoSuministro == supplyNumber;
            // Every stored entry carrying this code is collected, so duplicates are all removed
            // inside the single Write transaction below.
            var stored = DataManager.RealmInstance.All<ListaSuministro>().ToList().Where(x => x.CodigoSuministro == supplyNumber).ToList();
            DataManager.RealmInstance.Write(() =>
            {
                foreach (var item in stored)
                {
                    DataManager.RealmInstance.Remove(item);
                }
            });

            var remaining = DataManager.RealmInstance.All<ListaSuministro>().ToList();
            if (wasPrincipal)
            {
                // Example: deleting principal A while B and C remain makes B, the first in stored
                // order, principal. The call is awaited before the list refreshes. When nothing
                // remains, the principal records are removed so no deleted supply stays principal.
                if (remaining.Count > 0)
                {
                    await SuppliesPresenter.SelectSupplyPrincipal(remaining[0].CodigoSuministro);
                }
                else
                {
                    DataManager.RealmInstance.Write(() => DataManager.RealmInstance.RemoveAll<SupplyPrincipal>());
                }
            }
            // Set on every successful delete, whether or not the principal changed.
            DataManager.ReloadViewResumen = true;
            view?.HideLoading();
            // The remaining supplies are read after the removal, so they exclude the deleted one.
            view?.UpdateSuppliesList(remaining);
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
