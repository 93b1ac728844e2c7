/*
 * Declares the payment detail screen: address and client number text, loading, and back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment.DetailPayment
{
    public interface IDetailHistoricalPaymentView
    {
        void SetTexts(string Address, string clientNumber);
        void ShowLoading();
        void HideLoading();
        void GoBack();
    }
}
