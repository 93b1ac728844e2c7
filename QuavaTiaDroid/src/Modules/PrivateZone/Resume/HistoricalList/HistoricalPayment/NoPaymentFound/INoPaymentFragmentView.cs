/*
 * Declares the no-payment page's single move back to resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment.NoPaymentFound
{
    public interface INoPaymentFragmentView
    {
        void NavigateToResume();
    }
}
