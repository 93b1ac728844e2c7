/*
 * Declares a summary screen that reads the address and request, then shows an address header and a
 * case number.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Summary
{
    public interface IEmergencySummaryView
    {
        void GetAddresAndRequest();
        void ShowAddresHeader();
        void ShowCaseNumber();
        void NavigateToResume();
    }
}
