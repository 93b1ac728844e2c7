/*
 * Declares the reading summary's single jump back to resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Summary
{
    public interface IMeterReadingSummaryView
    {
        void NavigateToResume();
    }
}
