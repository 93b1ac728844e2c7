/*
 * Connects the option cards of the resume screen to their targets. Receipts, payments, SOS and
 * calendar taps are passed to the host view through IResumeFragmentOptionsView, and the meter
 * reading tap goes to ResumeOtherOptionsPresenter. That presenter reports back through
 * IResumeMeterReadingView to show loading, show error dialogs, show a message, or start the meter
 * reading activity with the task response.
 */
using Android.Content;
using Android.Views;
using AndroidX.CardView.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection;
using QuavaTia.Droid.Modules.PrivateZone.Resume;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading;
using QuavaTia.Droid.Modules.PrivateZone.Resume.Resume;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public class ResumeOtherOptions : BaseView, IResumeMeterReadingView
    {
        #region properties
        /// <summary>
        /// The host fragment, cleared in OnDestroy; the tap handlers use ?. so taps after
        /// destruction do nothing.
        /// </summary>
        private IResumeFragmentOptionsView view;
        private CardView receiptCardView;
        private CardView optionPaymentCardView;
        private CardView optionSOSCardView;
        private CardView optionEnterReadingCardView;
        private CardView optionInvoicesCalendarCardView;

        private LoadingDialog loadingDialog;
        private GenericDialog genericDialog;
        private ResumeOtherOptionsPresenter presenter;
        private Context context;

        #endregion

        #region constructor
        public ResumeOtherOptions(View layoutView, IResumeFragmentOptionsView view)
        {
            this.view = view;
            // The widgets must be found before SetFieldsEvents attaches handlers to them, and
            // context must be set before SetUpDialogs because the loading dialog is built from it.
            FindViews(layoutView);
            SetFieldsEvents();
            presenter = new ResumeOtherOptionsPresenter(this);
            context = layoutView.Context;
            SetUpDialogs();
        }

        private void FindViews(View view)
        {
            receiptCardView = view.FindViewById<CardView>(Resource.Id.option_receipts_CardView);
            optionPaymentCardView = view.FindViewById<CardView>(Resource.Id.option_payment_Cardview);
            optionSOSCardView = view.FindViewById<CardView>(Resource.Id.option_SOS_CardView);
            optionEnterReadingCardView = view.FindViewById<CardView>(Resource.Id.option_resume_enter_reading_CardView);
            optionInvoicesCalendarCardView = view.FindViewById<CardView>(Resource.Id.option_invoices_calendar_CardView);
        }

        private void SetUpDialogs()
        {
            loadingDialog = new LoadingDialog(context);
        }

        private void SetFieldsEvents()
        {
            receiptCardView.Click += (a, b) =>
            {
                  
                this.view?.NavigateToPreviusReceipts();
            };

            optionPaymentCardView.Click += (a, b) =>
            {
                   
                this.view?.NavigateToPreviusPayment();
            };

            optionSOSCardView.Click += (a, b) =>
            {
                
                this.view?.NavigateToSOS();
            };

            optionEnterReadingCardView.Click += (a, b) =>
            {
               
                // Goes to the presenter and not to the host view, so it still runs after OnDestroy
                // has cleared the view.
                presenter.OnclickedMeterReadingOption();
            };
            optionInvoicesCalendarCardView.Click += (a, b) =>
            {
                
                this.view?.NavigateToCalendar();
            };

        }
        #endregion

        #region Other Options methods
        public void InitOtherOptions()
        {
        }

        #endregion

        public override void OnDestroy()
        {
            view = null;
        }

        #region loading methods
        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void ShowInternetError()
        {
            // Each error call builds a new dialog with its own text and stores it in
            // genericDialog, replacing the previous one.
            genericDialog = new GenericDialog(context, context.Resources.GetString(Resource.String.generic_no_internet_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            genericDialog = new GenericDialog(context, context.Resources.GetString(Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }
        #endregion

        #region Navigate to

        public void NavigateToMeterReading(Data.models.Response.SelfReading.GetALTasksResponse response, string tokenID)
        {
            // The task response is sent as JSON under "getAlTask" and the token under "tokenID",
            // and the activity is started from the layout's context, not the host view.
            var objetoResponse= Newtonsoft.Json.JsonConvert.SerializeObject(response);
            var intent = new Intent(context, typeof(MeterReading.MeterReadingActivity));
            intent.PutExtra("getAlTask", objetoResponse);
            intent.PutExtra("tokenID", tokenID);
            context.StartActivity(intent);
        }

        #endregion

        public void showOutBillyngMessage(string message)
        {
            genericDialog = new GenericDialog(context, message);
            genericDialog.ShowDialog();
        }
    }

}
