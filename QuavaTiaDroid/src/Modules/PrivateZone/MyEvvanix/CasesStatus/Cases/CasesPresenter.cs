/*
 * Keeps the full case list and a filtered copy for the cases list screen. SetCaseList must run
 * before any filtering or selection. On each filter change the filtered list is rebuilt, the view
 * refreshes, and either the list or an empty-result message is shown. Row selection indexes into
 * the filtered list, not the full one.
 */
using Common.functions;
using Data.models.Response.Case.Retrieve;
using Data.models.Session;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.Cases
{
    public class CasesPresenter: BasePresenter
    {
        private ICasesFragmentView View => weakView != null && weakView.TryGetTarget(out ICasesFragmentView target) ? target : null;
        private WeakReference<ICasesFragmentView> weakView;
        private List<CaseRetrieveListaSolicitud> caseList;
        public List<CaseRetrieveListaSolicitud> CaseListFiltered {get;private set;}

        public CasesPresenter(ICasesFragmentView casesView)
        {
            weakView = new WeakReference<ICasesFragmentView>(casesView);
        }

        public override void OnDestroy()
        {
            weakView = null;
        }

        public void SetCaseList(List<CaseRetrieveListaSolicitud> caseList)
        {
            // Both lists are new copies, so later changes to the caller's list don't reach either
            // one.
            this.caseList = new List<CaseRetrieveListaSolicitud>(caseList);
            CaseListFiltered = new List<CaseRetrieveListaSolicitud>(caseList);
        }

        public void OnFilterTextChanged()
        {
            ApplyFilter();
            // The view refresh happens before the list and empty-message visibility is switched,
            // in both branches.
            View?.UpdateCaseList();
            if(CaseListFiltered.Count == 0)
            {
                View?.ShowEmptyResultMessage();
                View?.HideCaseList();
            }
            else
            {
                View?.HideEmptyResultMessage();
                View?.ShowCaseList();
            }
        }

        private void ApplyFilter()
        {
            // Uppercasing both the filter and each field makes the match case-insensitive; a
            // filter that is null, empty or only whitespace restores the full list.
            string uppedFilter = View?.GetFilter()?.ToUpper();
            if(string.IsNullOrWhiteSpace(uppedFilter))
            {
                CaseListFiltered = new List<CaseRetrieveListaSolicitud>(caseList);
                return;
            }
            CaseListFiltered = new List<CaseRetrieveListaSolicitud>();
            caseList.ForEach(item =>
            {
                // Substring match on seven fields, with null fields skipped; Origen and Referencia
                // are not searched. For example, the filter "fin" becomes "FIN" and matches an
                // Estado of "Finalizado", since "FINALIZADO" contains it.
                if(item.NumeroProtocolo?.ToUpper().Contains(uppedFilter) == true ||
                    item.NumeroSuministro?.ToUpper().Contains(uppedFilter) == true ||
                    item.FechaApertura?.ToUpper().Contains(uppedFilter) == true ||
                    item.Estado?.ToUpper().Contains(uppedFilter) == true ||
                    item.Detalle?.ToUpper().Contains(uppedFilter) == true ||
                    item.Direccion?.ToUpper().Contains(uppedFilter) == true ||
                    item.Notas?.ToUpper().Contains(uppedFilter) == true)
                    CaseListFiltered.Add(item);
            });
        }

        public void OnCaseSelected(int position)
        {
            // An out-of-range position is ignored; if CaseListFiltered is still null, the lifted
            // comparison is false and nothing happens.
            if (position < CaseListFiltered?.Count)
                View?.NavigateToCaseDetail(CaseListFiltered[position]);
        }


    }
}
