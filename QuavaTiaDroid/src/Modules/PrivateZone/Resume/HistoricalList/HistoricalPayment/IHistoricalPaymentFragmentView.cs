/*
 * Declares the historical payment page: an adapter fed with an IList<HistoricalPayments> and a
 * supply number, an empty adapter, and hiding the loading dialog.
 */
using System.Collections.Generic;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public interface IHistoricalPaymentFragmentView
    {
        void HideLoadingDialog();
        void SetUpAdapter(IList<HistoricalPayments> paymentList, string supplyNumber);
        void SetUpAdapterEmpty();
    }
}
