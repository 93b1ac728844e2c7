using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Google.Android.Material.Tabs;
using QuavaTia.Droid.Modules.Components.GraphicBarChart;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;
using QuavaTia.Droid.Modules.Components.ViewState;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Detail
{
    /// <summary>
    /// Smart-meter detail of one day, opened from the consumption history with the day in
    /// SMARTMETER_ITEM. The tabs show the week ending that day, the day by hour and the day by
    /// time slot; a tap on a day of the week opens it by hour. Portrait only.
    /// </summary>
    [Activity(Label = "SmartMeterDetailActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SmartMeterDetailActivity : BaseActivity, ISmartMeterDetailView
    {
        /// <summary>
        /// The extra holds the day as a string, parsed with ValidationUtility.FormatStringToDate.
        /// </summary>
        public const string SMARTMETER_ITEM = "SMARTMETER_ITEM";

        private SmartMeterDetailPresenter presenter;
        private System.DateTime? referenceDay;

        private LinearLayout backLinearLayout;
        private TextView titleTextView;
        private TabLayout periodTypeTabLayout;
        private GraphicBarChartComponent graphicBarComponent;
        private LinearLayout minMaxConsumptionInfoLayout;
        private TextView detailMinValueTextView;
        private TextView detailMaxValueTextView;
        private TextView totalConsumptionValueTextView;
        private TextView totalConsumptionTextTextView;
        private ViewStateComponent viewStateComponent;

        public override int ProvideLayoutId() => Resource.Layout.activity_smartmeter_detail;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetEvents();

            // When the day is missing or empty, referenceDay stays null and null is what
            // SmartMeterUtils receives.
            string day = Intent.Extras?.GetString(SMARTMETER_ITEM);
            if (!string.IsNullOrEmpty(day))
            {
                referenceDay = ValidationUtility.FormatStringToDate(day);
            }

            presenter = new SmartMeterDetailPresenter(this, this);
            presenter.SetIsDetailScreen(true);
            // The tab layout opens on its first tab, the week.
            ShowInfo("W");
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Medidor inteligente - Detalle");
        }

        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            periodTypeTabLayout = FindViewById<TabLayout>(Resource.Id.smartmeter_period_type_tablayout);
            graphicBarComponent = FindViewById<GraphicBarChartComponent>(Resource.Id.smartmeter_graphiccomponent);
            minMaxConsumptionInfoLayout = FindViewById<LinearLayout>(Resource.Id.smartmeter_min_max_value_layout);
            detailMinValueTextView = FindViewById<TextView>(Resource.Id.smartmeter_detail_min_value_textview);
            detailMaxValueTextView = FindViewById<TextView>(Resource.Id.smartmeter_detail_max_value_textview);
            totalConsumptionValueTextView = FindViewById<TextView>(Resource.Id.smartmeter_total_consumption_value_textview);
            totalConsumptionTextTextView = FindViewById<TextView>(Resource.Id.smartmeter_total_consumption_text_textview);
            viewStateComponent = FindViewById<ViewStateComponent>(Resource.Id.smartmeter_content_viewstate);

            titleTextView.Text = Resources.GetString(Resource.String.smartmeter_detail_title_text);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetEvents()
        {
            backLinearLayout.Click += (sender, e) => Finish();
            // Tab 0 is the week, 1 the day by hour and 2 the day by time slot.
            periodTypeTabLayout.TabSelected += (sender, args) =>
            {
                // Any other tab position loads nothing.
                switch (args.Tab.Position)
                {
                    case 0:
                        ShowInfo("W");
                        break;
                    case 1:
                        ShowInfo("D");
                        break;
                    case 2:
                        ShowInfo("H");
                        break;
                }
            };
        }

        /// <summary>
        /// Without dates the period is taken around the day this screen was opened with.
        /// </summary>
        public void ShowInfo(string periodType, string startDate = null, string endDate = null)
        {
            // Explicit dates win, and only null ones are derived. Passing both ignores
            // referenceDay.
            startDate = startDate ?? SmartMeterUtils.GetStartDate(periodType, referenceDay);
            endDate = endDate ?? SmartMeterUtils.GetEndDate(periodType, referenceDay);
            // The min/max row is shown for "D" before data arrives. SetMinMaxValues can still hide
            // it.
            minMaxConsumptionInfoLayout.Visibility = periodType == "D" ? ViewStates.Visible : ViewStates.Gone;
            // Loading runs through the view-state component. SetSmartMeterGraphData hides its
            // state once the chart is filled.
            viewStateComponent.ExecuteMethod(() => LoadData(periodType, startDate, endDate));
        }

        public void LoadData(string periodType, string startDate, string endDate)
        {
            // "D" also requests the minimum and maximum before the range. "H" uses the daily
            // endpoint. An unknown code loads nothing and leaves the view state as it is.
            switch (periodType)
            {
                case "H":
                    presenter.GetDailyConsumption(startDate, endDate);
                    break;
                case "D":
                    presenter.SetMinimumMaximumConsumption(startDate, endDate);
                    presenter.GetDateRangeConsumption(periodType, startDate, endDate);
                    break;
                case "W":
                    presenter.GetDateRangeConsumption(periodType, startDate, endDate);
                    break;
            }
        }

        public void SetSmartMeterGraphData(List<GraphicBarComponentDataModel> list, int maxItems)
        {
            graphicBarComponent.SetDataList(list);
            // The chart shows at most maxItems bars.
            graphicBarComponent.Show(maxItems);
            viewStateComponent.HideCurrentState();
        }

        /// <summary>
        /// v decides whether the row is visible. Both texts are set either way.
        /// </summary>
        public void SetMinMaxValues(bool v, int minConsumption, int maxConsumption)
        {
            detailMinValueTextView.Text = GetString(Resource.String.smartmeter_consumption_hourly_min_value, NumberUtils.DottedFormat(minConsumption));
            detailMaxValueTextView.Text = GetString(Resource.String.smartmeter_consumption_hourly_max_value, NumberUtils.DottedFormat(maxConsumption));
            minMaxConsumptionInfoLayout.Visibility = v ? ViewStates.Visible : ViewStates.Gone;
        }

        public void SetTotalConsumptionTexts(string periodType, string startDate, string endDate, List<GraphicBarComponentDataModel> list)
        {
            // The total is the sum of the bars shown, formatted with DottedFormat. An empty list
            // gives 0.
            totalConsumptionValueTextView.Text = NumberUtils.DottedFormat(list.Sum(x => x.value));
            totalConsumptionTextTextView.Text = SmartMeterUtils.GetTotalConsumptionText(this, periodType, startDate, endDate);
        }

        public void ShowError()
        {
            viewStateComponent.ShowFailState();
        }

        public void ShowEmpty()
        {
            // The state has no title, only the empty message.
            viewStateComponent.ShowCustomState(Resource.Drawable.Empty_state_Illustrations_RGB, string.Empty, GetString(Resource.String.empty_state_message_text), null, null);
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
