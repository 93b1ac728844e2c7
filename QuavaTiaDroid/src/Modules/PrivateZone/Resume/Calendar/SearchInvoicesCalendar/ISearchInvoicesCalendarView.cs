/*
 * Declares the calendar search result screen: four date setters that take strings, loading, back
 * and resume.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Calendar.SearchInvoicesCalendar
{
    public interface ISearchInvoicesCalendarView
    {
        void ShowLoading();
        void HideLoading();
        void SetReadingDay(string readingDay);
        void SetPunctualPaymentDate(string deliveryDay);
        void SetDeliveryDay(string punctualPayment);
        void SetSuspensionDate(string suspension);
        void NavigateBack();
        void NavigateToResume();
    }
}
