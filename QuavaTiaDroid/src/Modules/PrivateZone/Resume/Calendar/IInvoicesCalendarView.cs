/*
 * Declares the invoice calendar screen. The reason type and spinner hint are read back as strings,
 * and the next button is toggled. A search result is passed on as a GetCalendarResponse. Otherwise
 * a connection, retry, no-supply or message error is shown.
 */
using Data.models.Response.Invoice.Retrieve;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Calendar
{
    public interface IInvoicesCalendarView
    {
        void NavigateBack();
        void NavigateToSearchInvoicesCalendar(GetCalendarResponse responseModel);
        void EnableNextButton();
        void DisableNextButton();
        string GetReasonType();
        string GetSpinnerHint();
        void UpdateReasonValue();
        void ShowLoading();
        void HideLoading();
        /// <summary>
        /// Returns a string despite its Set prefix.
        /// </summary>
        string SetMount();
        void ShowNotConnection();
        void ShowRetryError();
        void ShowNotSupply();
        void ShowErrorMessage(string message);
    }
}
