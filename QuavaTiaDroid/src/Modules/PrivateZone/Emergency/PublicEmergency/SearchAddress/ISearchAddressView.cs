/*
 * Declares an address search screen that reads the search text and shows either a
 * List<ResultadoString> of matches, an empty state, or loading.
 */
using Data.models.Response.Address;

using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.SearchAddress
{
    public interface ISearchAddressView
    {
        string GetSearchInput();
        void SetAddressResult(List<ResultadoString> adressResult);
        void ShowSearchContent();
        void ShowLoading();
        void ShowSearchEmpty();
        void HideKeyboard();
    }
}
