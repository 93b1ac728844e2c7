/*
 * Reads the session and the principal supply from the local Realm store, asks CaseBusinessFacade
 * for the user's requests, and turns the response into a call on the view. The loader is shown
 * before the request and hidden on every path after it. After OnDestroy clears the view, every
 * view call is skipped, including those from a request that is still running.
 */
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Case.Retrieve;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus
{
    /// <summary>
    /// Loads the user's requests (cases) and picks the view for the outcome: the list, none found,
    /// no internet or service unavailable.
    /// </summary>
    public class CasesStatusPresenter : BasePresenter
    {
        private ICasesStatusActivityView view;

        public CasesStatusPresenter(ICasesStatusActivityView view)
        {
            this.view = view;
        }

        /// <summary>
        /// The cases are asked for by the signed-in username; the principal supply's municipality
        /// goes along when there is one.
        /// </summary>
        public async void GetCases()
        {
            view?.ShowLoading();
            UserSession session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            // A missing session or supply does not stop the request; it sends null values instead.
            // The last argument is always an empty string.
            ServiceResponse response = await BusinessBase<CaseBusinessFacade>.Instance.GetRequests(supply?.CodigoSuministro, supply?.CodigoMunicipio, session?.Username, string.Empty);
            // When RetrieveResponse returns true, the method stops after hiding the loader. No
            // outcome fragment replaces the current one.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            view?.HideLoading();

            if (response.Success)
            {
                // A body of another type, or a missing body or list, gives null here. Null is
                // treated like an empty list.
                var cases = (response.ResponseBody as CaseRetrieveResponse)?.Body?.ListaSolicitud;
                if (cases == null || cases.Count == 0)
                {
                    view?.ShowNoCasesFoundView();
                }
                else
                {
                    view?.ShowCasesView(cases);
                }
            }
            else if (response.StatusCode == ResponseStatusCode.Fail)
            {
                view?.ShowNoInternetView();
            }
            else
            {
                view?.ShowUnavailableView();
            }
        }

        public void OnClickedBackButton()
        {
            view?.GoBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
