/*
 * Displays four dates taken from the starting Intent's extras under the keys readingDay,
 * deliveryDay, punctualPayment and suspension. Each date goes through ValidationUtility's general
 * date format before it is set on its text view. There is no presenter or network call: all of the
 * work runs synchronously in OnCreate. Back finishes the screen, and the bottom button returns to
 * the summary by clearing the stack down to HomeActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Calendar.SearchInvoicesCalendar
{
    /// <summary>
    /// Dates of the chosen month from the billing calendar: reading, delivery, due date and
    /// suspension, received as extras. Portrait only.
    /// </summary>
    [Activity(Label = "SearchInvoicesCalendarActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SearchInvoicesCalendarActivity : BaseActivity, ISearchInvoicesCalendarView
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;
        private TextView readingDayTextView;
        private TextView deliveryDayTextView;
        private TextView punctualPaymentDateTextView;
        private TextView suspensionDateTextView;
        /// <summary>
        /// The bottom button leads to the summary, unlike the toolbar back, which only finishes
        /// this screen.
        /// </summary>
        private Button backToResumeButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_search_invoices_calendar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            readingDayTextView = FindViewById<TextView>(Resource.Id.readingDayTextView);
            deliveryDayTextView = FindViewById<TextView>(Resource.Id.deliveryDayTextView);
            punctualPaymentDateTextView = FindViewById<TextView>(Resource.Id.punctualPaymentDateTextView);
            suspensionDateTextView = FindViewById<TextView>(Resource.Id.suspensionDateTextView);
            backToResumeButton = FindViewById<Button>(Resource.Id.backToResumeBtn);

            titleTextView.Text = GetString(Resource.String.invoices_calendar_title);
            backLinearLayout.Visibility = ViewStates.Visible;
            // Back needs no presenter here and simply finishes.
            backLinearLayout.Click += (sender, e) => NavigateBack();
            backToResumeButton.Click += (sender, e) => NavigateToResume();

            // The overlay is shown and hidden inside the same synchronous OnCreate call, so the
            // screen is never drawn with it in between.
            ShowLoading();
            // Extras are null when the activity is started without any. The null-conditional calls
            // then hand null to each setter, and the formatter decides what is displayed.
            Bundle extras = Intent.Extras;
            // These keys must match the ones the starting screen puts on the Intent. A missing key
            // yields null, just like missing extras.
            SetReadingDay(extras?.GetString("readingDay"));
            SetDeliveryDay(extras?.GetString("deliveryDay"));
            SetPunctualPaymentDate(extras?.GetString("punctualPayment"));
            SetSuspensionDate(extras?.GetString("suspension"));
            HideLoading();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Logged on every resume, not only on the first display.
            SendAnalyticsScreen(this, "Calendario Facturacion - Fechas");
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void SetReadingDay(string readingDay)
        {
            // All four setters use the same formatter, so every date on the screen shares one
            // display format.
            readingDayTextView.Text = ValidationUtility.FormatDateStringToGeneralFormatString(readingDay);
        }

        public void SetDeliveryDay(string deliveryDay)
        {
            deliveryDayTextView.Text = ValidationUtility.FormatDateStringToGeneralFormatString(deliveryDay);
        }

        public void SetPunctualPaymentDate(string punctualPayment)
        {
            punctualPaymentDateTextView.Text = ValidationUtility.FormatDateStringToGeneralFormatString(punctualPayment);
        }

        public void SetSuspensionDate(string suspension)
        {
            suspensionDateTextView.Text = ValidationUtility.FormatDateStringToGeneralFormatString(suspension);
        }

        public void NavigateBack()
        {
            Finish();
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop drops this screen and any others above an existing HomeActivity. Finish
            // also closes this screen explicitly.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }
    }
}
