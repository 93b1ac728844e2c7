/*
 * Loads up to three years of stored consumption history from the first SupplyPrincipal in Realm
 * and passes the selected year to an IHistoricalConsumptionsView as a graph, a grid and a has-data
 * flag. Each entry method sets isSmartMeter, which decides the graph style, and then calls
 * PrepareListHistorialConsumptions. That method copies each year into its own list and opens tab
 * 1. Later tab clicks go through ClickButtonEventTab, which reads those lists and isSmartMeter, so
 * an entry method must run first for a tab to show data. The view is held weakly, and calls on it
 * are skipped once it is collected or OnDestroy has cleared it.
 */
using Android.Content;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Home;
using System.Collections.Generic;
using QuavaTia.Droid.Modules.Core;
using System.Linq;
using System;
using Common.functions;
using QuavaTia.Droid.Modules.Utils;
using QuavaTia.Droid.App.SSLExceptionManager;
using Bussiness.Base;
using static Bussiness.LoadData.LoadSupplyPrincipalBusinessFacade;
using Bussiness.LoadData;
using Data.services.Result;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalConsumptions
{

    public class HistoricalConsumptionsPresenter : BasePresenter
    {
        /// <summary>
        /// Weak so the presenter does not keep the view alive; View returns null when the target
        /// was collected or after OnDestroy.
        /// </summary>
        private WeakReference<IHistoricalConsumptionsView> weakView;

        /// <summary>
        /// Holds the list ClickButtonEventTab last showed; it is never null once that method has
        /// run.
        /// </summary>
        private List<ListaConsumoFaro> invoiceList;

        /// <summary>
        /// One list per tab (1, 2, 3), filled by PrepareListHistorialConsumptions. Each is null
        /// until then, which ClickButtonEventTab turns into an empty list.
        /// </summary>
        List<ListaConsumoFaro> CurrentYearPresentation;
        List<ListaConsumoFaro> OneYearPresentation;
        List<ListaConsumoFaro> TwoYearPresentation;

        private IHistoricalConsumptionsView View
        {
            get
            {
                if (weakView != null && weakView.TryGetTarget(out IHistoricalConsumptionsView view))
                {
                    return view;
                }

                return null;
            }
        }

        
        Android.Content.Context context;
        public HistoricalConsumptionsPresenter(IHistoricalConsumptionsView historicalConsumptionView, Context context)
        {
            this.context = context;
            weakView = new WeakReference<IHistoricalConsumptionsView>(historicalConsumptionView);
        }

        public override void OnDestroy()
        {
            weakView = null;
        }

        bool isSmartMeter = false;
        /// <summary>
        /// Standard load: sets isSmartMeter to false, so tabs are drawn through GenerateGraph.
        /// Without a stored supply it only hides the dialog again.
        /// </summary>
        public async void GetHistoricalConsumptionData(string rate = "MRSEN1")
        {
            isSmartMeter = false;
            View?.ShowLoadingDialog();

            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supplyPrincipal == null)
            {
                View?.HideLoadingDialog();
                return;
            }

            PrepareListHistorialConsumptions();

            View?.HideLoadingDialog();
        }

        /// <summary>
        /// Same flow as GetHistoricalConsumptionData but with isSmartMeter true, so each tab's bars
        /// are built by GenerateSmartMeterGraphData.
        /// </summary>
        public void GetSmartMeterHistoricalConsumptionData()
        {
            isSmartMeter = true;

            View?.ShowLoadingDialog();

            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supplyPrincipal == null)
            {
                View?.HideLoadingDialog();
                return;
            }

            PrepareListHistorialConsumptions();

            View?.HideLoadingDialog();
        }

        void PrepareListHistorialConsumptions()
        {
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supplyPrincipal != null)
            {
                HistoricalConsumptionsFaro list = supplyPrincipal.ListHistoricalConsumptionsFaro;

                // If the supply has no historical list, the three tab lists keep their earlier
                // contents and tab 1 still opens below; on a first load they are null and show as
                // empty.
                if (list != null)
                {
                    // Years are taken in stored order: the first is tab 1, the second tab 2, the
                    // third tab 3. A missing year gives an empty list for its tab.
                    HistoricalConsumptionsByYearFaro firstYear = list.HistoricalByYear.FirstOrDefault();
                    HistoricalConsumptionsByYearFaro secondYear = list.HistoricalByYear.Skip(1).FirstOrDefault();
                    HistoricalConsumptionsByYearFaro thirdYear = list.HistoricalByYear.Skip(2).FirstOrDefault();

                    CurrentYearPresentation = firstYear?.ListConsumption.ToList() ?? new List<ListaConsumoFaro>();
                    OneYearPresentation = secondYear?.ListConsumption.ToList() ?? new List<ListaConsumoFaro>();
                    TwoYearPresentation = thirdYear?.ListConsumption.ToList() ?? new List<ListaConsumoFaro>();
                }
                
                // Always opens the first tab after a load, so a tab selected before is not
                // restored.
                ClickButtonEventTab(1);
            }
        }

        /// <summary>
        /// Position 1, 2 or 3 picks the matching year list; any other value leaves the empty list
        /// from the first line. Then the smart meter graph or the plain graph is drawn, then the
        /// grid, and ShowWithoutData gets true when the list has at least one entry.
        /// </summary>
        public void ClickButtonEventTab(int position)
        {
            invoiceList = new List<ListaConsumoFaro>();
            if(position == 1)
            {
                invoiceList = CurrentYearPresentation;

            }
            if(position == 2)
            {
                invoiceList = OneYearPresentation;
            }
            if(position == 3)
            {
                invoiceList = TwoYearPresentation;
            }
            invoiceList = invoiceList ?? new List<ListaConsumoFaro>();

            if (isSmartMeter)
            {
                GenerateSmartMeterGraphData(invoiceList);
            }
            else
            {
                View?.GenerateGraph(position, invoiceList);
            }

            View?.GenerateGrid(position, invoiceList);

            View?.ShowWithoutData(invoiceList.Any());
        }

        /// <summary>
        /// Retries through the standard entry method, which resets isSmartMeter to false.
        /// </summary>
        public void RetryLoadConsumption()
        {
            GetHistoricalConsumptionData();
        }

        /// <summary>
        /// Scales consumption to a bar height in proportion to maxvalue using integer division. For
        /// example, consumption 50, maxvalue 200 and maxHeight 120 give 50*120/200 = 30. A maxvalue
        /// of zero or less gives 0.
        /// </summary>
        public int DpBarGraphicHeight(int consumption, int maxvalue, int maxHeight)
        {
            int height = 0;
            if (maxvalue > 0)
            {
                int percent = (consumption * maxHeight) / maxvalue;
                height = percent;
            }
            return height;
        }

        void GenerateSmartMeterGraphData(List<ListaConsumoFaro> invoiceList)
        {
            List<Components.GraphicBarChart.Model.GraphicBarComponentDataModel> historicalList
                = new List<Components.GraphicBarChart.Model.GraphicBarComponentDataModel>();

            // Bars are ordered by the date parsed from Dia, earliest first, whatever the stored
            // order.
            foreach (ListaConsumoFaro invoice in invoiceList.OrderBy(x => ValidationUtility.FormatStringToDate(x.Dia)))
            {
                // Only element 1 of the returned texts is used, as the bar's text4 label; the bar
                // value is ConsumoEnergia read with int.Parse.
                string[] generatedDate = SmartMeterUtils.GetMonthlyBarTexts(invoice.Dia);
                Components.GraphicBarChart.Model.GraphicBarComponentDataModel data
                    = new Components.GraphicBarChart.Model.GraphicBarComponentDataModel
                    {
                        value = int.Parse(invoice.ConsumoEnergia),
                        text2 = context.GetString(Resource.String.graphic_title),
                        text3 = string.Empty,
                        text4 = generatedDate[1],
                        actionOnClick = null
                    };

                historicalList.Add(data);

            }

            View?.GenerateSmartMeterGraph(historicalList);
        }
    }
}
