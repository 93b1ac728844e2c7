/*
 * Drives the request step of the due-date extension as a fragment of GenerateAtsActivity. It reads
 * the due date, supply and debt from the activity's GenerateAtsPresenter and fills a spinner from
 * the ats_new_date_options array. On confirmation it asks its own AtsProcessPresenter to gather
 * the data and create the request. The getters and callbacks below implement IAtsProcessView, and
 * the send, loading and error methods forward to the activity. Only StoreCaseNumber sets
 * caseNumber, so SendToApprove passes null unless that call ran first.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsProcess
{
    /// <summary>
    /// Request step of the due-date extension: the current due date, the choice of how many days
    /// to extend it ("Plazo: N") and the confirmation, which files the case and the extension.
    /// </summary>
    public class AtsProcessFragment : BaseFragment, IAtsProcessView
    {
        /// <summary>
        /// Both the initial and the new date use this form with the invariant culture, so the
        /// result does not depend on the device locale.
        /// </summary>
        private const string DATE_FORMAT = "yyyy-MM-dd";

        private AtsProcessPresenter presenter;
        /// <summary>
        /// This is shared with the activity and not created here. It is null when the host is not
        /// an IGenerateAtsActivityView, and the getters below then return null, or "0" for the
        /// debt.
        /// </summary>
        private GenerateAtsPresenter generateAtsPresenter;

        private TextView paymentDateTextView;
        private TextView totalDebtTextView;
        private Spinner newDateSpinner;
        private Button agreeButton;
        private Button cancelButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_ats_process;

        public override void FindViews(View view)
        {
            paymentDateTextView = view.FindViewById<TextView>(Resource.Id.ats_payment_date);
            totalDebtTextView = view.FindViewById<TextView>(Resource.Id.atsTotalDebtTextView);
            newDateSpinner = view.FindViewById<Spinner>(Resource.Id.atsNewDateSpinner);
            agreeButton = view.FindViewById<Button>(Resource.Id.button_agree_ats);
            cancelButton = view.FindViewById<Button>(Resource.Id.button_cancel_ats);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter exists only once OnViewCreated has run; OnDestroy allows for it being
            // null.
            presenter = new AtsProcessPresenter(this);
            generateAtsPresenter = (Activity as IGenerateAtsActivityView)?.GetGenerateAtsPresenter();

            // The due date comes from the activity's eligibility check, which ran before this
            // fragment was shown.
            paymentDateTextView.Text = ValidationUtility.FormatDateStringToGeneralFormatString(generateAtsPresenter?.DueDate);
            totalDebtTextView.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(GetSupplyDebt());
            // GetNewDate reads the number of days from the selected text, so an entry that does
            // not end in ": " and digits adds no days.
            var adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, Resources.GetStringArray(Resource.Array.ats_new_date_options));
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            newDateSpinner.Adapter = adapter;

            agreeButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Ampliación de fecha de pago", "Tap", "Solicitar");
                // On every tap, GetData runs before the creation call, in this order.
                presenter.GetData();
                presenter.OnClickedCreateAtsAsync();
            };
            cancelButton.Click += (sender, e) => presenter.OnClickedReturnToResume();
        }

        public void DoBack()
        {
            // Back is left to the host activity's own back handling.
            Activity.OnBackPressed();
        }

        public string GetSupplyNumber() => generateAtsPresenter?.SupplyNumber;

        public string GetAddress() => generateAtsPresenter?.Address;

        /// <summary>
        /// With no shared presenter or no debt loaded, the amount is formatted from "0".
        /// </summary>
        public string GetSupplyDebt() => generateAtsPresenter?.TotalDebt ?? "0";

        public string GetInitialDate()
        {
            return ValidationUtility.FormatStringToDate(generateAtsPresenter?.DueDate).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The chosen option reads "Plazo: N"; the new date is the due date plus N days.
        /// </summary>
        public string GetNewDate()
        {
            // The pattern takes the digits after ": " at the very end of the text, so "Plazo: 30"
            // yields "30". A null selection is matched as an empty string.
            Match match = Regex.Match(GetNewDateDescription() ?? string.Empty, @"\:\s([0-9]+)$");
            // With no match the count is zero days, so the new date equals the due date.
            int days = match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
            DateTime dueDate = ValidationUtility.FormatStringToDate(generateAtsPresenter?.DueDate);
            // Choosing 30 days moves the due date 30 calendar days ahead; AddDays carries the
            // change across month and year ends.
            return dueDate.AddDays(days).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        public string GetNewDateDescription() => newDateSpinner.SelectedItem?.ToString();

        public void SendToResume()
        {
            (Activity as GenerateAtsActivity)?.NavigateToResume();
        }

        /// <summary>
        /// The confirmation e-mail goes out once the extension is accepted.
        /// </summary>
        public async void SendToApprove()
        {
            (Activity as GenerateAtsActivity)?.ShowApproved(caseNumber, GetNewDate());
            // The approved step is shown before the mail is awaited, so the user does not wait on
            // the mail.
            await presenter.SendMail();
        }

        public void SendToDissaprove()
        {
            (Activity as GenerateAtsActivity)?.ShowDisapproved();
        }

        public void ShowLoading()
        {
            (Activity as IGenerateAtsActivityView)?.ShowLoading();
        }

        public void HideLoading()
        {
            (Activity as IGenerateAtsActivityView)?.HideLoading();
        }

        public void ShowError()
        {
            (Activity as IGenerateAtsActivityView)?.ShowError();
        }

        /// <summary>
        /// This is only set by StoreCaseNumber and stays null until then.
        /// </summary>
        private string caseNumber;

        public void StoreCaseNumber(string caseNumber)
        {
            this.caseNumber = caseNumber;
        }

        public override void OnDestroy()
        {
            // The presenter is null if the view was never created.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
