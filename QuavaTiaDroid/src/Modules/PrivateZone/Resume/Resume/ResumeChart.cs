/*
 * Draws the home consumption chart from data already stored in Realm, not from a response object.
 * The constructor binds widgets and click handlers. InitResumeInfoSupplyInitial sets the loading
 * state, and InitResumeInfoSupply draws through ShowChartContent. ShowChartContent reads the first
 * SupplyPrincipal and sizes each bar through ShowItemsBar and DpBarGraphicHeight against the
 * largest charted value. It adds a baseline under the bars and writes month-over-month and
 * year-over-year sentences, each with a bold middle phrase and an up, equal or down icon. The
 * retry button returns the block to the loading state and asks ResumeChartPresenter for historical
 * consumption. An exception while drawing ends in the retry panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Autofac;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Consumption;
using Data.models.Response.Consumption.Retrieve;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    /// <summary>
    /// View for the home summary's consumption block: draws up to five monthly bars and two
    /// comparison sentences from the first stored supply, and swaps between chart, loading and
    /// retry panels.
    /// </summary>
    public class ResumeChart : BaseView, IResumeChartView
    {
        /// <summary>
        /// Created once in the constructor and never cleared. The retry handler calls it without a
        /// null check, and OnDestroy leaves it set.
        /// </summary>
        private ResumeChartPresenter presenter;
        /// <summary>
        /// Fragment-level callback used only by the "see more" handler. OnDestroy sets it to null.
        /// </summary>
        private IResumeFragmentChartView view;
        /// <summary>
        /// Needed only to create the baseline View that ShowChartContent adds to the chart frame.
        /// </summary>
        private Context context;

        Button btnHomeConsumptionSeeMore;
        Button btnConsumptionBtnRetryBarGraphic;
        LinearLayout llConsumptionIncrease;
        LinearLayout llConsumptionIncreaseMonthBefore;
        LinearLayout llConsumptionIncreaseYearBefore;
        LinearLayout llConsumptionInfoRetryBarGraphic;
        LinearLayout llConsumptionInfoLottieBarGraphic;
        FrameLayout llConsumptionBarGraphic;

        /// <summary>
        /// The five bar slots, filled in date order by ShowChartContent. Slot one gets the oldest
        /// of the charted entries.
        /// </summary>
        View vConsumptionBarGraphicFirst;
        View vConsumptionBarGraphicSecond;
        View vConsumptionBarGraphicThird;
        View vConsumptionBarGraphicQuarter;
        View vConsumptionBarGraphicFifth;

        /// <summary>
        /// Month and kWh label pair under each bar. Their declared heights also decide how high the
        /// baseline sits.
        /// </summary>
        TextView lblConsumptionMonthFirst;
        TextView lblConsumptionKwhFirst;
        TextView lblConsumptionMonthSecond;
        TextView lblConsumptionKwhSecond;
        TextView lblConsumptionMonthThird;
        TextView lblConsumptionKwhThird;
        TextView lblConsumptionMonthQuarter;
        TextView lblConsumptionKwhQuarter;
        TextView lblConsumptionMonthFifth;
        TextView lblConsumptionKwhFifth;
        /// <summary>
        /// Receive the spannable comparison sentences built in ShowChartContent.
        /// </summary>
        TextView lblConsumptionIncreaseMonthBefore;
        TextView lblConsumptionIncreaseYearBefore;

        /// <summary>
        /// Show the up, equal or down icon chosen alongside each comparison sentence.
        /// </summary>
        ImageView imgConsumptionIncreaseMonthBefore;
        ImageView imgConsumptionIncreaseYearBefore;
        /// <summary>
        /// Container for the whole block. Only InitResumeInfoSupply makes it visible.
        /// </summary>
        LinearLayout parentLayout;

        /// <summary>
        /// Views are looked up and click handlers attached before the presenter is created, so the
        /// fields are already set by the time the presenter can call back.
        /// </summary>
        public ResumeChart(Context context, View layoutView, IResumeFragmentChartView view)
        {
            // Both fields are stored before FindViews and SetFieldsEvents run, so the handlers and
            // later drawing can use them.
            this.context = context;
            this.view = view;
            FindViews(layoutView);
            SetFieldsEvents();
            presenter = new ResumeChartPresenter(this);
        }

        /// <summary>
        /// Every field is looked up by resource id in the inflated layout. FindViewById returns
        /// null for an id that is not in this layout, and that surfaces as a NullReferenceException
        /// the first time the field is used.
        /// </summary>
        private void FindViews(View view)
        {
            btnHomeConsumptionSeeMore = view.FindViewById<Button>(Resource.Id.btnHomeConsumptionSeeMore);
            btnConsumptionBtnRetryBarGraphic = view.FindViewById<Button>(Resource.Id.btnConsumptionBtnRetryBarGraphic);

            llConsumptionBarGraphic = view.FindViewById<FrameLayout>(Resource.Id.llConsumptionBarGraphic);
            llConsumptionIncrease = view.FindViewById<LinearLayout>(Resource.Id.llConsumptionIncrease);
            llConsumptionIncreaseMonthBefore = view.FindViewById<LinearLayout>(Resource.Id.llConsumptionIncreaseMonthBefore);
            llConsumptionIncreaseYearBefore = view.FindViewById<LinearLayout>(Resource.Id.llConsumptionIncreaseYearBefore);
            llConsumptionInfoRetryBarGraphic = view.FindViewById<LinearLayout>(Resource.Id.llConsumptionInfoRetryBarGraphic);
            llConsumptionInfoLottieBarGraphic = view.FindViewById<LinearLayout>(Resource.Id.llConsumptionInfoLottieBarGraphic);

            vConsumptionBarGraphicFirst = view.FindViewById<View>(Resource.Id.vConsumptionBarGraphicFirst);
            vConsumptionBarGraphicSecond = view.FindViewById<View>(Resource.Id.vConsumptionBarGraphicSecond);
            vConsumptionBarGraphicThird = view.FindViewById<View>(Resource.Id.vConsumptionBarGraphicThird);
            vConsumptionBarGraphicQuarter = view.FindViewById<View>(Resource.Id.vConsumptionBarGraphicQuarter);
            vConsumptionBarGraphicFifth = view.FindViewById<View>(Resource.Id.vConsumptionBarGraphicFifth);

            lblConsumptionMonthFirst = view.FindViewById<TextView>(Resource.Id.lblConsumptionMonthFirst);
            lblConsumptionKwhFirst = view.FindViewById<TextView>(Resource.Id.lblConsumptionKwhFirst);
            lblConsumptionMonthSecond = view.FindViewById<TextView>(Resource.Id.lblConsumptionMonthSecond);
            lblConsumptionKwhSecond = view.FindViewById<TextView>(Resource.Id.lblConsumptionKwhSecond);
            lblConsumptionMonthThird = view.FindViewById<TextView>(Resource.Id.lblConsumptionMonthThird);
            lblConsumptionKwhThird = view.FindViewById<TextView>(Resource.Id.lblConsumptionKwhThird);
            lblConsumptionMonthQuarter = view.FindViewById<TextView>(Resource.Id.lblConsumptionMonthQuarter);
            lblConsumptionKwhQuarter = view.FindViewById<TextView>(Resource.Id.lblConsumptionKwhQuarter);
            lblConsumptionMonthFifth = view.FindViewById<TextView>(Resource.Id.lblConsumptionMonthFifth);
            lblConsumptionKwhFifth = view.FindViewById<TextView>(Resource.Id.lblConsumptionKwhFifth);
            lblConsumptionIncreaseMonthBefore = view.FindViewById<TextView>(Resource.Id.lblConsumptionIncreaseMonthBefore);
            lblConsumptionIncreaseYearBefore = view.FindViewById<TextView>(Resource.Id.lblConsumptionIncreaseYearBefore);

            imgConsumptionIncreaseMonthBefore = view.FindViewById<ImageView>(Resource.Id.imgConsumptionIncreaseMonthBefore);
            imgConsumptionIncreaseYearBefore = view.FindViewById<ImageView>(Resource.Id.imgConsumptionIncreaseYearBefore);
            // Whole-block container, stored separately so InitResumeInfoSupply can reveal the
            // block as a unit.
            parentLayout = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumption);
        }

        /// <summary>
        /// The handlers are lambdas added with +=. A second call would attach them twice, which is
        /// why this runs only from the constructor.
        /// </summary>
        private void SetFieldsEvents()
        {
            // The false argument goes straight to NavigateToHistoricalConsumption. The ?. makes
            // the click do nothing once OnDestroy has cleared the view.
            btnHomeConsumptionSeeMore.Click += (a, b) =>
            {
                view?.NavigateToHistoricalConsumption(false);
            };

            // Retry hides the chart, the retry panel and the "see more" button and shows the
            // loading animation before the reload request goes out, so only the loading panel is
            // visible while it runs.
            btnConsumptionBtnRetryBarGraphic.Click += (a, b) =>
            {
                llConsumptionBarGraphic.Visibility = ViewStates.Gone;
                llConsumptionInfoRetryBarGraphic.Visibility = ViewStates.Gone;
                llConsumptionInfoLottieBarGraphic.Visibility = ViewStates.Visible;
                btnHomeConsumptionSeeMore.Visibility = ViewStates.Gone;
                presenter.getHistoricalConsumption();
            };
        }
        /// <summary>
        /// Reveals the block and then draws synchronously from Realm. ShowChartContent hides the
        /// loading panel in every branch, including the catch, so no separate step is needed to end
        /// the loading state.
        /// </summary>
        public void InitResumeInfoSupply()
        {
            parentLayout.Visibility = ViewStates.Visible;
            ShowChartContent();
        }

        /// <summary>
        /// Loading state: only the loading animation is visible until ShowChartContent runs.
        /// </summary>
        public void InitResumeInfoSupplyInitial()
        {
            // Sets the same four visibilities as the retry click but sends no request. It does not
            // touch parentLayout or the comparison container.
            llConsumptionBarGraphic.Visibility = ViewStates.Gone;
            llConsumptionInfoRetryBarGraphic.Visibility = ViewStates.Gone;
            llConsumptionInfoLottieBarGraphic.Visibility = ViewStates.Visible;
            btnHomeConsumptionSeeMore.Visibility = ViewStates.Gone;
        }


        /// <summary>
        /// Reads the first SupplyPrincipal in Realm. Chart and comparison texts are shown only when
        /// it has at least one consumption entry. Otherwise, and on any exception, the retry panel
        /// is shown.
        /// </summary>
        public void ShowChartContent()
        {
            try
            {
                // FirstOrDefault returns null when no supply is stored, which leads to the retry
                // branch further down.
                var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

                // Starts empty with a count of 0. If ListConsumptionFaro is null, the count stays
                // 0 and the retry panel is shown even though a supply exists.
                List<ListaConsumoFaro> lstAllConsumptionsFaro = new List<ListaConsumoFaro>();
                int listAllConsumptionsCount = 0;

                if (supply != null)
                {
                    if (supply.ListConsumptionFaro != null)
                    {
                        // The count comes from the full list, so the check below means at least
                        // one entry exists anywhere in the list.
                        listAllConsumptionsCount = supply.ListConsumptionFaro.Count();
                        // Only the first five entries are charted, because there are exactly five
                        // bar slots. The comparison texts below still search the full list.
                        lstAllConsumptionsFaro = listAllConsumptionsCount >= 5 ? supply.ListConsumptionFaro.Take(5).ToList() : supply.ListConsumptionFaro.ToList();
                    }

                    if (listAllConsumptionsCount > 0)
                    {
                        // One-based counter that maps each sorted entry to a bar slot.
                        int i = 1;
                        // int.Parse throws on an empty or non-numeric ConsumoEnergia. The catch
                        // block then turns that into the retry state. All bars share this maximum
                        // as their scale.
                        int maxValue = lstAllConsumptionsFaro.Select(s => int.Parse(s.ConsumoEnergia)).Max();

                        // This is the declared layout height, so the frame must have a fixed pixel
                        // height for the arithmetic below to mean anything. MATCH_PARENT and
                        // WRAP_CONTENT are negative constants and would be used as they stand.
                        int maxHeight = llConsumptionBarGraphic.LayoutParameters.Height;
                        // Bars are scaled to two thirds of the frame height, which leaves room for
                        // the month and kWh labels. For example, a height of 300 gives 300 - 100 =
                        // 200.
                        int reducedHeight = maxHeight - (maxHeight / 3);

                        // Running maximum of the label-pair heights seen so far. It starts at 0,
                        // which leaves the baseline margin at minus the line height if no slot is
                        // drawn.
                        int maximumHeightInX = 0;
                        // Holds the label-pair height of the slot drawn in the current iteration
                        // only.
                        int currentHeightInX = 0;

                        // iterate on the items we need to use in the graphic
                        foreach (var item in lstAllConsumptionsFaro.OrderBy(x => ValidationUtility.FormatStringToDate(x.Dia)))
                        {
                            // Dia is parsed again here with the same helper used for sorting. The
                            // month text is produced with the "es-CO" culture and is title-cased
                            // later in ShowItemsBar.
                            string date = ValidationUtility.FormatDateToStringOnlyMonthInWords(ValidationUtility.FormatStringToDate(item.Dia), "es-CO");
                            // The raw string is passed on unchanged. ShowItemsBar both parses it
                            // for the height and prints it beside " kwh".
                            string consumption = item.ConsumoEnergia;

                            // Slots past the number of entries are never touched. With three
                            // entries, slots four and five keep the visibility and height they
                            // already had.
                            if (i == 1)
                            {
                                ShowItemsBar(vConsumptionBarGraphicFirst, lblConsumptionMonthFirst, lblConsumptionKwhFirst, consumption, maxValue, reducedHeight, date);
                                // Reads the declared heights of the two labels, not their measured
                                // size, so fixed heights in the layout are assumed here as well.
                                currentHeightInX = lblConsumptionMonthFirst.LayoutParameters.Height + lblConsumptionKwhFirst.LayoutParameters.Height;
                            }
                            if (i == 2)
                            {
                                ShowItemsBar(vConsumptionBarGraphicSecond, lblConsumptionMonthSecond, lblConsumptionKwhSecond, consumption, maxValue, reducedHeight, date);
                                currentHeightInX = lblConsumptionMonthSecond.LayoutParameters.Height + lblConsumptionKwhSecond.LayoutParameters.Height;
                            }
                            if (i == 3)
                            {
                                ShowItemsBar(vConsumptionBarGraphicThird, lblConsumptionMonthThird, lblConsumptionKwhThird, consumption, maxValue, reducedHeight, date);
                                currentHeightInX = lblConsumptionMonthThird.LayoutParameters.Height + lblConsumptionKwhThird.LayoutParameters.Height;
                            }
                            if (i == 4)
                            {
                                ShowItemsBar(vConsumptionBarGraphicQuarter, lblConsumptionMonthQuarter, lblConsumptionKwhQuarter, consumption, maxValue, reducedHeight, date);
                                currentHeightInX = lblConsumptionMonthQuarter.LayoutParameters.Height + lblConsumptionKwhQuarter.LayoutParameters.Height;
                            }
                            if (i == 5)
                            {
                                ShowItemsBar(vConsumptionBarGraphicFifth, lblConsumptionMonthFifth, lblConsumptionKwhFifth, consumption, maxValue, reducedHeight, date);
                                currentHeightInX = lblConsumptionMonthFifth.LayoutParameters.Height + lblConsumptionKwhFifth.LayoutParameters.Height;
                            }

                            // The tallest label pair across the drawn slots sets where the
                            // baseline sits.
                            if (currentHeightInX > maximumHeightInX)
                            {
                                maximumHeightInX = currentHeightInX;
                            }
                            // The list holds at most five items, so i runs from 1 to 5 and every
                            // value has a matching branch.
                            i++;
                        }

                        // Add line
                        FrameLayout.LayoutParams paramsLayout = new FrameLayout.LayoutParams(-2, 5)
                        {
                            LeftMargin = 30,
                            RightMargin = 30,
                            Gravity = GravityFlags.Bottom
                        };

                        // Each call adds a new baseline view and never removes the earlier ones,
                        // so calling this again stacks lines in the frame.
                        View lineHorizontal = new View(context);

                        // AddView with paramsLayout replaces these params on the view, so this 2
                        // px height only feeds the bottom-margin calculation.
                        LinearLayout.LayoutParams lineParams = new LinearLayout.LayoutParams(-2, 2);
                        lineHorizontal.LayoutParameters = lineParams;

                        lineHorizontal.SetBackgroundResource(Resource.Drawable.fondo_line_bar_graphic);
                        lineHorizontal.Visibility = ViewStates.Visible;
                        lineHorizontal.SetForegroundGravity(GravityFlags.CenterVertical);

                        // The 5 px-high layout params are placed so the line ends just above the
                        // label stack. For labels totalling 60 px with a 2 px line, the bottom
                        // margin is 58.
                        paramsLayout.BottomMargin = maximumHeightInX - lineParams.Height;
                        // The view is appended on top of the existing children of the frame.
                        llConsumptionBarGraphic.AddView(lineHorizontal, paramsLayout);

                        //Texto de aumento de consumo
                        ListaConsumoFaro lastConsumption = supply.ListConsumptionFaro.First();

                        // Both reference months are derived from this parsed date, one and twelve
                        // months back.
                        DateTime lastDateConsume = ValidationUtility.FormatStringToDate(lastConsumption.Dia);

                        // Substring(3) drops the first three characters of the formatted date, so
                        // the search below matches on month and year against Dia by Contains. For
                        // example, "15/03/2024" becomes "03/2024".
                        string prevMonth = ValidationUtility.FormatDateToString(lastDateConsume.AddMonths(-1)).Substring(3);
                        string sameMonthLastYear = ValidationUtility.FormatDateToString(lastDateConsume.AddMonths(-12)).Substring(3);

                        // Track which comparison rows received text, for the visibility step after
                        // both searches.
                        bool addedItemIncreaseMonthBefore = false;
                        bool addedItemIncreaseYearBefore = false;

                        //MES ANTERIOR
                        ListaConsumoFaro lastMonthBeforeConsumption = supply.ListConsumptionFaro.ToList().Find(
                            item => item.Dia.Contains(prevMonth)
                            );

                        if (lastMonthBeforeConsumption != null)
                        {
                            string msgStartIncrease = "Este mes consumiste ";
                            string msgIncreaseFinalMonthBefore;
                            string msgEndIncrease = " que el mes anterior.";

                            double consumptionValueMonthBefore = Convert.ToDouble(!String.IsNullOrEmpty(lastMonthBeforeConsumption.ConsumoEnergia) ? lastMonthBeforeConsumption.ConsumoEnergia : "0");
                            double consumptionValueCurrentMonth = Convert.ToDouble(!String.IsNullOrEmpty(lastConsumption.ConsumoEnergia) ? lastConsumption.ConsumoEnergia : "0");

                            // The percentage is current over previous. For example, 130 over 100
                            // gives 130, shown as "30% más", and 80 over 100 gives 80, shown as
                            // "20% menos". A zero previous value skips the division.
                            if (consumptionValueMonthBefore > 0)
                            {
                                // Math.Round uses banker's rounding by default. For example, 201
                                // over 200 gives 100.5, which rounds to 100 and is reported as "la
                                // misma cantidad".
                                double percent = Math.Round(((consumptionValueCurrentMonth * 100) / consumptionValueMonthBefore));
                                if (percent > 100)
                                {
                                    // When the current value string is "0", the ratio is 0 and the
                                    // text is forced to 100%.
                                    if (lastMonthBeforeConsumption.ConsumoEnergia == "0" || lastConsumption.ConsumoEnergia == "0")
                                    {
                                        percent = 100;
                                    }
                                    else
                                    {
                                        percent = percent - 100;
                                    }
                                    msgIncreaseFinalMonthBefore = "un " + percent.ToString() + "% más";
                                    imgConsumptionIncreaseMonthBefore.SetImageResource(Resource.Drawable.ic_up_r);
                                }
                                else if (percent == 100)
                                {
                                    msgIncreaseFinalMonthBefore = "la misma cantidad";
                                    imgConsumptionIncreaseMonthBefore.SetImageResource(Resource.Drawable.ic_equal_r);
                                }
                                else
                                {
                                    if (lastMonthBeforeConsumption.ConsumoEnergia == "0" || lastConsumption.ConsumoEnergia == "0")
                                    {
                                        percent = 100;
                                    }
                                    else
                                    {
                                        percent = 100 - percent;
                                    }
                                    msgIncreaseFinalMonthBefore = "un " + percent.ToString() + "% menos";
                                    imgConsumptionIncreaseMonthBefore.SetImageResource(Resource.Drawable.ic_down_r);
                                }
                            }
                            else if (consumptionValueMonthBefore == 0 && consumptionValueCurrentMonth == 0)
                            {
                                msgIncreaseFinalMonthBefore = "la misma cantidad";
                                imgConsumptionIncreaseMonthBefore.SetImageResource(Resource.Drawable.ic_equal_r);
                            }
                            else
                            {
                                msgIncreaseFinalMonthBefore = "un 100% más";
                                imgConsumptionIncreaseMonthBefore.SetImageResource(Resource.Drawable.ic_up_r);
                            }

                            // Create string
                            SpannableStringBuilder str = new SpannableStringBuilder();
                            str.Append(msgStartIncrease);
                            // The span bounds are captured around the middle fragment, so only the
                            // "más/menos" phrase is bold.
                            var middleIncreaseMonthBeforeIndexStart = str.Length();
                            str.Append(msgIncreaseFinalMonthBefore);
                            var middleIncreaseMonthBeforeIndexEnd = str.Length();
                            str.Append(msgEndIncrease);

                            // ExclusiveExclusive keeps the bold style from spreading to text
                            // inserted later at either edge of the middle phrase.
                            str.SetSpan(new StyleSpan(TypefaceStyle.Bold), middleIncreaseMonthBeforeIndexStart, middleIncreaseMonthBeforeIndexEnd, SpanTypes.ExclusiveExclusive);
                            lblConsumptionIncreaseMonthBefore.TextFormatted = str;
                            addedItemIncreaseMonthBefore = true;
                        }

                        //MISMO MES AÑO ANTERIOR
                        ListaConsumoFaro lastYearMonthConsumption = supply.ListConsumptionFaro.ToList().Find(
                            item => item.Dia.Contains(sameMonthLastYear)
                            );

                        if (lastYearMonthConsumption != null)
                        {
                            string msgStartIncrease = "Este mes consumiste ";
                            string msgIncreaseFinalYearBefore;
                            // Substring(6) takes the text after the day and month part of Dia,
                            // meaning the year in a dd/MM/yyyy string.
                            string msgLastAndIncreaseYearBefore = " que el mismo mes del año " + lastYearMonthConsumption.Dia.Substring(6) + ".";

                            // Parsed the same way as the month-before value, with an empty value
                            // read as "0" and other bad text ending in the catch block.
                            double consumptionValueYearBefore = Convert.ToDouble(!String.IsNullOrEmpty(lastYearMonthConsumption.ConsumoEnergia) ? lastYearMonthConsumption.ConsumoEnergia : "0");
                            double consumptionValueCurrentMonth = Convert.ToDouble(!String.IsNullOrEmpty(lastConsumption.ConsumoEnergia) ? lastConsumption.ConsumoEnergia : "0");

                            if (consumptionValueYearBefore > 0)
                            {
                                // Current over year-earlier, with the same thresholds as the month
                                // comparison. For example, 90 over 120 gives 75, which becomes "un
                                // 25% menos".
                                double percent = Math.Round(((consumptionValueCurrentMonth * 100) / consumptionValueYearBefore));

                                if (percent > 100)
                                {
                                    if (lastYearMonthConsumption.ConsumoEnergia == "0" || lastConsumption.ConsumoEnergia == "0")
                                    {
                                        percent = 100;
                                    }
                                    else
                                    {
                                        percent = percent - 100;
                                    }
                                    msgIncreaseFinalYearBefore = "un " + percent.ToString() + "% más ";
                                    imgConsumptionIncreaseYearBefore.SetImageResource(Resource.Drawable.ic_up_r);
                                }
                                else if (percent == 100)
                                {
                                    msgIncreaseFinalYearBefore = "la misma cantidad ";
                                    imgConsumptionIncreaseYearBefore.SetImageResource(Resource.Drawable.ic_equal_r);
                                }
                                else
                                {
                                    if (lastYearMonthConsumption.ConsumoEnergia == "0" || lastConsumption.ConsumoEnergia == "0")
                                    {
                                        percent = 100;
                                    }
                                    else
                                    {
                                        percent = 100 - percent;
                                    }
                                    msgIncreaseFinalYearBefore = "un " + percent.ToString() + "% menos ";
                                    imgConsumptionIncreaseYearBefore.SetImageResource(Resource.Drawable.ic_down_r);
                                }
                            }
                            else if (consumptionValueYearBefore == 0 && consumptionValueCurrentMonth == 0)
                            {
                                msgIncreaseFinalYearBefore = "la misma cantidad ";
                                imgConsumptionIncreaseYearBefore.SetImageResource(Resource.Drawable.ic_equal_r);
                            }
                            else
                            {
                                msgIncreaseFinalYearBefore = "un 100% más ";
                                imgConsumptionIncreaseYearBefore.SetImageResource(Resource.Drawable.ic_up_r);
                            }

                            // Create string
                            SpannableStringBuilder str = new SpannableStringBuilder();
                            str.Append(msgStartIncrease);
                            var middleIncreaseYearBeforeIndexStart = str.Length();
                            str.Append(msgIncreaseFinalYearBefore);
                            var middleIncreaseYearBeforeIndexEnd = str.Length();
                            str.Append(msgLastAndIncreaseYearBefore);

                            str.SetSpan(new StyleSpan(TypefaceStyle.Bold), middleIncreaseYearBeforeIndexStart, middleIncreaseYearBeforeIndexEnd, SpanTypes.ExclusiveExclusive);
                            lblConsumptionIncreaseYearBefore.TextFormatted = str;
                            addedItemIncreaseYearBefore = true;
                        }

                        // A comparison row whose reference month is not found is hidden. The
                        // container is shown if at least one row was filled.
                        if (!addedItemIncreaseMonthBefore)
                        {
                            llConsumptionIncreaseMonthBefore.Visibility = ViewStates.Gone;
                        }
                        if (!addedItemIncreaseYearBefore)
                        {
                            llConsumptionIncreaseYearBefore.Visibility = ViewStates.Gone;
                        }
                        // If neither row was filled, the container keeps whatever visibility it
                        // already had. These rows are only ever hidden in this method, never set
                        // back to Visible.
                        if (addedItemIncreaseMonthBefore || addedItemIncreaseYearBefore)
                        {
                            llConsumptionIncrease.Visibility = ViewStates.Visible;
                        }

                        // Success state: chart and "see more" are shown, while the retry and
                        // loading panels are hidden.
                        llConsumptionBarGraphic.Visibility = ViewStates.Visible;
                        llConsumptionInfoRetryBarGraphic.Visibility = ViewStates.Gone;
                        llConsumptionInfoLottieBarGraphic.Visibility = ViewStates.Gone;
                        btnHomeConsumptionSeeMore.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        // A supply exists but has no consumption entries, so the retry panel is
                        // shown and the comparison container is hidden.
                        llConsumptionBarGraphic.Visibility = ViewStates.Gone;
                        llConsumptionInfoRetryBarGraphic.Visibility = ViewStates.Visible;
                        llConsumptionInfoLottieBarGraphic.Visibility = ViewStates.Gone;
                        btnHomeConsumptionSeeMore.Visibility = ViewStates.Gone;
                        llConsumptionIncrease.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    // No supply is stored. The visibilities match the no-entries branch.
                    llConsumptionBarGraphic.Visibility = ViewStates.Gone;
                    llConsumptionInfoRetryBarGraphic.Visibility = ViewStates.Visible;
                    llConsumptionInfoLottieBarGraphic.Visibility = ViewStates.Gone;
                    btnHomeConsumptionSeeMore.Visibility = ViewStates.Gone;
                    llConsumptionIncrease.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged. Bars, labels or a baseline set before the
                // throw stay in place, and the comparison container is left as it was.
                Console.WriteLine("Error to LoadBoxBarGraphic: {0}", e.Message);
                llConsumptionBarGraphic.Visibility = ViewStates.Gone;
                llConsumptionInfoRetryBarGraphic.Visibility = ViewStates.Visible;
                llConsumptionInfoLottieBarGraphic.Visibility = ViewStates.Gone;
                btnHomeConsumptionSeeMore.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The parameter named view shadows the field of the same name, so inside this method view
        /// is the bar, not the fragment callback.
        /// </summary>
        private void ShowItemsBar(View view, TextView tVConsumptionMonth, TextView tVConsumptionKwh, string consumption, int maxValue, int maxHeight, string formatDate)
        {
            int backgroundBarGraphic = Resource.Drawable.fondo_bar_graphic;

            view.Visibility = ViewStates.Visible;
            view.SetBackgroundResource(backgroundBarGraphic);

            // The new height is written into the bar's existing LayoutParameters object rather
            // than into a fresh one.
            ViewGroup.LayoutParams layoutParams = view.LayoutParameters;
            // Convert.ToInt32 throws on a non-integer value. The exception is caught in
            // ShowChartContent.
            layoutParams.Height = DpBarGraphicHeight(Convert.ToInt32(consumption), maxValue, maxHeight);

            tVConsumptionMonth.Visibility = ViewStates.Visible;
            tVConsumptionKwh.Visibility = ViewStates.Visible;

            // The month text is lower-cased first so that ToTitleCase, which leaves all-caps words
            // alone, capitalises only the first letter. For example, "MARZO" becomes "Marzo".
            tVConsumptionMonth.Text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(formatDate.ToLower());
            // The raw consumption string is shown with " kwh" appended, with no number formatting.
            tVConsumptionKwh.Text = consumption + " kwh";
        }

        /// <summary>
        /// Bar height proportional to the maximum, using integer division. For example, 150 kWh
        /// with a maximum of 300 and a height of 200 gives 100. A non-positive maximum yields 0.
        /// </summary>
        public static int DpBarGraphicHeight(int consumption, int maxvalue, int maxHeight)
        {
            int heigthDp = 0;
            if (maxvalue > 0)
            {
                // Multiplying before dividing keeps precision. Computed as 150 / 300 * 200, the
                // result would be 0 instead of 100. The product is an int, so in the default
                // unchecked context it wraps if it exceeds int.MaxValue.
                int resultDpInt = (consumption * maxHeight) / maxvalue;
                heigthDp = resultDpInt;
            }

            return heigthDp;
        }

        /// <summary>
        /// Dropping the view reference makes the ?. calls in the click handlers do nothing after
        /// destroy.
        /// </summary>
        public override void OnDestroy()
        {
            // Only the callback is released. The presenter and the view fields stay referenced.
            view = null;
        }
    }
}
