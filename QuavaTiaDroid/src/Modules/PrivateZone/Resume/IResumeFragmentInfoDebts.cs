/*
 * Declares the debts fragment's moves: payment, historical payment, and two ways to open the
 * invoice.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public interface IResumeFragmentInfoDebts
    {
        void NavigateToPayment();

        void NavigateToHistoricalPayment();

        void OpenBrowserInvoice();

        void OpenInvoice();
    }
}
