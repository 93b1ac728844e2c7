/*
 * Shows a supply's yearly energy consumption as a bar chart plus a list, with one chart path for
 * ordinary supplies and another for smart meters. The activity reads a smart-meter flag from its
 * intent and binds its views. It then hands loading to HistoricalConsumptionsPresenter, which
 * calls back into the public view methods such as GenerateGraph, GenerateGrid,
 * GenerateSmartMeterGraph and ShowWithoutData. Supply details and the ordinary chart's monthly
 * readings are read from the first SupplyPrincipal in the Realm store. Tab and retry clicks go
 * back to the presenter. Between redraws the activity keeps the last drawn baseline view and the
 * current adapters in fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Consumption.Retrieve;
using QuavaTia.Droid.Modules.Components.GraphicBarChart;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Detail;
using QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter.Historical;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalConsumptions
{
    /// <summary>
    /// ScreenSize and Orientation are declared as handled configuration changes, so the activity is
    /// not recreated on them and its fields, presenter and drawn chart stay in place; the screen is
    /// also locked to portrait.
    /// </summary>
    [Activity(Label = "@string/app_name"
        , Theme = "@style/AppTheme"
        , ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation
        , ScreenOrientation = ScreenOrientation.Portrait)]
    public class HistoricalConsumptionsActivity : BaseActivity, IHistoricalConsumptionsView
    {
        /// <summary>
        /// Created in OnCreate after the views are bound; every load, tab and retry request goes
        /// through it, and it calls back into this activity's public view methods.
        /// </summary>
        private HistoricalConsumptionsPresenter historicalConsumptionsPresenter;
        private TextView appBarTitle;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private LinearLayout backLinearLayout;
        /// <summary>
        /// Wraps historicalInvoiceAdapter for ordinary supplies; both are replaced on each
        /// SetUpAdapter call, so the list never keeps items from an earlier year.
        /// </summary>
        private RecyclerView.Adapter recyclerviewAdapter;
        /// <summary>
        /// Used instead of the wrapped adapter when the supply is a smart meter; rebuilt on each
        /// SetUpSmartMeterAdapter call with a new click handler.
        /// </summary>
        private SmartMeterHistoricalConsumptionsAdapter smartMeterHistoricalConsumptionAdapter;
        private HistoricalListAdapter<ListaConsumoFaro> historicalInvoiceAdapter;
        private TextView checkcurrentconsumptionTextView;
        private Button currentyearButton;
        private Button oneyearagoButton;
        private Button consumptionretrygridButton;
        private RecyclerView historicalconsumptionlistRecyclerView;
        private RecyclerView.LayoutManager recyclerviewLayoutManger;
        private LinearLayout withoutdataforthisyearlistLinearLayout;
        /// <summary>
        /// Baseline drawn under the bars by GenerateGraph. It is kept so the next call can remove
        /// it from llConsumptionBarGraphic before adding a new one; without that, each tab change
        /// would stack another line.
        /// </summary>
        private View dashedBarGraphicView;
        private LinearLayout consumptiongraphLinearLayout;
        private FrameLayout llConsumptionBarGraphic;
        /// <summary>
        /// Thirteen fixed chart slots that GenerateGraph fills in date order: slot N holds the Nth
        /// reading of the selected year, and slots with no reading stay Gone.
        /// </summary>
        private RelativeLayout llConsumptionBarItemOne, llConsumptionBarItemTwo, llConsumptionBarItemThree,
            llConsumptionBarItemFour, llConsumptionBarItemFive, llConsumptionBarItem6,
            llConsumptionBarItem7, llConsumptionBarItem8, llConsumptionBarItem9,
            llConsumptionBarItemTen, llConsumptionBarItemEleven, llConsumptionBarItemTwelve,
            llConsumptionBarItemThirteen;
        private LinearLayout withoutdataforthisyeargraphLinearLayout;
        private LinearLayout historicalSmartmeterConsumptionGridTitleLayout;
        private LinearLayout historicalConsumptionGridTitleLayout;

        /// <summary>
        /// Bar views inside the slots; each bar's layout height is set from its reading compared
        /// with the year's highest reading.
        /// </summary>
        private View vConsumptionBarGraphic1, vConsumptionBarGraphic2, vConsumptionBarGraphic3,
            vConsumptionBarGraphic4, vConsumptionBarGraphic5, vConsumptionBarGraphic6,
            vConsumptionBarGraphic7, vConsumptionBarGraphic8, vConsumptionBarGraphic9,
            vConsumptionBarGraphic10, vConsumptionBarGraphic11, vConsumptionBarGraphic12, vConsumptionBarGraphic13;
        /// <summary>
        /// Month labels under the bars; the tallest label's layout height also decides how high the
        /// baseline sits.
        /// </summary>
        private TextView lblConsumptionMonth1, lblConsumptionMonth2, lblConsumptionMonth3,
            lblConsumptionMonth4, lblConsumptionMonth5, lblConsumptionMonth6,
            lblConsumptionMonth7, lblConsumptionMonth8, lblConsumptionMonth9,
            lblConsumptionMonth10, lblConsumptionMonth11, lblConsumptionMonth12, lblConsumptionMonth13;

        private LoadingDialog loadingDialog;

        /// <summary>
        /// Chart component used only on the smart-meter path, filled through
        /// GenerateSmartMeterGraph.
        /// </summary>
        private GraphicBarChartComponent graphicBarComponent;

        /// <summary>
        /// Read once in GetExtras; it picks the presenter load in LoadData and the grid title and
        /// adapter in GenerateGrid.
        /// </summary>
        private bool isSmartMeter;

        /// <summary>
        /// OnCreate inflates this layout, and FindViews expects every id it looks up to exist in
        /// it.
        /// </summary>
        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_historical_consumption_container_list;
        }

        /// <summary>
        /// Builds the screen in a fixed order where each step depends on the ones before it; moving
        /// LoadData earlier would let presenter callbacks reach unbound views.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Read before LoadData, which branches on the flag.
            GetExtras();

            // Must precede FindViews, because FindViewById finds nothing until a content view is
            // set.
            SetContentView(ProvideLayoutId());

            FindViews();

            // Created after the views are bound so its callbacks find them ready; this activity is
            // passed for both constructor arguments.
            historicalConsumptionsPresenter = new HistoricalConsumptionsPresenter(this, this);

            // ShowLoadingDialog and HideLoadingDialog use this dialog without a null check, so it
            // has to exist before any load starts.
            loadingDialog = new LoadingDialog(this);

            SetTitle();
            SetBackButton();

            SetSupplyContent();

            // The handlers call into the presenter, which already exists at this point.
            SetTabsEvents();

            // Runs last so the views, presenter and dialog are all ready for the callbacks the
            // load triggers.
            LoadData();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Sent on every resume, so coming back from the detail screen is recorded as another
            // view of this screen.
            SendAnalyticsScreen(this, "Consumo energía");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The null-conditional covers a destroy that happens before OnCreate reached the
            // dialog creation.
            loadingDialog?.OnDestroy();
        }

        /// <summary>
        /// Starts HomeActivity and finishes this one, so Back from home does not return here.
        /// </summary>
        public void NavigateToHome()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            StartActivity(intent);
            Finish();
        }

        private void GetExtras()
        {
            // Precondition: the starting intent must carry extras. Bundle.GetBoolean returns false
            // when the key is absent, which selects the ordinary-supply path.
            isSmartMeter = Intent.Extras.GetBoolean("IS_SMARTMETER");
        }

        private void FindViews()
        {
            appBarTitle = FindViewById<TextView>(Resource.Id.appBarTitle);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);

            currentyearButton = FindViewById<Button>(Resource.Id.currentyearButton);
            oneyearagoButton = FindViewById<Button>(Resource.Id.oneyearagoButton);
            consumptionretrygridButton = FindViewById<Button>(Resource.Id.consumptionretrygridButton);

            historicalconsumptionlistRecyclerView = FindViewById<RecyclerView>(Resource.Id.historicalconsumptionlistRecyclerView);
            // A vertical, non-reversed layout manager set once here; later calls only swap
            // adapters on the same RecyclerView.
            recyclerviewLayoutManger = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            historicalconsumptionlistRecyclerView.SetLayoutManager(recyclerviewLayoutManger);

            checkcurrentconsumptionTextView = FindViewById<TextView>(Resource.Id.checkcurrentconsumptionTextView);

            withoutdataforthisyearlistLinearLayout = FindViewById<LinearLayout>(Resource.Id.withoutdataforthisyearlistLinearLayout);
            consumptiongraphLinearLayout = FindViewById<LinearLayout>(Resource.Id.consumptiongraphLinearLayout);
            withoutdataforthisyeargraphLinearLayout = FindViewById<LinearLayout>(Resource.Id.withoutdataforthisyeargraphLinearLayout);

            historicalSmartmeterConsumptionGridTitleLayout = FindViewById<LinearLayout>(Resource.Id.historicalSmartmeterConsumptionGridTitleLayout);
            historicalConsumptionGridTitleLayout = FindViewById<LinearLayout>(Resource.Id.historicalConsumptionGridTitleLayout);

            // Frame that holds the bar slots; GenerateGraph reads its layout height to size the
            // bars and adds the baseline to it.
            llConsumptionBarGraphic = FindViewById<FrameLayout>(Resource.Id.llConsumptionBarGraphic);
            llConsumptionBarItemOne = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemOne);
            llConsumptionBarItemTwo = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemTwo);
            llConsumptionBarItemThree = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemThree);
            llConsumptionBarItemFour = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemFour);
            llConsumptionBarItemFive = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemFive);
            llConsumptionBarItem6 = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItem6);
            llConsumptionBarItem7 = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItem7);
            llConsumptionBarItem8 = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItem8);
            llConsumptionBarItem9 = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItem9);
            llConsumptionBarItemTen = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemTen);
            llConsumptionBarItemEleven = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemEleven);
            llConsumptionBarItemTwelve = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemTwelve);
            llConsumptionBarItemThirteen = FindViewById<RelativeLayout>(Resource.Id.llConsumptionBarItemThirteen);

            vConsumptionBarGraphic1 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic1);
            lblConsumptionMonth1 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth1);

            vConsumptionBarGraphic2 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic2);
            lblConsumptionMonth2 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth2);

            vConsumptionBarGraphic3 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic3);
            lblConsumptionMonth3 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth3);

            vConsumptionBarGraphic4 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic4);
            lblConsumptionMonth4 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth4);

            vConsumptionBarGraphic5 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic5);
            lblConsumptionMonth5 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth5);

            vConsumptionBarGraphic6 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic6);
            lblConsumptionMonth6 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth6);

            vConsumptionBarGraphic7 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic7);
            lblConsumptionMonth7 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth7);

            vConsumptionBarGraphic8 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic8);
            lblConsumptionMonth8 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth8);

            vConsumptionBarGraphic9 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic9);
            lblConsumptionMonth9 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth9);

            vConsumptionBarGraphic10 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic10);
            lblConsumptionMonth10 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth10);

            vConsumptionBarGraphic11 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic11);
            lblConsumptionMonth11 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth11);

            vConsumptionBarGraphic12 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic12);
            lblConsumptionMonth12 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth12);

            vConsumptionBarGraphic13 = FindViewById<View>(Resource.Id.vConsumptionBarGraphic13);
            lblConsumptionMonth13 = FindViewById<TextView>(Resource.Id.lblConsumptionMonth13);

            // Looked up with the other views so GenerateSmartMeterGraph can fill it.
            graphicBarComponent = FindViewById<GraphicBarChartComponent>(Resource.Id.graphicBarComponent);
        }

        private void SetTitle() => appBarTitle.Text = GetString(Resource.String.your_consumption_title);

        /// <summary>
        /// Makes the back control visible; its click handler, attached in SetTabsEvents, finishes
        /// the activity.
        /// </summary>
        private void SetBackButton() => backLinearLayout.Visibility = ViewStates.Visible;

        /// <summary>
        /// Fills the header from the first stored supply. With no stored supply, both text views
        /// keep whatever the layout gives them.
        /// </summary>
        private void SetSupplyContent()
        {
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supply != null)
            {
                // Removes every period from the address, trims it and appends the municipality
                // code after a comma, e.g. "CALLE 10 NO. 5-20" with code 001 becomes "CALLE 10 NO
                // 5-20, 001".
                var supplyUserAddress = supply.Direccion.Replace(".", "").Trim() + ", " + supply.CodigoMunicipio;

                // Lowercasing first matters, because TextInfo.ToTitleCase leaves all-upper-case
                // words unchanged; after ToLower the example becomes "Calle 10 No 5-20, 001".
                supplyUserAddressTextView.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(supplyUserAddress.ToLower());

                // The client number is the supply code, a dash, then a check digit that
                // ValidationUtility.AddCheckDigitCol computes from that same code.
                supplyClientNumberTextView.Text = $"Nº de cliente {supply.CodigoSuministro}-{Common.functions.ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro)}";
            }
        }

        /// <summary>
        /// Tab numbers 1 and 2 are the position values that GenerateGraph and GenerateGrid switch
        /// on: 1 is the current year and 2 the previous one.
        /// </summary>
        private void SetTabsEvents()
        {
            backLinearLayout.Click += (sender, args) => Finish();

            currentyearButton.Click += (sender, args) => historicalConsumptionsPresenter.ClickButtonEventTab(1);

            oneyearagoButton.Click += (sender, args) => historicalConsumptionsPresenter.ClickButtonEventTab(2);

            // Retry only goes back to the presenter; what is reloaded is decided there.
            consumptionretrygridButton.Click += (sender, args) => historicalConsumptionsPresenter.RetryLoadConsumption();
        }

        /// <summary>
        /// Smart meters and ordinary supplies use separate presenter loads; the ordinary load is
        /// given the fixed code "MRSEN1".
        /// </summary>
        private void LoadData()
        {
            if (isSmartMeter)
                historicalConsumptionsPresenter.GetSmartMeterHistoricalConsumptionData();
            else
                historicalConsumptionsPresenter.GetHistoricalConsumptionData("MRSEN1");
        }

        /// <summary>
        /// Draws the fixed-slot bar chart for one year from the stored supply's readings. Position
        /// 1 or any unlisted value selects the current year, 2 the previous year and 3 the year
        /// before that. The outer catch swallows every exception, so a failure leaves the chart as
        /// far as it got, with no message.
        /// </summary>
        public void GenerateGraph(int position, List<ListaConsumoFaro> invoiceList){
            try{
                var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

                var chargeMonthsbelongingList = new Dictionary<int, List<string>>();

                if (supply != null)
                {
                    string yearPeriod;

                    switch (position)
                    {
                        default:

                            yearPeriod = ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now);

                            break;
                        case 1:

                            yearPeriod = ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now);

                            break;
                        case 2:

                            yearPeriod = ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now.AddYears(-1));

                            break;
                        case 3:

                            yearPeriod = ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now.AddYears(-2));

                            break;
                    }

                    var selectedData = new List<ListaConsumoFaro>();

                    // Keeps a reading when its Dia text contains the year text anywhere. This is a
                    // substring test, not a parsed-date comparison.
                    foreach (var item in supply.ListConsumptionFaro)
                    {
                        if (item.Dia.Contains(yearPeriod))
                            selectedData.Add(item);
                    }

                    // Removes the baseline left by the previous call before drawing a new one; a
                    // failure to remove is ignored, and drawing goes on.
                    if (dashedBarGraphicView != null)
                    {
                        try
                        {
                            llConsumptionBarGraphic.RemoveView(dashedBarGraphicView);
                        }
                        catch (Exception ex1)
                        {
                        }
                    }

                    // The tallest bar allowed is the frame's layout height minus a third of it,
                    // using integer division: a 300 px frame gives 300 - 100 = 200, and a 301 px
                    // frame gives 301 - 100 = 201.
                    var maxHeightView = llConsumptionBarGraphic.LayoutParameters.Height - llConsumptionBarGraphic.LayoutParameters.Height / 3;
                    // By the end of the loop, highestView holds the tallest month label among the
                    // shown slots and graphicWidth holds the summed width of those slots; both
                    // size and place the baseline added afterwards.
                    var auxView = 0;
                    var highestView = 0;
                    var graphicWidth = 0;

                    //Dashed Background
                    var dashedBackgroundResource = Resource.Drawable.round_stroke_onlygray;

                    //Setting up visibility and properties
                    llConsumptionBarItemOne.Visibility = ViewStates.Gone;
                    // Every slot is hidden before filling. Otherwise, switching from a year with
                    // more readings to one with fewer would leave the extra slots visible.
                    llConsumptionBarItemTwo.Visibility = ViewStates.Gone;
                    llConsumptionBarItemThree.Visibility = ViewStates.Gone;
                    llConsumptionBarItemFour.Visibility = ViewStates.Gone;
                    llConsumptionBarItemFive.Visibility = ViewStates.Gone;
                    llConsumptionBarItem6.Visibility = ViewStates.Gone;
                    llConsumptionBarItem7.Visibility = ViewStates.Gone;
                    llConsumptionBarItem8.Visibility = ViewStates.Gone;
                    llConsumptionBarItem9.Visibility = ViewStates.Gone;
                    llConsumptionBarItemTen.Visibility = ViewStates.Gone;
                    llConsumptionBarItemEleven.Visibility = ViewStates.Gone;
                    llConsumptionBarItemTwelve.Visibility = ViewStates.Gone;
                    llConsumptionBarItemThirteen.Visibility = ViewStates.Gone;

                    // When the year has no readings, the else branch shows the graph's no-data
                    // panel and hides the chart and the list.
                    if (selectedData.Count > 0)
                    {
                        // The year's highest reading, which every bar height is measured against.
                        // Each ConsumoEnergia must be integer text; otherwise int.Parse throws,
                        // and the outer catch ends the method with every slot hidden.
                        var maxConsumptionRegistered = selectedData.Select(s => int.Parse(s.ConsumoEnergia)).Max();

                        // One-based slot counter. Readings past the thirteenth fall into the
                        // default case and get no slot.
                        var iterator = 1;

                        // Sorting by parsed date puts the year's earliest reading in slot 1 and
                        // the latest in the highest slot used.
                        foreach (var item in selectedData.OrderBy(x => ValidationUtility.FormatStringToDate(x.Dia)))
                        {
                            // The month name is formatted with the es-CO culture whatever the
                            // device culture is; each case then lowercases it and title-cases it
                            // with the current culture.
                            var consumptionMonth = ValidationUtility.FormatDateToStringOnlyMonthInWords(ValidationUtility.FormatStringToDate(item.Dia), "es-CO");

                            // Each case does the same steps for its own slot: show it, set its bar
                            // background, size the bar, set the month label, and add to the
                            // running label height and width.
                            switch (iterator)
                            {
                                default:
                                    break;
                                case 1:

                                    llConsumptionBarItemOne.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic1.SetBackgroundResource(dashedBackgroundResource);

                                    // The bar's layout params object is changed in place. Its
                                    // height comes from the presenter's DpBarGraphicHeight, given
                                    // this reading, the year's maximum and maxHeightView.
                                    ViewGroup.LayoutParams vc1_layoutParameters = vConsumptionBarGraphic1.LayoutParameters;
                                    vc1_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);

                                    lblConsumptionMonth1.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    // Keeps the largest label height seen so far; labels of 40, 40
                                    // and 48 leave highestView at 48.
                                    auxView = lblConsumptionMonth1.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    // Running width of the shown slots; three shown slots 60 wide
                                    // each give graphicWidth 180.
                                    graphicWidth += llConsumptionBarItemOne.LayoutParameters.Width;

                                    break;
                                case 2:

                                    llConsumptionBarItemTwo.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic2.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc2_layoutParameters = vConsumptionBarGraphic2.LayoutParameters;
                                    vc2_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth2.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth2.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemTwo.LayoutParameters.Width;

                                    break;
                                case 3:

                                    llConsumptionBarItemThree.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic3.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc3_layoutParameters = vConsumptionBarGraphic3.LayoutParameters;
                                    vc3_layoutParameters.Height =
                                        historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth3.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth3.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemThree.LayoutParameters.Width;

                                    break;
                                case 4:

                                    llConsumptionBarItemFour.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic4.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc4_layoutParameters = vConsumptionBarGraphic4.LayoutParameters;
                                    vc4_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth4.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth4.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemFour.LayoutParameters.Width;

                                    break;
                                case 5:

                                    llConsumptionBarItemFive.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic5.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc5_layoutParameters = vConsumptionBarGraphic5.LayoutParameters;
                                    vc5_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);

                                    lblConsumptionMonth5.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth5.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemFive.LayoutParameters.Width;

                                    break;
                                case 6:

                                    llConsumptionBarItem6.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic6.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc6_layoutParameters = vConsumptionBarGraphic6.LayoutParameters;
                                    vc6_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth6.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth6.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItem6.LayoutParameters.Width;

                                    break;
                                case 7:

                                    llConsumptionBarItem7.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic7.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc7_layoutParameters = vConsumptionBarGraphic7.LayoutParameters;
                                    vc7_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth7.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth7.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItem7.LayoutParameters.Width;

                                    break;
                                case 8:

                                    llConsumptionBarItem8.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic8.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc8_layoutParameters = vConsumptionBarGraphic8.LayoutParameters;
                                    vc8_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth8.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth8.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItem8.LayoutParameters.Width;

                                    break;
                                case 9:

                                    llConsumptionBarItem9.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic9.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc9_layoutParameters = vConsumptionBarGraphic9.LayoutParameters;
                                    vc9_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth9.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth9.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItem9.LayoutParameters.Width;

                                    break;
                                case 10:

                                    llConsumptionBarItemTen.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic10.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc10_layoutParameters = vConsumptionBarGraphic10.LayoutParameters;
                                    vc10_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth10.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth10.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemTen.LayoutParameters.Width;

                                    break;
                                case 11:

                                    llConsumptionBarItemEleven.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic11.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc11_layoutParameters = vConsumptionBarGraphic11.LayoutParameters;
                                    vc11_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth11.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth11.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemEleven.LayoutParameters.Width;

                                    break;
                                case 12:

                                    llConsumptionBarItemTwelve.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic12.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc12_layoutParameters = vConsumptionBarGraphic12.LayoutParameters;
                                    vc12_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth12.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth12.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemTwelve.LayoutParameters.Width;

                                    break;
                                // Last available slot: the thirteenth reading of a year lands
                                // here, and any later reading is skipped by the default case.
                                case 13:

                                    llConsumptionBarItemThirteen.Visibility = ViewStates.Visible;

                                    vConsumptionBarGraphic13.SetBackgroundResource(dashedBackgroundResource);

                                    ViewGroup.LayoutParams vc13_layoutParameters = vConsumptionBarGraphic13.LayoutParameters;
                                    vc13_layoutParameters.Height =
                                                    historicalConsumptionsPresenter.DpBarGraphicHeight(Convert.ToInt32(item.ConsumoEnergia), maxConsumptionRegistered, maxHeightView);
                                    lblConsumptionMonth13.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(consumptionMonth.ToLower());

                                    auxView = lblConsumptionMonth13.LayoutParameters.Height;
                                    if (auxView > highestView)
                                    {
                                        highestView = auxView;
                                    }

                                    graphicWidth += llConsumptionBarItemThirteen.LayoutParameters.Width;

                                    break;
                            }
                            // Advances for every reading, including ones the default case skips.
                            iterator += 1;
                        }

                        // These frame params are the ones actually applied to the baseline:
                        // exactly as wide as the shown slots and pinned to the frame's bottom.
                        var dashedBarParameters = new FrameLayout.LayoutParams(graphicWidth, 5);
                        dashedBarParameters.Gravity = Android.Views.GravityFlags.Bottom;

                        dashedBarGraphicView = new View(this);
                        // AddView with dashedBarParameters replaces these params on the view, so
                        // only their Height of 2 is used, in the margin below.
                        var lastDashedBarGraphicParameters = new LinearLayout.LayoutParams(graphicWidth,
                        2);
                        dashedBarGraphicView.LayoutParameters = lastDashedBarGraphicParameters;
                        dashedBarGraphicView.SetBackgroundResource(Resource.Drawable.round_stroke_boldlightgray);
                        dashedBarGraphicView.Visibility = ViewStates.Visible;
                        dashedBarGraphicView.SetForegroundGravity(Android.Views.GravityFlags.CenterVertical);

                        // Raises the baseline from the frame's bottom by the tallest label height
                        // minus 2, so it sits just above the month labels; a 48 px label gives a
                        // 46 px margin.
                        dashedBarParameters.BottomMargin = highestView - lastDashedBarGraphicParameters.Height;

                        // The view was already stored in dashedBarGraphicView, so the next call
                        // can find it and remove it.
                        llConsumptionBarGraphic.AddView(dashedBarGraphicView, dashedBarParameters);


                        // Readings were found, so both no-data panels are hidden and the chart and
                        // list are shown.
                        withoutdataforthisyeargraphLinearLayout.Visibility = ViewStates.Gone;
                        withoutdataforthisyearlistLinearLayout.Visibility = ViewStates.Gone;

                        consumptiongraphLinearLayout.Visibility = ViewStates.Visible;
                        historicalconsumptionlistRecyclerView.Visibility = ViewStates.Visible;

                    }//End if item count is greater than zero
                    else
                    {
                        // Only the graph's no-data panel is shown; the list's no-data panel stays
                        // hidden, and the chart and list are hidden.
                        withoutdataforthisyeargraphLinearLayout.Visibility = ViewStates.Visible;
                        withoutdataforthisyearlistLinearLayout.Visibility = ViewStates.Gone;
                        consumptiongraphLinearLayout.Visibility = ViewStates.Gone;
                        historicalconsumptionlistRecyclerView.Visibility = ViewStates.Gone;
                    }
                }//End if supply is not null
            }
            catch (Exception e){
            }
        }

        /// <summary>
        /// Highlights the selected year tab, sets the heading and rebuilds the list. Both tabs are
        /// first reset to orange text with no background, then the selected one gets the app font
        /// color and a rounded white background. For position 3 or any other value, both tabs stay
        /// reset and the heading keeps its previous text.
        /// </summary>
        public void GenerateGrid(int position, List<ListaConsumoFaro> invoiceList){
            currentyearButton.SetTextColor(GetColorStateList(Resource.Color.orange));
            oneyearagoButton.SetTextColor(GetColorStateList(Resource.Color.orange));

            // A resource id of 0 removes the background, which clears the highlight from an
            // earlier selection.
            currentyearButton.SetBackgroundResource(0);
            oneyearagoButton.SetBackgroundResource(0);

            // Heading text plus the year, e.g. "Información de consumo " followed by the current
            // year's text.
            if (position == 1)
            {
                checkcurrentconsumptionTextView.Text = "Información de consumo "
                    + ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now);

                currentyearButton.SetTextColor(GetColorStateList(Resource.Color.fontApp));
                currentyearButton.SetBackgroundResource(Resource.Drawable.white_round_16_14);
            }

            if (position == 2)
            {
                checkcurrentconsumptionTextView.Text = "Información de consumo "
                    + ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now.AddYears(-1));

                oneyearagoButton.SetTextColor(GetColorStateList(Resource.Color.fontApp));
                oneyearagoButton.SetBackgroundResource(Resource.Drawable.white_round_16_14);
            }

            // The grid title is chosen to match the adapter; the other title keeps its layout
            // visibility.
            if (isSmartMeter)
            {
                historicalSmartmeterConsumptionGridTitleLayout.Visibility = ViewStates.Visible;

                SetUpSmartMeterAdapter(invoiceList);
            }
            else
            {
                historicalConsumptionGridTitleLayout.Visibility = ViewStates.Visible;

                SetUpAdapter(invoiceList);
            }

            // Tab labels are rewritten on every call, so they show the current and previous year.
            SetTabsTitles();
        }

        /// <summary>
        /// Uses the same year formatting as the headings, so each tab label matches its heading's
        /// year.
        /// </summary>
        private void SetTabsTitles()
        {
            currentyearButton.Text = ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now);

            oneyearagoButton.Text = ValidationUtility.FormatDateToStringOnlyYear(DateTime.Now.AddYears(-1));
        }

        /// <summary>
        /// Each call builds a new adapter and adds the items one by one in list order; a null list
        /// gives an empty adapter instead of an exception.
        /// </summary>
        public void SetUpAdapter(List<ListaConsumoFaro> invoiceList)
        {
            historicalInvoiceAdapter = new HistoricalListAdapter<ListaConsumoFaro>(this);

            if (invoiceList != null)
            {
                foreach (var invoice in invoiceList)
                {
                    historicalInvoiceAdapter.Add(invoice);
                }
            }

            // Setting the new wrapper replaces the old adapter, so items from the previous year
            // are not kept.
            recyclerviewAdapter = new HistoricalConsumptionsRecyclerAdapter(historicalInvoiceAdapter);
            historicalconsumptionlistRecyclerView.SetAdapter(recyclerviewAdapter);
        }

        /// <summary>
        /// Copies the items into a new list, so the adapter holds its own list rather than the
        /// caller's; a null list gives an empty adapter.
        /// </summary>
        public void SetUpSmartMeterAdapter(List<ListaConsumoFaro> invoiceList)
        {
            var smartMeterInvoices = new List<ListaConsumoFaro>();

            if (invoiceList != null)
            {
                foreach (var invoice in invoiceList)
                {
                    smartMeterInvoices.Add(invoice);
                }
            }

            smartMeterHistoricalConsumptionAdapter = new SmartMeterHistoricalConsumptionsAdapter(smartMeterInvoices);
            // Clicking a row opens that reading's detail screen.
            smartMeterHistoricalConsumptionAdapter.OnItemClick += (sender, item) => { NavigateToSmartMeterConsumptionDetail(item); };

            historicalconsumptionlistRecyclerView.SetAdapter(smartMeterHistoricalConsumptionAdapter);

            // Unlike SetUpAdapter, this method makes the list visible itself.
            historicalconsumptionlistRecyclerView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Relies on loadingDialog, which exists from OnCreate onward.
        /// </summary>
        public void ShowLoadingDialog() => loadingDialog.ShowDialog();

        public void HideLoadingDialog() => loadingDialog.HideDialog();

        /// <summary>
        /// With items, both no-data panels are hidden and the list is shown, and the chart's
        /// visibility stays as it was. Without items, the graph's no-data panel is shown and the
        /// chart and list are hidden, while the list's no-data panel stays as it was.
        /// </summary>
        public void ShowWithoutData(bool hasItems){
            if (hasItems){
                withoutdataforthisyeargraphLinearLayout.Visibility = ViewStates.Gone;
                withoutdataforthisyearlistLinearLayout.Visibility = ViewStates.Gone;
                historicalconsumptionlistRecyclerView.Visibility = ViewStates.Visible;
            }else{
                withoutdataforthisyeargraphLinearLayout.Visibility = ViewStates.Visible;
                consumptiongraphLinearLayout.Visibility = ViewStates.Gone;
                historicalconsumptionlistRecyclerView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Gives the component its data before calling Show, passing 6 as is, and then makes the
        /// component visible.
        /// </summary>
        public void GenerateSmartMeterGraph(List<GraphicBarComponentDataModel> list){
            graphicBarComponent.SetDataList(list);
            graphicBarComponent.Show(6);
            graphicBarComponent.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Only the reading's Dia text is passed as the extra, so the detail screen must find the
        /// reading from that text. This activity is not finished, so Back returns to it and
        /// OnResume runs again.
        /// </summary>
        public void NavigateToSmartMeterConsumptionDetail(ListaConsumoFaro item)
        {
            var intent = new Intent(this, typeof(SmartMeterDetailActivity));
            intent.PutExtra("SMARTMETER_ITEM", item.Dia);
            StartActivity(intent);
        }
    }
}
