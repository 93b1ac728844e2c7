/*
 * Loads past invoices for the first stored supply and tells IHistoricalInvoicesView how to show
 * them. GetInvoiceData requests the history for the supply code, lets SSLExceptionManagerCore
 * inspect the response and stops the loading animation. On success it builds the pager and records
 * a success event with AdobeHelper. On failure, validaResponseCode decides whether the pager is
 * still built from stored data, and a failure event is recorded. The view is held weakly, so calls
 * after OnDestroy or collection do nothing.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Widget;
using Bussiness.Base;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Home;
using Data.services.Base;
using Data.services.Result;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using Java.Lang;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Data.models.Response.Invoice.Retrieve;
using QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices.Pager;
using QuavaTia.Droid.App.SSLExceptionManager;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public class HistoricalInvoicesPresenter : BasePresenter
    {
        private WeakReference<IHistoricalInvoicesView> weakView;

        private IHistoricalInvoicesView View
        {
            get
            {
                if (weakView != null && weakView.TryGetTarget(out IHistoricalInvoicesView view))
                {
                    return view;
                }

                return null;
            }
        }

        public HistoricalInvoicesPresenter(IHistoricalInvoicesView view)
        {
            weakView = new WeakReference<IHistoricalInvoicesView>(view);
        }

        public override void OnDestroy()
        {
            weakView = null;
        }

        /// <summary>
        /// Without a stored supply, it stops the loading animation and returns.
        /// </summary>
        public async void GetInvoiceData()
        {
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supplyPrincipal == null)
            {
                View?.StopLottieLoading();
                return;
            }

            // The pager below is built from the supply's stored ListHistoricalInvoicesFaro, not
            // from this result's content.
            ServiceResponse result = await BusinessBase<Bussiness.LoadData.LoadSupplyPrincipalBusinessFacade>.Instance.GetHistoricalInvoices(supplyPrincipal.CodigoSuministro);

            var response = await SSLExceptionManagerCore.RetrieveResponse(result, false);

            // When RetrieveResponse reports true, only the loading animation stops; no
            // pager is built and no analytics event is sent.
            if (response)
            {
                View?.StopLottieLoading();
                return;
            }


            // Stopped on every remaining path, before the outcome is handled.
            View?.StopLottieLoading();

            if (result.Success)
            {
                View?.SetupPager(supplyPrincipal.ListHistoricalInvoicesFaro.ToList());
                AdobeHelper.TrackBillDownloadStepOk_Ko(true, "downloadBillOK",
                      true, "mienel-facturaanteriores", " ", " ");

            }
            else
            {
                validaResponseCode(result.StatusCode);

                AdobeHelper.TrackBillDownloadStepOk_Ko(true, "downloadBillKO",
                    false, "mienel-facturaanteriores", "Problemas de conexión a internet", " ");
            }
        }

        /// <summary>
        /// For status codes other than -999, -5 and -1, the pager is still set up from the stored
        /// list. For those three, nothing is shown beyond the stopped animation.
        /// </summary>
        private void validaResponseCode(int statusCode)
        {
            if (statusCode != -999 && statusCode != -5 && statusCode != -1)
            {
                SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
                View?.SetupPager(supplyPrincipal.ListHistoricalInvoicesFaro.ToList());
            }

        }

        public void OnClickedBackButton()
        {
            // The returned task is not awaited, so the click handler returns at once and Finish
            // runs after the review completes.
            View?.NavigateBackAsync();
        }
    }
}
