/*
 * Shows smart meter consumption as a bar chart with period tabs: position 0 is weekly "W", 1 is
 * daily "D" and 2 is hourly "H". A tab change or a ShowInfo call computes the date range for the
 * period, makes the layout visible and runs LoadData inside the view-state component. LoadData
 * asks SmartMeterDetailPresenter for the matching data. The presenter calls back through
 * ISmartMeterDetailView to fill the chart, totals and min/max values or to show the empty or error
 * state.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.ConstraintLayout.Widget;
using QuavaTia.Droid.Modules.Components.GraphicBarChart;
using QuavaTia.Droid.Modules.Components.ViewState;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Detail;
using Google.Android.Material.Tabs;
using System;
using System.Collections.Generic;
using static Android.Widget.RadioGroup;
using System.Linq;
using Java.Lang;
using Common.functions;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter
{
    public class SmartMeterChart : BaseView, ISmartMeterDetailView
    {

        #region fields
        private GraphicBarChartComponent graphicBarComponent;

        private TextView detailMinValueTextView;
        private TextView detailMaxValueTextView;

        private TabLayout periodTypeTabLayout;

        private ConstraintLayout minMaxConsumptionInfoLayout;

        private LinearLayout smartMeterParentLayout;

        private ViewStateComponent viewStateComponent;

        private Context context;
        /// <summary>
        /// Set up in non-detail mode, since this chart is embedded in the resume screen.
        /// </summary>
        private SmartMeterDetailPresenter presenter;
        
        private TextView totalConsumptionValueTextView;
        private TextView totalConsumptionTextTextView;
        #endregion

        #region constructors

        public SmartMeterChart(Context context, View layoutView)
        {
            this.context = context;
            // The widgets are found before SetFieldsEvents attaches the tab handler; the presenter
            // is created afterwards, which works because the handler only reaches it when a tab is
            // selected.
            FindViews(layoutView);
            SetFieldsEvents();
            presenter = new SmartMeterDetailPresenter(this, this.context);
            presenter.SetIsDetailScreen(false);
        }

        #endregion

        #region base methods

        public void FindViews(View view)
        {
            graphicBarComponent = view.FindViewById<GraphicBarChartComponent>(Resource.Id.smartmeter_graphiccomponent);
            detailMinValueTextView = view.FindViewById<TextView>(Resource.Id.smartmeter_detail_min_value_textview);
            detailMaxValueTextView = view.FindViewById<TextView>(Resource.Id.smartmeter_detail_max_value_textview);
            periodTypeTabLayout = view.FindViewById<TabLayout>(Resource.Id.smartmeter_period_type_tablayout);
            minMaxConsumptionInfoLayout = view.FindViewById<ConstraintLayout>(Resource.Id.smartmeter_min_max_value_layout);
            smartMeterParentLayout = view.FindViewById<LinearLayout>(Resource.Id.smartmeter_parent_layout);
            viewStateComponent = view.FindViewById<ViewStateComponent>(Resource.Id.smartmeter_content_viewstate);
            totalConsumptionValueTextView = view.FindViewById<TextView>(Resource.Id.smartmeter_total_consumption_value_textview);
            totalConsumptionTextTextView = view.FindViewById<TextView>(Resource.Id.smartmeter_total_consumption_text_textview);
        }
        public void SetFieldsEvents()
        {
            periodTypeTabLayout.TabSelected += (sender, args) => {
                // Positions other than 0, 1 and 2 are ignored and trigger no load.
                if (args.Tab.Position == 0)
                {
                    ShowInfo("W");
                }
                else if (args.Tab.Position == 1)
                {
                    ShowInfo("D");
                }
                else if (args.Tab.Position == 2)
                {
                    ShowInfo("H");
                }
            };
        }

        public override void OnDestroy() { }

        #endregion

        #region view methods

        public void SetMinMaxValues(bool show, int minConsumption, int maxConsumption)
        {
            // Both values go through DottedFormat before being inserted into the min and max
            // resource strings.
            detailMinValueTextView.Text = context.GetString(Resource.String.smartmeter_consumption_hourly_min_value, Utils.NumberUtils.DottedFormat(minConsumption));
            detailMaxValueTextView.Text = context.GetString(Resource.String.smartmeter_consumption_hourly_max_value, Utils.NumberUtils.DottedFormat(maxConsumption));

            // SetupVisibilityViews also toggles this layout, so the later of the two calls decides
            // whether it is shown.
            minMaxConsumptionInfoLayout.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        public void SetupVisibilityViews(string periodType)
        {
            // Only the daily period shows the min/max block; an unknown code leaves its visibility
            // unchanged.
            switch (periodType)
            {
                case "W":
                    minMaxConsumptionInfoLayout.Visibility = ViewStates.Gone;
                    break;
               
                case "D":
                    minMaxConsumptionInfoLayout.Visibility = ViewStates.Visible;
                    break;
                case "H":
                    minMaxConsumptionInfoLayout.Visibility = ViewStates.Gone;
                    break;
            };
        }

        public void LoadData(string periodType,string startDate,string endDate)
        {
            // Hourly fetches daily consumption, daily fetches the min/max values and then the
            // range consumption, and weekly fetches only the range; any other code sends no
            // request.
            switch (periodType)
            {
                case "H":
                    presenter.GetDailyConsumption(startDate, endDate);
                    break;
                case "D":
                    presenter.SetMinimumMaximumConsumption(startDate, endDate);
                    presenter.GetDateRangeConsumption(periodType,startDate, endDate);
                    break;
                case "W":
                    presenter.GetDateRangeConsumption(periodType, startDate, endDate);
                    break;
            }
        }

        public void ShowInfo(string periodType, string startDate = null, string endDate = null)
        {
            // The dates are always computed from the period type by SmartMeterUtils, which
            // replaces any values passed in.
            startDate = Utils.SmartMeterUtils.GetStartDate(periodType, null);
            endDate = Utils.SmartMeterUtils.GetEndDate(periodType, null);
            smartMeterParentLayout.Visibility = ViewStates.Visible;

            // Runs the load through the view-state component, which wraps the request with its
            // state display.
            viewStateComponent.ExecuteMethod(() =>
            {

                LoadData(periodType, startDate, endDate);

            });

            SetupVisibilityViews(periodType);
        }

        public void SetSmartMeterGraphData(List<GraphicBarComponentDataModel> list, int maxItems)
        {
            // The list is set before Show, which receives the number of bars to display; the state
            // overlay is then removed through ShowSuccess.
            graphicBarComponent.SetDataList(list);
            graphicBarComponent.Show(maxItems);
            ShowSuccess();
        }


        #endregion

        #region state methods

        public void ShowEmpty()
        {
            var imagen = Resource.Drawable.Empty_state_Illustrations_RGB;
            var text = context.GetString(Resource.String.empty_state_message_text);

            // Shows the empty illustration and message with an empty title and null for the
            // remaining two arguments.
            viewStateComponent.ShowCustomState(imagen, string.Empty, text, null, null);
        }

        public void ShowSuccess()
        {
            viewStateComponent.HideCurrentState();
        }

        public void ShowError()
        {
            viewStateComponent.ShowFailState();
        }

        #endregion

        #region helpers method

        public void SetTotalConsumptionTexts(string periodType, string startDate, string endDate, List<GraphicBarComponentDataModel> list)
        {
            var startDateArray = ValidationUtility.ConvertDateStringToEspecificFormat(startDate, "dd/MM/yyyy HH", "dd/MMMM/yyyy").Split("/");
            var endDateArray = ValidationUtility.ConvertDateStringToEspecificFormat(endDate, "dd/MM/yyyy HH", "dd/MMMM/yyyy").Split("/");
            // The total is the sum of the bar values; for example, values 120, 80 and 50 give 250,
            // shown with DottedFormat. An empty list gives 0.
            var totalConsumption = list.Sum(x => x.value);
            // The label under the total comes from SmartMeterUtils for the period and date range.
            var totalComsumptionText = SmartMeterUtils.GetTotalConsumptionText(context, periodType, startDate, endDate);

            totalConsumptionValueTextView.Text = NumberUtils.DottedFormat(totalConsumption);
            totalConsumptionTextTextView.Text = totalComsumptionText;

            }

        #endregion

    }
}
