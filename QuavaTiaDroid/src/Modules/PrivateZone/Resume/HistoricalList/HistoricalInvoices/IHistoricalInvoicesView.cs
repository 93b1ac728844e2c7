/*
 * Declares the historical invoices host. SetupPager takes a List<HistoricalInvoicesFaro>, and
 * errors cover no supply, connection and retry. NavigateBackAsync returns a Task the caller can
 * await.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public interface IHistoricalInvoicesView
    {
        void ShowLoading();
        void HideLoading();
        void StopLottieLoading();
        void SetupPager(List<HistoricalInvoicesFaro> invoices);
        void ShowNotSupply();
        void ShowNotConnection();
        void ShowRetryError();
        Task NavigateBackAsync();
    }
}
