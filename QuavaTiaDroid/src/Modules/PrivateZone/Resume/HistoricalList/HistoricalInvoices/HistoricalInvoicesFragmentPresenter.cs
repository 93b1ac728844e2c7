/*
 * Chooses which stored invoices one pager tab shows. SetupData reads the first SupplyPrincipal
 * from Realm and keeps the year entries whose Year text contains the target year. It passes them,
 * with the supply code, to the fragment view, which is held weakly.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Home;
using Data.services.Result;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using Java.Text;
using System;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public class HistoricalInvoicesFragmentPresenter : BasePresenter
    {
        private WeakReference<IHistoricalInvoicesFragmentView> weakView;

        /// <summary>
        /// With this constructor weakView stays null, so SetupData calls nothing on a view.
        /// </summary>
        public HistoricalInvoicesFragmentPresenter()
        {
        }

        private IHistoricalInvoicesFragmentView View
        {
            get
            {
                if (weakView != null && weakView.TryGetTarget(out IHistoricalInvoicesFragmentView view))
                {
                    return view;
                }

                return null;
            }
        }

        public HistoricalInvoicesFragmentPresenter(IHistoricalInvoicesFragmentView view)
        {
            weakView = new WeakReference<IHistoricalInvoicesFragmentView>(view);
        }

        public override void OnDestroy()
        {
            weakView = null;
        }

        public void SetupData(int position)
        {
            // Both years come from the device clock at call time, so tab 2 matches the current
            // year and tab 1 the year before.
            int currentYear = DateTime.Now.Year;
            int lastYear = DateTime.Now.AddYears(-1).Year;

            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            // Positions other than 1 and 2 leave the view untouched. Matching is by substring, so
            // any Year text containing the digits counts.
            switch (position)
            {
                case 2:
                    View?.SetUpAdapter(supplyPrincipal.ListHistoricalInvoicesFaro.Where(
                            item => item.Year.Contains(currentYear.ToString())
                    ).ToList(), supplyPrincipal.CodigoSuministro);
                    break;
                case 1:
                    View?.SetUpAdapter(supplyPrincipal.ListHistoricalInvoicesFaro.Where(
                        item => item.Year.Contains(lastYear.ToString())
                        ).ToList(), supplyPrincipal.CodigoSuministro);
                    break;
            }


        }

    }
}
