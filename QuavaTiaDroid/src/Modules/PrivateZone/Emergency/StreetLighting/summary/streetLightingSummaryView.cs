/*
 * Declares the same four members as IEmergencySummaryView: address and request, header, case
 * number and resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.StreetLighting.summary
{
    public interface StreetLightingSummaryView
    {
        void GetAddresAndRequest();
        void ShowAddresHeader();
        void ShowCaseNumber();
        void NavigateToResume();
    }
}
