/*
 * Declares the delete-supply screen. A list of ListaSuministro is shown, hidden and replaced
 * through UpdateSuppliesList. One entry is picked through OnSupplySelected. NavigateToParent
 * carries a ListaSuministro back. System, internet and invalid data errors and loading complete
 * it.
 */
using System.Collections.Generic;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.DeleteSupply
{
    public interface IDeleteSupplyView
    {
        void NavigateToResume();

        void NavigateToListSupply();

        void ShowLoading();

        void HideLoading();

        void ShowSystemError();

        void ShowInternetError();

        void ShowInvalidData();

        void OnSupplySelected(ListaSuministro supply);

        void ShowSuppliesList();

        void HideSuppliesList();

        void UpdateSuppliesList(List<ListaSuministro> suppliesList);

        void NavigateToParent(ListaSuministro supply);

        void DoBack();
    }
}
