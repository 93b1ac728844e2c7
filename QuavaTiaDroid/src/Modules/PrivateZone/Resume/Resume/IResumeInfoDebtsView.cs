/*
 * Declares the debt info view: no debt with a title, debt with text and a
 * ListaInformacionSuministroFaro, error and loading, plus string getters.
 */
using Data.models.Response.Supply.Retrive;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    public interface IResumeInfoDebtsView
    {
        void ShowNoDebt(string title);

        void ShowDebt(string text, ListaInformacionSuministroFaro list);

        string GetAmountPeriod();

        string GetOutstandingBalance();

        string GetNoDebtTitle(string a, string b);

        void ShowErrorDebt();

        void ShowLoading();
    }
}
