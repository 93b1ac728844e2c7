/*
 * Declares a case list view that filters by text, shows or hides the list and an empty message,
 * and opens a case's detail. Selection arrives as an int position, while navigation takes a full
 * CaseRetrieveListaSolicitud.
 */
using Data.models.Response.Case.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases
{
    public interface ICasesFragmentView
    {
        string GetFilter();

        void UpdateCaseList();

        void OnCaseSelected(int position);

        void NavigateToCaseDetail(CaseRetrieveListaSolicitud caseModel);

        void ShowEmptyResultMessage();

        void HideCaseList();

        void HideEmptyResultMessage();

        void ShowCaseList();
    }
}
