/*
 * Chooses which year's payments a pager tab shows, reading the first SupplyPrincipal from Realm.
 * The fragment is held through a weak reference, so the presenter does not keep it alive. Every
 * view call goes through View with ?. and is skipped once the target is collected or OnDestroy has
 * cleared it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public class HistoricalPaymentFragmentPresenter : BasePresenter
    {
        private WeakReference<IHistoricalPaymentFragmentView> weakView;

        private IHistoricalPaymentFragmentView View
        {
            get
            {
                // Returns null when there is no reference or the fragment has been collected.
                if (weakView != null && weakView.TryGetTarget(out IHistoricalPaymentFragmentView view))
                {
                    return view;
                }
                return null;
            }
        }

        public HistoricalPaymentFragmentPresenter() { }

        public HistoricalPaymentFragmentPresenter(IHistoricalPaymentFragmentView view) { weakView = new WeakReference<IHistoricalPaymentFragmentView>(view); }

        public override void OnDestroy() { weakView = null; }

        public void SetupData(int position)
        {
            // The first stored supply must exist, since its members are read without a null check.
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            int lastYear = DateTime.Now.Year - 1;
            int thisYear = DateTime.Now.Year;
            List<Data.models.Home.HistoricalPayments> filteredHistorical = new List<Data.models.Home.HistoricalPayments>();
            if (supply.ListHistoricalPayments != null)
            {
                // Position 1 maps to last year and any other position to this year. In 2024, tab 1
                // keeps entries whose Year contains "2023" and tab 2 those containing "2024". The
                // match is by substring, not exact equality.
                string yearString = position == 1 ? lastYear.ToString() : thisYear.ToString();
                filteredHistorical = supply.ListHistoricalPayments.Where(hisp => hisp.Year.Contains(yearString)).ToList();
            }
            // Other positions leave the view as it is.
            if (position == 1 || position == 2)
            {                
                // The year counts as empty unless its first matching entry has at least one
                // payment.
                if (filteredHistorical.FirstOrDefault()?.ListPayments?.Any() == true)
                {
                    View?.SetUpAdapter(filteredHistorical, supply.CodigoSuministro);
                }
                else
                {
                    View?.SetUpAdapterEmpty();
                }
            }
        }
    }
}
