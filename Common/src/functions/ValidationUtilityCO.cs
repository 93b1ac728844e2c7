/*
 * Clears cached supply data in the Realm database for one supply code. Each method looks up the
 * ListaSuministro whose CodigoSuministro equals the given number, together with the first
 * SupplyPrincipal. It changes anything only when both exist; if either is missing, the call does
 * nothing. The four methods differ only in which collections or references they clear, from
 * consumptions and debts down to general data.
 */
using Data.models.Home;
using System.Linq;

namespace Common.functions
{
    /// <summary>
    /// Class to manage deletion of existing consumption and debt records.
    /// </summary>
    public class ValidationUtilityCO
    {
        public static void DeleteDebsAndListConsumption(string numberClient)
        {
            // An unknown numberClient finds no supply, so nothing is cleared even when a principal
            // exists.
            var supply = DataManager.RealmInstance.All<ListaSuministro>().FirstOrDefault(x => x.CodigoSuministro == numberClient);
            var supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supply != null && supplyPrincipal != null)
            {
                // Both objects change inside one write transaction. If a step throws before
                // Commit, disposing the transaction rolls all of it back, so the supply and the
                // principal stay in step.
                using (var transaction = DataManager.RealmInstance.BeginWrite())
                {
                    supply.HistoricalConsumptionsFaro.Clear();
                    supply.debtsResponse = null;

                    supplyPrincipal.ListHistoricalConsumptionsFaro = null;
                    supplyPrincipal.ListConsumptionFaro.Clear();
                    supplyPrincipal.debtsResponse = null;
                    transaction.Commit();
                }
            }
        }

        public static void DeleteListaConsumo(string numberClient)
        {
            var supply = DataManager.RealmInstance.All<ListaSuministro>().FirstOrDefault(x => x.CodigoSuministro == numberClient);
            var supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supply != null && supplyPrincipal != null)
            {
                using (var transaction = DataManager.RealmInstance.BeginWrite())
                {
                    // Debts are left in place here; only consumption data is cleared on both
                    // objects.
                    supply.HistoricalConsumptionsFaro.Clear();

                    supplyPrincipal.ListHistoricalConsumptionsFaro = null;
                    supplyPrincipal.ListConsumptionFaro.Clear();
                    transaction.Commit();
                }
            }
        }

        public static void DeleteHistoricalInvoice(string numberClient)
        {
            var supply = DataManager.RealmInstance.All<ListaSuministro>().FirstOrDefault(x => x.CodigoSuministro == numberClient);
            var supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supply != null && supplyPrincipal != null)
            {
                using (var transaction = DataManager.RealmInstance.BeginWrite())
                {
                    // Only the invoice histories are cleared; consumptions and debts stay as they
                    // are.
                    supply.ListHistoricalInvoicesFaro.Clear();

                    supplyPrincipal.ListHistoricalInvoicesFaro.Clear();
                    transaction.Commit();
                }
            }
        }

        public static void DeleteGeneralData(string numberClient)
        {
            var supply = DataManager.RealmInstance.All<ListaSuministro>().FirstOrDefault(x => x.CodigoSuministro == numberClient);
            var supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supply != null && supplyPrincipal != null)
            {
                using (var transaction = DataManager.RealmInstance.BeginWrite())
                {
                    // Clears general data on both objects and leaves consumptions, invoices and
                    // debts untouched.
                    supply.SupplyGeneralDataFaro.Clear();

                    supplyPrincipal.SupplyGeneralDataFaro.Clear();
                    transaction.Commit();
                }
            }
        }
    }
}
