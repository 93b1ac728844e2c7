/*
 * Presenter for the payment detail screen; it holds the view only through a WeakReference, so
 * every call goes through the View property and becomes a no-op once the view has been collected
 * or OnDestroy has run. FindInfoPersonal reads the first SupplyPrincipal from Realm, keeps its
 * address and supply code, and passes them to the view's SetTexts.
 */
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment.DetailPayment
{
    public class DetailHistoricalPaymentPresenter : BasePresenter
    {
        private WeakReference<IDetailHistoricalPaymentView> weakView;
        public string Address;
        public string clientNumber;

        private IDetailHistoricalPaymentView View
        {
            get
            {
                // Returns null when the reference was cleared by OnDestroy or its target was
                // collected; callers use ?. so nothing happens in that case.
                if (weakView != null && weakView.TryGetTarget(out var target))
                {
                    return target;
                }
                return null;
            }
        }

        public DetailHistoricalPaymentPresenter(IDetailHistoricalPaymentView detailHistoricalPaymentsView)
        {
            this.weakView = new WeakReference<IDetailHistoricalPaymentView>(detailHistoricalPaymentsView);
        }

        public override void OnDestroy()
        {
            this.weakView = null;
        }

        public void FindInfoPersonal()
        {
            View?.ShowLoading();
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply != null)
            {
                // Kept in public fields as well as passed on to SetTexts.
                Address = supply.Direccion;
                clientNumber = supply.CodigoSuministro;
                View?.SetTexts(Address, clientNumber);
                View?.HideLoading();
            }
            else
            {
                // Loading is hidden on both branches; with no supply, the header texts are never
                // set.
                View?.HideLoading();
            }
        }
        public void OnBackButtonClicked()
        {

            View?.GoBack();
        }
    }
}
