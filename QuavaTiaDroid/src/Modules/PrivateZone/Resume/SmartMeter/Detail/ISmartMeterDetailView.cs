/*
 * Declares the smart meter detail screen. Data is requested by period type and start and end date
 * strings. It comes back as GraphicBarComponentDataModel lists for the graph, with a maxItems
 * count, and for the total texts. Minimum and maximum consumption are passed as ints. Otherwise
 * the error or empty state is shown.
 */
using System.Collections.Generic;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Detail
{
    public interface ISmartMeterDetailView
    {
        void SetSmartMeterGraphData(List<GraphicBarComponentDataModel> list, int maxItems);
        void LoadData(string periodType, string startDate, string endDate);
        /// <summary>
        /// Both dates default to null, so ShowInfo can be called with a period type alone, for
        /// example ShowInfo(periodType).
        /// </summary>
        void ShowInfo(string periodType, string startDate = null, string endDate = null);
        void ShowError();
        void ShowEmpty();
        void SetMinMaxValues(bool v, int minConsumption, int maxConsumption);
        void SetTotalConsumptionTexts(string periodType, string startDate, string endDate, List<GraphicBarComponentDataModel> list);
    }
}
