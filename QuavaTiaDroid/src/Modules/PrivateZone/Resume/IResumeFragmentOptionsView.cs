/*
 * Declares the options fragment's four destinations, none taking arguments.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public interface IResumeFragmentOptionsView
    {
        void NavigateToPreviusReceipts();

        void NavigateToPreviusPayment();

        void NavigateToSOS();

        void NavigateToCalendar();
    }
}
