/*
 * Drives the debt card of the resume screen. It binds labels, buttons and five stacked panels from
 * a supplied layout, and sends taps either to the hosting fragment interface or to a
 * ResumeInfoDebtsPresenter it creates with itself as the view. Its Show methods each make one
 * panel visible. The period label is built by lastConsumption, which reads the first
 * SupplyPrincipal stored in Realm and picks the newest year that has consumption entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.App;
using AndroidX.ViewPager.Widget;
using AndroidX.Fragment.App;
using Bussiness.Base;
using Data.models.Home;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Response.Supply.Retrive;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Home;
using QuavaTia.Droid.Modules.PrivateZone.Resume.Resume;
using QuavaTia.Droid.Modules.PublicZone;
using Google.Android.Material.Tabs;
using Plugin.Connectivity;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    public class ResumeInfoDebts : BaseView, IResumeInfoDebtsView
    {
        /// <summary>
        /// Consumption entries of the newest year that has any. This is replaced on every
        /// lastConsumption call, and its first entry is what the period label shows.
        /// </summary>
        private List<ListaConsumoFaro> CurrentYearPresentation;
        private readonly Context context;
        /// <summary>
        /// Callbacks into the hosting fragment. This is cleared by OnDestroy, which is why every
        /// handler calls it with ?., so navigation taps after destroy do nothing.
        /// </summary>
        IResumeFragmentInfoDebts view;
        private readonly ResumeInfoDebtsPresenter presenter;
        /// <summary>
        /// A new instance is created on each See Invoice tap, so this only holds the one from the
        /// latest tap.
        /// </summary>
        private AppReviewAndroid appReviewAndroid;

        // Panels
        private LinearLayout llHomeConsumptionBackgroundDebtdetail,
        llHomeConsumptionInfoDebtSupply, paymentInProgressView,
        llHomeConsumptionExpRate, llHomeConsumptionInfoRetryDebtSupply, llHomeConsumptionInfoLottieDebtSupply,
        llHomeConsumptionInfoNotDebtSupply;

        // Button Payment Debt
        private Button paymentUpdateButton;

        // Textview
        private TextView lblHomeConsumptionBalance,
        lblHomeConsumptionAumount, lblHomeConsumptionPeriod, lblHomeConsumptionDebtInfo,
        lblHomeConsumptionDateExpiration, lblHomeConsumptionNotDebt;

        // Imageview
        private ImageView imgHomeConsumptionPreviousDebt;

        // Button Pay
        private Button btnHomeConsumptionBtnPay,
        btnHomeConsumptionBtnRetryDebts,
        btnHomeConsumptionBtnGoToPayments,
        btnHomeConsumptionSeeInvoice,
        btnHomeConsumptionOpenInvoice;

        private object supplyPrincipal = null;
        private object getHistoricalConsumptionResponse = null;

        /// <summary>
        /// Order matters: FindViews must run before SetFieldsEvents, or the Click subscriptions
        /// would hit null buttons. The presenter is created last, but the handlers read
        /// this.presenter only when tapped, so they still reach it.
        /// </summary>
        public ResumeInfoDebts(Context context, View layoutView, IResumeFragmentInfoDebts view)
        {
            this.context = context;
            this.view = view;
            FindViews(layoutView);
            SetFieldsEvents();
            presenter = new ResumeInfoDebtsPresenter(this);
        }
        private void FindViews(View view)
        {
            this.llHomeConsumptionBackgroundDebtdetail = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionBackgroundDebtdetail);
            this.llHomeConsumptionInfoDebtSupply = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionInfoDebtSupply);
            this.paymentInProgressView = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionPaymentInProgressDebtSupply);
            this.paymentUpdateButton = view.FindViewById<Button>(Resource.Id.btnPaymentUpdateDebt);
            this.llHomeConsumptionExpRate = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionExpRate);
            this.llHomeConsumptionInfoRetryDebtSupply = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionInfoRetryDebtSupply);
            this.llHomeConsumptionInfoLottieDebtSupply = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionInfoLottieDebtSupply);
            this.llHomeConsumptionInfoNotDebtSupply = view.FindViewById<LinearLayout>(Resource.Id.llHomeConsumptionInfoNotDebtSupply);
            this.lblHomeConsumptionBalance = view.FindViewById<TextView>(Resource.Id.lblHomeConsumptionBalance);
            this.lblHomeConsumptionAumount = view.FindViewById<TextView>(Resource.Id.lblHomeConsumptionAumount);
            this.lblHomeConsumptionPeriod = view.FindViewById<TextView>(Resource.Id.lblHomeConsumptionPeriod);
            this.lblHomeConsumptionDebtInfo = view.FindViewById<TextView>(Resource.Id.lblHomeConsumptionDebtInfo);
            this.lblHomeConsumptionDateExpiration = view.FindViewById<TextView>(Resource.Id.lblHomeConsumptionDateExpiration);
            this.lblHomeConsumptionNotDebt = view.FindViewById<TextView>(Resource.Id.lblHomeConsumptionNotDebt);
            this.imgHomeConsumptionPreviousDebt = view.FindViewById<ImageView>(Resource.Id.imgHomeConsumptionPreviousDebt);
            this.btnHomeConsumptionSeeInvoice = view.FindViewById<Button>(Resource.Id.btnHomeConsumptionSeeInvoice);
            this.btnHomeConsumptionOpenInvoice = view.FindViewById<Button>(Resource.Id.btnHomeConsumptionOpenInvoice);
            this.btnHomeConsumptionBtnPay = view.FindViewById<Button>(Resource.Id.btnHomeConsumptionBtnPay);
            this.btnHomeConsumptionBtnRetryDebts = view.FindViewById<Button>(Resource.Id.btnHomeConsumptionBtnRetryDebts);
            this.btnHomeConsumptionBtnGoToPayments = view.FindViewById<Button>(Resource.Id.btnHomeConsumptionBtnGoToPayments);
        }

        private void SetFieldsEvents()
        {
            // Pay, go-to-payments and both invoice buttons forward to the host. Retry and
            // payment-update both ask the presenter to fetch debts again.
            this.btnHomeConsumptionBtnPay.Click += (a, b) =>
            {
                view?.NavigateToPayment();
            };
            this.btnHomeConsumptionBtnRetryDebts.Click += (a, b) =>
            {
                this.presenter.getDebts();
            };
            this.paymentUpdateButton.Click += (a, b) =>
            {
                this.presenter.getDebts();
            };

            this.btnHomeConsumptionBtnGoToPayments.Click += (a, b) =>
            {
                view?.NavigateToHistoricalPayment();
            };
            // The review request is launched before the browser is opened for the invoice. The
            // argument 20 is passed through unchanged.
            this.btnHomeConsumptionSeeInvoice.Click += (a, b) =>
            {
                this.appReviewAndroid = new AppReviewAndroid();
                this.appReviewAndroid.LaunchReview(20);

                view?.OpenBrowserInvoice();
            };
            this.btnHomeConsumptionOpenInvoice.Click += (a, b) =>
            {
                view?.OpenInvoice();
            };
        }

        /// <summary>
        /// Starts the presenter's local-data load. InitResumeInfoDebtsInitial below only switches
        /// to the loading panel and loads nothing.
        /// </summary>
        public void InitResumeInfoDebts()
        {
            presenter.GetLocalData();
        }

        public void InitResumeInfoDebtsInitial()
        {
            ShowLoading();
        }

        /// <summary>
        /// Error state: only the retry panel is visible, and its button calls presenter.getDebts.
        /// </summary>
        public void ShowErrorDebt()
        {
            paymentInProgressView.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoNotDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoRetryDebtSupply.Visibility = ViewStates.Visible;
            llHomeConsumptionInfoLottieDebtSupply.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Loading state: only the animation panel is visible, and all the others are gone.
        /// </summary>
        public void ShowLoading()
        {
            paymentInProgressView.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoNotDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoRetryDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoLottieDebtSupply.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Fills the debt panel and then shows it alone. The period text is the lastConsumption
        /// value, a space and a resource suffix. Any exception (for example a null
        /// informationSupply or an unparsable date) is logged and swallowed. In that case the
        /// labels may be partly filled while the panel visibility stays as it was.
        /// </summary>
        public void ShowDebt(string text, ListaInformacionSuministroFaro informationSupply)
        {
            try
            {
                this.lblHomeConsumptionBalance.Text = text;
                this.lblHomeConsumptionAumount.Text = Common.functions.ValidationUtility.ReturnFormattedAmountWithSymbols(informationSupply.TotalBalance.ToString());
                // TextView.TextSize is set in scaled pixels, so both labels are 15sp.
                lblHomeConsumptionAumount.TextSize = 15f;
                this.lblHomeConsumptionPeriod.Text = this.lastConsumption() + " " + context.Resources.GetString(Resource.String.resume_chart_amount_par);
                lblHomeConsumptionPeriod.TextSize = 15f;
                this.lblHomeConsumptionDebtInfo.Text = context.Resources.GetString(Resource.String.resume_chart_debt_detail) + " " + Common.functions.ValidationUtility.FormatDateToStringOnlyDaysAndMonths(Common.functions.ValidationUtility.FormatStringToDate(informationSupply.FechaInicialUltimoPeriodo)) + " - " + Common.functions.ValidationUtility.FormatDateToStringOnlyDaysAndMonths(Common.functions.ValidationUtility.FormatStringToDate(informationSupply.FechaFinalUltimoPeriodo));
                // The two due dates get the literal prefixes "1era" and "2da", and each date is
                // reduced to day and month.
                this.lblHomeConsumptionDateExpiration.Text = context.Resources.GetString(Resource.String.resume_chart_debt_expiration) + " 1era " + Common.functions.ValidationUtility.FormatDateToStringOnlyDaysAndMonths(Common.functions.ValidationUtility.FormatStringToDate(informationSupply.FechaPrimerVencimiento)) + " - 2da " + Common.functions.ValidationUtility.FormatDateToStringOnlyDaysAndMonths(Common.functions.ValidationUtility.FormatStringToDate(informationSupply.FechaSegundoVencimiento));
                this.paymentInProgressView.Visibility = ViewStates.Gone;
                this.llHomeConsumptionInfoDebtSupply.Visibility = ViewStates.Visible;
                this.llHomeConsumptionInfoNotDebtSupply.Visibility = ViewStates.Gone;
                this.llHomeConsumptionInfoRetryDebtSupply.Visibility = ViewStates.Gone;
                this.llHomeConsumptionInfoLottieDebtSupply.Visibility = ViewStates.Gone;
            }
            catch (Exception error)
            {
                System.Console.WriteLine("Exception - ShowDebt: " + error.ToString());
            }
        }

        /// <summary>
        /// Resource-string lookups that let the presenter get localized text without a Context.
        /// </summary>
        public string GetAmountPeriod() => context.Resources.GetString(Resource.String.resume_chart_debt_amount);

        public string GetOutstandingBalance() => context.Resources.GetString(Resource.String.resume_chart_outstanding_balance);

        /// <summary>
        /// Shows the no-debt panel with the given title. paymentInProgressView is not touched here,
        /// so it keeps its current visibility.
        /// </summary>
        public void ShowNoDebt(string title)
        {
            lblHomeConsumptionNotDebt.Text = title;
            llHomeConsumptionInfoDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoNotDebtSupply.Visibility = ViewStates.Visible;
            llHomeConsumptionInfoRetryDebtSupply.Visibility = ViewStates.Gone;
            llHomeConsumptionInfoLottieDebtSupply.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Joins the localized title, the last payment date (day and month only) and the payment
        /// place with single spaces, in that order.
        /// </summary>
        public string GetNoDebtTitle(string paymentPlace, string dateLastPayment)
        {
            return context.Resources.GetString(Resource.String.resume_chart_no_debt_title) + " " +
                   Common.functions.ValidationUtility.FormatDateToStringOnlyDaysAndMonths(
                       Common.functions.ValidationUtility.FormatStringToDate(dateLastPayment)) + " " +
                   paymentPlace;
        }

        /// <summary>
        /// The presenter is released first, then the host reference. After this the buttons stay
        /// wired, but host navigation calls become no-ops.
        /// </summary>
        public override void OnDestroy()
        {
            presenter.OnDestroy();
            view = null;
        }

        /// <summary>
        /// Returns the formatted energy value of the first entry in the newest year that has
        /// entries. Any exception returns "0": no stored supply, a null history, a Year that is not
        /// an integer, or no qualifying year, where the empty list makes index 0 throw.
        /// </summary>
        public string lastConsumption()
        {
            var supply = Common.functions.DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            try
            {
                HistoricalConsumptionsFaro historicalConsumptionsFaro = supply.ListHistoricalConsumptionsFaro;
                IList<HistoricalConsumptionsByYearFaro> historialByYear = historicalConsumptionsFaro.HistoricalByYear;
                // Starts at 0, so only years parsed as greater than 0 can be chosen.
                int lastDate = 0;
                List<ListaConsumoFaro> list = new List<ListaConsumoFaro>();
                foreach(HistoricalConsumptionsByYearFaro item in historialByYear)
                {
                    bool listConsumptionHasItem = item.ListConsumption.Any();
                    // Example: Year "2022" with 3 entries and "2023" with none gives 2022, because
                    // 2023 fails the Any check. Years with equal values keep the first one seen.
                    if (int.Parse(item.Year) > lastDate && listConsumptionHasItem)
                    {
                        lastDate = int.Parse(item.Year);
                        list = item.ListConsumption.ToList();
                    }
                }

                CurrentYearPresentation = list;

                if (CurrentYearPresentation != null)
                {
                    // Uses element 0 of the chosen year as stored. No sorting is done inside the
                    // year.
                    string value = CurrentYearPresentation[0].ConsumoEnergia;
                    return Common.functions.ValidationUtility.FormattedAmount(value);
                }
            }
            catch
            {
                return "0";
            }

            return "error";
        }
    }
}
