/*
 * Loads the first stored SupplyPrincipal and tells the view which debt state to show: an error, no
 * debt, or a debt with an amount label. getDebts first reloads general data for the supply code,
 * deletes cached debts and supply info, then requests historical consumption. GetLocalData makes
 * no requests and uses only what is already stored. Both methods end in the same branch on
 * TotalBalance. Every view call uses ?., so once OnDestroy clears the view, pending work finishes
 * without reaching it.
 */
using Bussiness.Base;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Home;
using Data.models.Response;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    public class ResumeInfoDebtsPresenter : BasePresenter
    {
        private IResumeInfoDebtsView view;

        public ResumeInfoDebtsPresenter(IResumeInfoDebtsView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Returns void, so callers cannot await it; results reach the caller only through view
        /// callbacks such as ShowErrorDebt, ShowNoDebt and ShowDebt.
        /// </summary>
        public async void getDebts()
        {
            view?.ShowLoading();

            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supplyPrincipal == null)
            {
                view?.ShowErrorDebt();
                return;
            }

            // Runs before the SupplyGeneralDataFaro check below, so that check sees the state
            // after this load.
            await BusinessBase<LoadSupplyPrincipalBusinessFacade>.Instance.ChargeDataGeneralData(supplyPrincipal.CodigoSuministro);

            //NO EXISTEN SUPPLY 
            if (supplyPrincipal == null || supplyPrincipal.SupplyGeneralDataFaro.ToList() == null || supplyPrincipal.SupplyGeneralDataFaro.ToList().Count == 0)
            {
                view?.ShowErrorDebt();
                return;
            }

            // Clears the stored debts, consumption list and supply info for this supply code
            // before historical consumption is requested again.
            ValidationUtilityCO.DeleteDebsAndListConsumption(supplyPrincipal.CodigoSuministro);
            ValidationUtility.DeleteSupplyInfoFromSupplyAndListRealm(supplyPrincipal.CodigoSuministro);

            await BusinessBase<LoadSupplyPrincipalBusinessFacade>.Instance.GetHistoricalConsumption(supplyPrincipal.CodigoSuministro
                    , "MRSEN1"// mock statusDeposito
                    );

            // Only the first general-data entry is used, even when the list holds more.
            var supply = supplyPrincipal.SupplyGeneralDataFaro[0];

            if (supply == null)
            {
                view?.ShowErrorDebt();
                return;
            }

                // This is an exact string comparison: "0" takes the no-debt branch, but a value
                // such as "0.00" goes to the debt branch.
                if (supply.TotalBalance == "0")
                {
                    string nodebtOutputMessage = view?.GetNoDebtTitle(supply.LugarUltimoPago, supply.FechaUltimoPago);
                    view?.ShowNoDebt(nodebtOutputMessage);
                }
                else
                {
                    string contentAmountString;
                    // Both values are compared as strings. For example, "45000" and "45000" give
                    // the period-amount label, while "45000" and "30000" give the
                    // outstanding-balance label.
                    if (supply.TotalBalance == supply.UltimoValorFacturado)
                    {
                        contentAmountString = view?.GetAmountPeriod();
                    }
                    else
                    {
                        contentAmountString = view?.GetOutstandingBalance();
                    }
                    view?.ShowDebt(contentAmountString, supply);
                }
        }

        /// <summary>
        /// Repeats the checks and branch from getDebts on stored data only, without loading or
        /// deleting anything.
        /// </summary>
        internal void GetLocalData()
        {
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supplyPrincipal == null || supplyPrincipal.SupplyGeneralDataFaro.ToList() == null || supplyPrincipal.SupplyGeneralDataFaro.ToList().Count == 0)
            {
                view?.ShowErrorDebt();
                return;
            }

            var supply = supplyPrincipal.SupplyGeneralDataFaro[0];

            if (supply == null)
            {
                view?.ShowErrorDebt();
                return;
            }

            if (supply.TotalBalance == "0")
            {
                string nodebtOutputMessage = view?.GetNoDebtTitle(supply.LugarUltimoPago, supply.FechaUltimoPago);
                view?.ShowNoDebt(nodebtOutputMessage);
            }
            else
            {
                string contentAmountString;
                if (supply.TotalBalance == supply.UltimoValorFacturado)
                {
                    contentAmountString = view?.GetAmountPeriod();
                }
                else
                {
                    contentAmountString = view?.GetOutstandingBalance();
                }
                view?.ShowDebt(contentAmountString, supply);
            }
        }

        /// <summary>
        /// Clears the view so that later ?. calls from unfinished async work do nothing.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }

    }
}
