/*
 * Loads the payment history for the historical-payment screen. GetPaymentData shows loading, takes
 * the first SupplyPrincipal from Realm, fills the header, then calls the business facade's
 * GetHistoricalPayments with the supply code. Depending on the SSL check, the success flag and the
 * supply's stored payment list, it tells the view to show the list, the empty state, the
 * previous-payments view or the unavailable view. The view is held weakly, so once it is gone or
 * OnDestroy has run, these calls do nothing.
 */
using Bussiness.Base;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public class HistoricalPaymentPresenter : BasePresenter
    {
        private WeakReference<IHistoricalPaymentView> weakView;
        private IHistoricalPaymentView View
        {
            get
            {
                if (weakView != null && weakView.TryGetTarget(out var target))
                {
                    return target;
                }
                return null;
            }
        }

        public HistoricalPaymentPresenter(IHistoricalPaymentView view)
        {
            this.weakView = new WeakReference<IHistoricalPaymentView>(view);
        }

        public async void GetPaymentData()
        {
            View?.ShowLoading();

            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply != null)
            {
                string supplyNumber = supply.CodigoSuministro;
                // The header is filled before the service call, so it is visible while the request
                // is running.
                View?.SetSupplyContent(supply.Direccion, supply.CodigoMunicipio, supply.CodigoSuministro);

                Data.services.Result.ServiceResponse serviceResponse = await BusinessBase<LoadSupplyPrincipalBusinessFacade>.Instance.GetHistoricalPayments(supply.CodigoSuministro);

                // When SSLExceptionManagerCore.RetrieveResponse returns true, the response is not
                // processed further; only the loading indicator is hidden.
                if (await SSLExceptionManagerCore.RetrieveResponse(serviceResponse, false))
                {
                    View?.HideLoading();
                    return;
                }
                else
                {
                    if (serviceResponse.Success)
                    {
                        // Success is decided by the response flag, but the rows come from
                        // ListHistoricalPayments on the Realm supply object read above, not from
                        // the response body.
                        if (supply.ListHistoricalPayments.Count > 0)
                        {
                            View?.GenerateListHistoricalPayments(supply.ListHistoricalPayments.ToList());
                        }
                        else
                        {
                            // The empty list is still passed along, so the view gets a list object
                            // in both branches.
                            View?.GenerateEmptyHistoricalPayments(supply.ListHistoricalPayments.ToList());
                        }
                    }
                    else
                    {
                        // An unsuccessful response leads to the previous-payments view instead of
                        // an error message.
                        View?.ShowPreviousPaymentsView();
                    }
                    View?.HideLoading();
                }
            }
            else
            {
                // With no stored supply, no service call is made.
                View?.ShowUnavailableView();
                View?.HideLoading();
            }
        }

        public void OnClickedBackButton()
        {
            View?.NavigateBackAsync();
        }

        public override void OnDestroy()
        {
            this.weakView = null;
        }

    }

}
