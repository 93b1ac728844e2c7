/*
 * Declares the historical invoice page: an adapter fed with an IList<HistoricalInvoicesFaro> and
 * its supply number, a no-info toggle, and home navigation.
 */
using System.Collections.Generic;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{
    public interface IHistoricalInvoicesFragmentView
    {
        void NavigateToHome();
        void HideLoadingDialog();
        void SetUpAdapter(IList<HistoricalInvoicesFaro> invoiceList, string supplyNumber);
        void ShowNoInfo();
        void HideNoInfo();
    }
}
