/*
 * Declares the historical consumption screen. GenerateGraph and GenerateGrid both take a position
 * and a List<ListaConsumoFaro>, the same type SetUpAdapter takes. GenerateSmartMeterGraph uses
 * GraphicBarComponentDataModel items instead. ShowWithoutData takes a flag rather than having a
 * hide pair.
 */
using System.Collections.Generic;
using Data.models.Response.Consumption.Retrieve;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalConsumptions
{
    public interface IHistoricalConsumptionsView
    {
        void NavigateToHome();
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void ShowWithoutData(bool showWithoutData);
        void GenerateGraph(int position, List<ListaConsumoFaro> invoiceList);
        void GenerateGrid(int position, List<ListaConsumoFaro> invoiceList);
        void SetUpAdapter(List<ListaConsumoFaro> invoiceList);
        void GenerateSmartMeterGraph(List<GraphicBarComponentDataModel> list);
    }
}
