/*
 * Runs a free-text address search for the view. It reads the input, shows loading, calls the
 * address business facade, and then shows either the result list or the empty state. Every failure
 * path ends in ShowSearchEmpty: an unsuccessful response, an unexpected body type, or a null or
 * empty result list. All view calls go through ?., so a search still finishing after OnDestroy has
 * cleared the view reaches no UI.
 */
using Android.Widget;

using Data;
using Data.models.Request.Address.Retrieve;
using Data.models.Response.Address;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.SearchAddress
{
    public class SearchAddressPresenter : BasePresenter
    {
        private const string FIND_ADDRESS_TYPE = "DIRECCION";
        private const string COUNTRY_ID = "57";
        private const string LIMIT = "10";

        ISearchAddressView view;

        public SearchAddressPresenter(ISearchAddressView view)
        {
            this.view = view;
        }

        internal async void GetAddressByText()
        {
            string searchInput = view?.GetSearchInput();

            // Blank input returns before the loading panel appears, so whatever panel is current
            // stays visible.
            if (string.IsNullOrEmpty(searchInput))
            {
                return;
            }

            view?.HideKeyboard();
            view?.ShowLoading();

            var findFreeStringbody = new FindFreeStringBody()
            {
                busqueda = searchInput,
                tipo = FIND_ADDRESS_TYPE,
                id_pais = COUNTRY_ID,
                cant = LIMIT
            };

            Data.services.Result.ServiceResponse response = await Bussiness.Base.BusinessBase<Bussiness.Facade.AddressBusinessFacade>.Instance.FindFreeStringRequest(findFreeStringbody);

            if (!response.Success)
            {
                view?.ShowSearchEmpty();
                return;
            }

            // The exact runtime type must match; any other body type is handled like an empty
            // search.
            if (response.ResponseBody.GetType() != typeof(FindFreeStringResponse))
            {
                view?.ShowSearchEmpty();
                return;
            }

            FindFreeStringResponse findFreeStringResponse = (FindFreeStringResponse)response.ResponseBody;

            if (findFreeStringResponse.Resultados == null || findFreeStringResponse.Resultados.Count == 0)
            {
                view?.ShowSearchEmpty();
                return;
            }

            // The list is set before the content panel is shown, so the panel appears already
            // filled.
            view?.SetAddressResult(findFreeStringResponse.Resultados);
            view?.ShowSearchContent();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
