/*
 * Declares a supplies-list view: selecting or long-selecting a ListaSuministro, showing, hiding
 * and updating the list, a text filter, empty-result messages, loading, and three error states.
 */
using System.Collections.Generic;

using Data.models.Home;

namespace QuavaTia.Droid.Modules.Commons.Supplies
{
    public interface ISuppliesFragmentView
    {
        void OnSupplySelected(ListaSuministro supply);

        void ShowSuppliesList();

        void HideSuppliesList();

        void UpdateSuppliesList();

        void SetTitle();

        void NavigateToParent(ListaSuministro supply);

        void OnSupplyLongSelected(ListaSuministro listaSuministro);

        void NavigateToResume();

        void NavigateToListSupply();

        void ShowLoading();

        void HideLoading();

        void ShowSystemError();
        
        void ShowInternetError();

        void ShowInvalidData();

        string GetFilter();

        void ShowEmptyResultMessage();

        void HideEmptyResultMessage();

        /// <summary>
        /// Receives a full List&lt;ListaSuministro&gt;, unlike UpdateSuppliesList, which takes no
        /// data.
        /// </summary>
        void SuppliesList(List<ListaSuministro> suppliesList);
        
    }
}
