/*
 * Declares the historical payment host. GenerateListHistoricalPayments and
 * GenerateEmptyHistoricalPayments both take a List<HistoricalPayments>, so the empty path also
 * receives a list. The supply bar takes direccion, codigoMunicipio and codigoSuministro strings.
 * NavigateBackAsync returns a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    public interface IHistoricalPaymentView
    {
        void ShowLoading();
        void HideLoading();
        void GenerateListHistoricalPayments(List<HistoricalPayments> payment);
        void GenerateEmptyHistoricalPayments(List<HistoricalPayments> payment);
        void SetSupplyContent(string direccion, string codigoMunicipio, string codigoSuministro);
        void ShowUnavailableView();
        Task NavigateBackAsync();
        void NavigateToResume();
        void ShowPreviousPaymentsView();
    }
}
