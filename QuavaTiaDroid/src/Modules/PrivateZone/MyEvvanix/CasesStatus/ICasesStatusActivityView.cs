/*
 * Declares the case-status screen's four outcomes (a case list, none found, no internet,
 * unavailable), with loading controls and back and resume navigation.
 */
using System.Collections.Generic;
using Data.models.Response.Case.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus
{
    public interface ICasesStatusActivityView
    {
        void ShowCasesView(List<CaseRetrieveListaSolicitud> cases);

        void ShowNoCasesFoundView();

        void ShowNoInternetView();

        void ShowUnavailableView();

        void ShowLoading();

        void HideLoading();

        void NavigateToResume();

        void GoBack();
    }
}
