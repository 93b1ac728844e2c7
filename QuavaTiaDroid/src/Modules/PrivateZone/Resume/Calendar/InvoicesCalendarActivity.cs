/*
 * Shows the invoicing-calendar screen: a header with the principal supply's address and client
 * number, a month spinner and a search button, with every user action handed to
 * InvoicesCalendarPresenter. The presenter calls back through the IInvoicesCalendarView methods
 * here to toggle the loading panel, enable or disable the search button, swap in one of three
 * status panels, or open the search-results screen. The selected spinner entry is turned into a
 * two-digit month string stored in a field and read back through SetMount. Almost every method
 * catches its own exceptions and writes them to the console, so a failed step is logged and the
 * screen stays open.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Invoice.Retrieve;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.App.Utils;
using QuavaTia.Droid.Modules.Analytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply;
using QuavaTia.Droid.Modules.PrivateZone.Resume.Calendar.SearchInvoicesCalendar;
using QuavaTia.Droid.Modules.Utils;
using FR.Ganfra.Materialspinner;
using System;
using System.Globalization;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Calendar
{
    /// <summary>
    /// Portrait only; because orientation and screen-size changes are declared as handled, the
    /// activity is not recreated on rotation, so the spinner selection and fields survive.
    /// </summary>
    [Android.App.Activity(Label = "InvoicesCalendarActivity", Theme = "@style/AppTheme", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize), ScreenOrientation = ScreenOrientation.Portrait)]
    public class InvoicesCalendarActivity : BaseActivity, IInvoicesCalendarView
    {
        /// <summary>
        /// Assigned near the end of OnCreate, after the click handlers are attached; the lambdas
        /// read this field only when an event fires, so they see the assigned presenter as long as
        /// no event fires during OnCreate.
        /// </summary>
        private InvoicesCalendarPresenter presenter;

        private Button buttonSearchCalendar;
        private Button retryButton;
        private Button notConnectionRetryButton;
        private Button addSupplyButton;

        private LinearLayout backLinearLayout;
        private LinearLayout searchDateCalendarLinearLayout;
        private LinearLayout notConnectionLinearLayout;
        private LinearLayout retryErrorLinearLayout;
        private LinearLayout notSupplyLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        /// <summary>
        /// The status panel (no connection, retry error or no supply) shown most recently; null
        /// until the first one is shown, and used by HideCurrentView so only one panel stays
        /// visible.
        /// </summary>
        private View currentView;

        private TextView address;
        private TextView clientNumber;
        private TextView titleTextView;

        private MaterialSpinner MounthSpinner;
        /// <summary>
        /// Static, so it is shared by every instance, but UpdateReasonValue reloads it from
        /// resources on each call before comparing against it.
        /// </summary>
        private static string[] mounthArray;
        /// <summary>
        /// Month chosen in the spinner as "01" to "12", or an empty string for the first spinner
        /// entry; null until UpdateReasonValue finds a match.
        /// </summary>
        private string mounth;
        private LoadingDialog loadingDialog;
        private AppReviewAndroid appReviewAndroid;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_invoices_calendar;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Xamarin.Essentials needs this initialisation before its APIs are used;
            // OnRequestPermissionsResult below completes the pairing.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            // The layout must be inflated before FindViews can look anything up, and FindViews
            // must run before the setup calls below because they all dereference the found views.
            SetContentView(ProvideLayoutId());
            FindViews();
            SetToolbar();
            LoadToolbar();
            // Unlike the other setup steps, the Realm query inside this call sits outside its try
            // block, so a Realm failure propagates out of OnCreate.
            SetSupplyContent();
            SetFieldsEvents();
            loadingDialog = new LoadingDialog(this);
            presenter = new InvoicesCalendarPresenter(this);
            appReviewAndroid = new AppReviewAndroid();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Passes permission results to Xamarin.Essentials so any permission request it started
            // can finish.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on every resume, including when returning from the search or add-supply
            // screens.
            this.SendAnalyticsScreen(this, "Calendario Facturacion");
        }

        private void FindViews()
        {
            // A failed lookup is only logged; any field not yet assigned stays null, and later
            // methods that use it catch the resulting exception in their own try blocks.
            try
            {
                this.titleTextView = this.FindViewById<TextView>(Resource.Id.tv_title_appbar);
                this.address = this.FindViewById<TextView>(Resource.Id.tv_address_supply_principal);
                this.clientNumber = this.FindViewById<TextView>(Resource.Id.tv_client_number_suppl_principal);
                this.backLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.item_appbar_goback);
                this.searchDateCalendarLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.ll_day_calendar);
                this.buttonSearchCalendar = this.FindViewById<Button>(Resource.Id.consult_calendar);
                this.retryButton = this.FindViewById<Button>(Resource.Id.btn_invoice_ibco_error_retry);
                this.notConnectionRetryButton = this.FindViewById<Button>(Resource.Id.btn_invoice_ibco_cp_error_retry);
                this.addSupplyButton = this.FindViewById<Button>(Resource.Id.btn_invoice_ibco_cp);
                this.MounthSpinner = this.FindViewById<MaterialSpinner>(Resource.Id.spinner_mounth);
                this.loadingRedLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.view_loading_red);
                this.notConnectionLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.view_invoice_ibco_cp);
                this.notSupplyLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.view_invoice_ibco_ns);
                this.retryErrorLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.view_invoice_ibco_error);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("FindViews Exception : " + ex.Message);
            }
        }

        private void SetFieldsEvents()
        {
            try
            {
                // The adapter is attached before the ItemSelected handler so setting it does not
                // go through the handler below.
                SetDocumentTypeSpinnerAdapter();

                this.backLinearLayout.Click += (a, b) =>
                {
                    this.presenter.OnClickedBackButton();
                };

                this.buttonSearchCalendar.Click += (a, b) =>
                {
                    this.presenter.OnClickedSearch();
                };

                this.MounthSpinner.ItemSelected += (a, b) =>
                {
                    // The spinner only notifies the presenter; reading the selection and updating
                    // the month happen through the view methods the presenter calls.
                    this.presenter.OnReasonTypeChanged();
                };

                // Both retry buttons share Retry, which clears all status panels and asks the
                // presenter to reload.
                notConnectionRetryButton.Click += (a, b) =>
                {
                    this.Retry();
                };

                retryButton.Click += (a, b) =>
                {
                    this.Retry();
                };

                addSupplyButton.Click += (a, b) =>
                {
                    // AddSupplyActivity is started on top of this screen, which is not finished,
                    // so going back returns here.
                    Intent AddSupplyIntent = new Intent(this, typeof(AddSupplyActivity));
                    StartActivity(AddSupplyIntent);
                };
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("SetFieldsEvents Exception : " + ex.Message);
            }


        }

        private void LoadToolbar()
        {
            try
            {
                // The back area is made visible explicitly, so its visibility does not depend on
                // the layout default.
                backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("LoadToolbar Exception : " + ex.Message);
            }
        }

        private void SetToolbar()
        {
            try
            {
                titleTextView.Text = GetString(Resource.String.invoice_calendar_appbar);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("SetToolbar Exception : " + ex.Message);
            }
        }

        private void SetSupplyContent()
        {
            // Takes the first SupplyPrincipal stored in Realm; when there is none, the header
            // texts keep their layout values.
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            try
            {
                if (supplyPrincipal != null)
                {
                    // Example: Direccion "CALLE 10 NO. 5 " becomes "CALLE 10 NO 5" with the
                    // municipality code appended after ", ", then it is lowercased and title-cased
                    // to "Calle 10 No 5, " followed by the code.
                    var addressSupplyPrincipalWithCode = supplyPrincipal.Direccion.Replace(".", "").Trim() + ", " + supplyPrincipal.CodigoMunicipio;
                    address.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(addressSupplyPrincipalWithCode.ToLower());
                    // The check digit shown after the hyphen is computed from CodigoSuministro by
                    // ValidationUtility.AddCheckDigitCol.
                    clientNumber.Text = "Nº de cliente " + supplyPrincipal.CodigoSuministro + "-" + Common.functions.ValidationUtility.AddCheckDigitCol(supplyPrincipal.CodigoSuministro);
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine("SetSupplyContent Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Called by the presenter for the back action: it logs the tap, awaits the in-app review
        /// flow and only then closes the screen; if anything throws, the exception is logged and
        /// Finish is skipped.
        /// </summary>
        public async void NavigateBack()
        {
            try
            {
                SendAnalyticsEvent("Calendario_Facturacion", "Tap", "Atrás");
                await appReviewAndroid.InAppReview().ConfigureAwait(false);
                Finish();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("NavigateBack Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Only the first entry of ListaFechas is used; if Body is null or the list is empty, the
        /// exception is caught and logged and no navigation happens.
        /// </summary>
        public void NavigateToSearchInvoicesCalendar(GetCalendarResponse body)
        {
            try
            {
                Intent intent = new Intent(this, typeof(SearchInvoicesCalendarActivity));
                SendAnalyticsEvent("Calendario_Facturacion", "Tap", "Consultar fechas de facturación");
                intent.PutExtra("readingDay", body.Body.ListaFechas[0].FechaLectura);
                intent.PutExtra("deliveryDay", body.Body.ListaFechas[0].FechaReparto);
                intent.PutExtra("punctualPayment", body.Body.ListaFechas[0].FechaLimitePago);
                intent.PutExtra("suspension", body.Body.ListaFechas[0].FechaSuspension);
                // With ClearTop, if a SearchInvoicesCalendarActivity is already in the task, the
                // activities above it are cleared.
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("NavigateToSearchInvoicesCalendar Exception : " + ex.Message);
            }
        }

        private void SetDocumentTypeSpinnerAdapter()
        {
            try
            {
                // This is the same array UpdateReasonValue compares against, so spinner positions
                // line up with the indexes used there.
                string[] reasonTypeArray = Resources.GetStringArray(Resource.Array.mounth_arrays_Calendar);
                ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Resource.Layout.spinner_item_supply_removal, reasonTypeArray);
                adapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_item_supply_removal);
                this.MounthSpinner.Adapter = adapter;
                this.MounthSpinner.SetPaddingSafe(0, 0, 0, 0);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("SetDocumentTypeSpinnerAdapter - Exception : " + ex.ToString());
            }
        }

        public string GetReasonType()
        {
            try
            {
                // If nothing is selected, SelectedItem is null and the caught exception makes this
                // return an empty string.
                return this.MounthSpinner.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("GetReasonType - Exception : " + ex.ToString());
                return string.Empty;
            }
        }

        public string GetSpinnerHint()
        {
            try
            {
                return GetString(Resource.String.general_date_text);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("GetSpinnerHint - Exception : " + ex.ToString());
                return string.Empty;
            }
        }

        public void EnableNextButton()
        {
            try
            {
                // The enabled flag, background and text colour are changed together so the button
                // always looks like its state; DisableNextButton mirrors this.
                buttonSearchCalendar.Enabled = true;
                buttonSearchCalendar.Background = GetDrawable(Resource.Drawable.button_solid_blue);
                buttonSearchCalendar.SetTextColor(GetColorStateList(Resource.Color.whiteColor));
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("EnableNextButton - Exception : " + ex.ToString());
            }
        }

        public void DisableNextButton()
        {
            try
            {
                buttonSearchCalendar.Enabled = false;
                buttonSearchCalendar.Background = GetDrawable(Resource.Drawable.background_button_next_disabled);
                buttonSearchCalendar.SetTextColor(GetColorStateList(Resource.Color.blackColor_54));
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("DisableNextButton - Exception : " + ex.ToString());
            }
        }

        public void UpdateReasonValue()
        {
            try
            {
                // The selected text is matched against each entry in turn. Every if is separate,
                // so when two entries have the same text the later index wins, and when none match
                // the field keeps its previous value. If the array has fewer than 13 entries, the
                // first out-of-range index throws after any earlier match has already been stored,
                // and the exception is logged.
                mounthArray = Resources.GetStringArray(Resource.Array.mounth_arrays_Calendar);
                string stringValue = this.MounthSpinner.SelectedItem.ToString();

                if (stringValue == mounthArray[0])
                {
                    // Index 0 gives an empty month.
                    mounth = string.Empty;
                }
                if(stringValue == mounthArray[1])
                {
                    // The int 0 plus the string "1" is a string concatenation, giving "01";
                    // indexes 2 to 9 give "02" to "09" the same way.
                    mounth = 0 + 1.ToString();
                }
                if (stringValue == mounthArray[2])
                {
                    mounth = 0 + 2.ToString();
                }
                if (stringValue == mounthArray[3])
                {
                    mounth = 0 + 3.ToString();
                }
                if (stringValue == mounthArray[4])
                {
                    mounth = 0 + 4.ToString();
                }
                if (stringValue == mounthArray[5])
                {
                    mounth = 0 + 5.ToString();
                }
                if (stringValue == mounthArray[6])
                {
                    mounth = 0 + 6.ToString();
                }
                if (stringValue == mounthArray[7])
                {
                    mounth = 0 + 7.ToString();
                }
                if (stringValue == mounthArray[8])
                {
                    mounth = 0 + 8.ToString();
                }
                if (stringValue == mounthArray[9])
                {
                    mounth = 0 + 9.ToString();
                }
                if (stringValue == mounthArray[10])
                {
                    // Indexes 10 to 12 already have two digits, so no zero is prepended.
                    mounth = 10.ToString();
                }
                if (stringValue == mounthArray[11])
                {
                    mounth = 11.ToString();
                }
                if (stringValue == mounthArray[12])
                {
                    mounth = 12.ToString();
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("UpdateReasonValue - Exception : " + ex.ToString());
            }
        }

        public void ShowLoading()
        {
            try
            {
                // Loading is shown with an inline layout, not with the LoadingDialog field.
                loadingRedLinearLayout.Visibility = Android.Views.ViewStates.Visible;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ShowLoading - Exception : " + ex.ToString());
            }
        }

        public void HideLoading()
        {
            try
            {
                loadingRedLinearLayout.Visibility = Android.Views.ViewStates.Gone;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("HideLoading - Exception : " + ex.ToString());
            }
        }

        public string SetMount()
        {
            try
            {
                // Returns null if UpdateReasonValue has not yet found a match.
                return mounth;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("SetMount - Exception : " + ex.ToString());
                return string.Empty;
            }
        }

        public void ShowNotConnection()
        {
            try
            {
                // The new panel is shown first, then the previous one is hidden, then it is
                // recorded; showing the same panel twice leaves it visible because HideCurrentView
                // skips it.
                notConnectionLinearLayout.Visibility = Android.Views.ViewStates.Visible;
                HideCurrentView(notConnectionLinearLayout);
                currentView = notConnectionLinearLayout;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ShowNotConnection - Exception : " + ex.ToString());
            }
        }

        public void ShowRetryError()
        {
            try
            {
                retryErrorLinearLayout.Visibility = Android.Views.ViewStates.Visible;
                HideCurrentView(retryErrorLinearLayout);
                currentView = retryErrorLinearLayout;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ShowRetryError - Exception : " + ex.ToString());
            }
        }

        public void ShowNotSupply()
        {
            try
            {
                notSupplyLinearLayout.Visibility = Android.Views.ViewStates.Visible;
                HideCurrentView(notSupplyLinearLayout);
                currentView = notSupplyLinearLayout;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ShowNotSupply - Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Hides the previously recorded panel unless it is null or the same view that is now being
        /// shown.
        /// </summary>
        private void HideCurrentView(View newView)
        {
            try
            {
                if (currentView != null)
                {
                    if (newView != currentView)
                    {
                        currentView.Visibility = Android.Views.ViewStates.Gone;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("HideCurrentView - Exception : " + ex.ToString());
            }
        }

        public void ShowErrorMessage(string message)
        {
            try
            {
                ValidationAndroid.ShowErrorMessage(message, this);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ShowErrorMessage - Exception : " + ex.ToString());
            }
        }

        public void Retry()
        {
            try
            {
                // All three panels are hidden without clearing currentView; a later Show call only
                // sets that already hidden panel to Gone again.
                notConnectionLinearLayout.Visibility = Android.Views.ViewStates.Gone;
                retryErrorLinearLayout.Visibility = Android.Views.ViewStates.Gone;
                notSupplyLinearLayout.Visibility = Android.Views.ViewStates.Gone;
                // The reload goes through the presenter, which drives the loading and status
                // panels through this view again.
                presenter.GetInvoiceData();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Retry - Exception : " + ex.ToString());
            }
        }
    }
}
