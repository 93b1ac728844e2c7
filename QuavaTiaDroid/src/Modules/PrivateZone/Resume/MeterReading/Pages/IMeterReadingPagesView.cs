/*
 * Declares the paged reading flow's moves: next step or summary.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages
{
    public interface IMeterReadingPagesView
    {
        void GoToNextStep();
        void GoToSummary();
    }
}
