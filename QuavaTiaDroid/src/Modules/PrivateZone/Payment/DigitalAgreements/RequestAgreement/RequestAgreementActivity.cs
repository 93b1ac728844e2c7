/*
 * Android screen for requesting a digital payment agreement, acting as the passive view of
 * RequestAgreementPresenter. OnCreate binds the views, wires the click handlers and creates the
 * adapter and loading dialog, then creates the presenter and calls StartProcess. The presenter
 * drives the screen through the IRequestAgreementView methods: it fills labels, toggles panels,
 * enables the submit button and navigates away. Clicks are forwarded to the presenter. The two
 * consent checkboxes are also updated from results of the activities opened by their labels.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement.Adapter;
using QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ApprovedAgreement;
using System;
using Android.Widget;
using QuavaTia.Droid.Modules.Utils;
using System.Collections.Generic;
using Android.Views;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement
{
    [Activity(Label = "RequestAgreementActivity")]
    public class RequestAgreementActivity : BaseActivity, IRequestAgreementView
    {
        public RequestAgreementPresenter requestAgreementPresenter;
        private GridView gridView;
        LoadingDialog loadingDialog;
        RequestAgreementAdapter adapter;
        /// <summary>
        /// Public flag that is not read or written anywhere in this class.
        /// </summary>
        public bool state;
        /// <summary>
        /// Records which consent screen was opened last: true for terms, false for central risk.
        /// OnActivityResult relies on it because both screens are started with the same request
        /// code.
        /// </summary>
        private bool terms;
        TextView address;
        TextView supply;
        TextView totalDebt;
        TextView lblTotalDebt;
        TextView lblInitialFee;
        TextView lblQuotaValue;
        TextView lblNumberQuotas;
        TextView lblInterestAgreement;
        TextView lblTerms;
        TextView lblCentralRisk;
        LinearLayout layoutSummaryAgreement;
        TextView appBarTitle;
        LinearLayout backLinearLayout;
        ImageView checkTerms;
        ImageView checkCentralRisk;
        Button btnAgreement;
        LinearLayout layoutRequestAgreement;
        LinearLayout genericError;
        Dialog dialog;
        ImageView infoButtonDebt;
        ImageView infoButtonTotalCredit;
        ScrollView fragmentRequestScrollView;
        LinearLayout fragmentRequestLinearLayout;
        Button requestInfoAcceptButton;
        ImageView infoButtonNumberQuotes;
        ImageView infoButtonInitialFee;
        ImageView infoButtonQuotaValue;
        ImageView infoButtonInterestAgreement;

        public override int ProvideLayoutId() => Resource.Layout.activity_request_digital_agreement;

        /// <summary>
        /// The order matters. FindViews must run before anything that touches the view fields.
        /// ShowGridView creates the adapter that SetNumberQuotas later fills. The loading dialog
        /// must exist before StartProcess, since the presenter may call ShowLoading at once. The
        /// click lambdas read requestAgreementPresenter only when a click happens, so wiring them
        /// before the presenter exists is fine.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetTitle();
            ShowGridView();
            OnClickCheckTerms();
            OnClickCheckCentralRisk();
            OnClicklblTerms();
            OnClicklblCentralRisk();
            OnclickAgreementButton();
            OnClickBackLinear();
            OnClickInfoButtonDebt();
            OnClickInfoButtonInterestAgreement();
            OnClickInfoButtonNumberQuotes();
            OnClickInfoButtonQuotaValue();
            OnClickInfoButtonTotalCredit();
            OnClickInfoButtonInitialFee();
            OnClickRequestInfoAcceptButton();

            loadingDialog = new LoadingDialog(this);
            requestAgreementPresenter = new RequestAgreementPresenter(this);
            requestAgreementPresenter.StartProcess();

            backLinearLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Every field looked up here must exist in activity_request_digital_agreement. A missing
        /// id leaves the field null, and the first use of it fails.
        /// </summary>
        private void FindViews()
        {
            gridView = FindViewById<GridView>(Resource.Id.gridView_quotas);
            address = FindViewById<TextView>(Resource.Id.txtView_address);
            supply = FindViewById<TextView>(Resource.Id.txtView_supply_number);
            totalDebt = FindViewById<TextView>(Resource.Id.txtView_total_debt);
            lblTotalDebt = FindViewById<TextView>(Resource.Id.lbl_total_debt);
            lblInitialFee = FindViewById<TextView>(Resource.Id.lbl_initial_fee);
            lblQuotaValue = FindViewById<TextView>(Resource.Id.lbl_quota_value);
            lblNumberQuotas = FindViewById<TextView>(Resource.Id.lbl_number_quotas);
            lblInterestAgreement = FindViewById<TextView>(Resource.Id.lbl_interest_rate);
            lblTerms = FindViewById<TextView>(Resource.Id.lbl_terms);
            lblCentralRisk = FindViewById<TextView>(Resource.Id.lbl_central_risk);
            layoutSummaryAgreement = FindViewById<LinearLayout>(Resource.Id.layoutSummaryAgreement);
            appBarTitle = FindViewById<TextView>(Resource.Id.AppBarTitle);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            checkTerms = FindViewById<ImageView>(Resource.Id.checkTerms);
            checkCentralRisk = FindViewById<ImageView>(Resource.Id.checkCentralRisk);
            btnAgreement = FindViewById<Button>(Resource.Id.requestAgreementButton);
            layoutRequestAgreement = FindViewById<LinearLayout>(Resource.Id.layoutRequestAgreement);
            genericError = FindViewById<LinearLayout>(Resource.Id.layoutGenericError);
            infoButtonDebt = FindViewById<ImageView>(Resource.Id.infoButtonDebt);
            infoButtonInitialFee = FindViewById<ImageView>(Resource.Id.infoButtonInitialFee);
            infoButtonInterestAgreement = FindViewById<ImageView>(Resource.Id.infoButtonInterestAgreement);
            infoButtonNumberQuotes = FindViewById<ImageView>(Resource.Id.infoButtonNumberQuotes);
            infoButtonQuotaValue = FindViewById<ImageView>(Resource.Id.infoButtonQuotaValue);
            infoButtonTotalCredit = FindViewById<ImageView>(Resource.Id.infoButtonTotalCredit);
            fragmentRequestScrollView = FindViewById<ScrollView>(Resource.Id.fragmentRequestScrollView);
            fragmentRequestLinearLayout = FindViewById<LinearLayout>(Resource.Id.fragmentRequestLinearLayout);
            requestInfoAcceptButton = FindViewById<Button>(Resource.Id.requestInfoAcceptButton);
        }

        public void SetTitle()
        {
            appBarTitle.Text = GetString(Resource.String.title_request);
        }
        /// <summary>
        /// Lets the presenter release its work before the activity is torn down.
        /// </summary>
        protected override void OnDestroy()
        {
            requestAgreementPresenter.OnDestroy();
            base.OnDestroy();
        }
        /// <summary>
        /// The request code is ignored because both consent screens use 2, so the terms flag
        /// decides which checkbox to update. Result.Ok marks it checked, and any other result
        /// unchecks it. For example, opening central risk and pressing back gives a result other
        /// than Ok, so UncheckButtonCentralRisk is called.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (terms)
            {
                if (resultCode == Result.Ok)
                {
                    requestAgreementPresenter.CheckButtonTerms();
                }
                else
                {
                    requestAgreementPresenter.UncheckButtonTerms();
                }
            }
            else
            {
                if (resultCode == Result.Ok)
                {
                    requestAgreementPresenter.CheckButtonCentralRisk();
                }
                else
                {
                    requestAgreementPresenter.UncheckButtonCentralRisk();
                }
            }

        }

        /// <summary>
        /// Creates the adapter but does not attach it to the grid. It is attached only in
        /// SetNumberQuotas, once there are buttons to show.
        /// </summary>
        public void ShowGridView()
        {
            adapter = new RequestAgreementAdapter(this, this);
            gridView.CanScrollVertically(0);
        }
        public void SetAddress(string address)
        {
            this.address.Text = address;
        }

        /// <summary>
        /// Each quota string becomes one button, starting with the not-selected background and
        /// textStyle. For example, ["3","6","12"] gives three buttons in that order. The buttons
        /// are handed to the adapter before the adapter is assigned to the grid, so the first
        /// layout already has data. An empty list gives an empty grid.
        /// </summary>
        public void SetNumberQuotas(List<string> quotas)
        {
            List<Buttons> buttonList = new List<Buttons>();

            foreach (var item in quotas)
            {
                Buttons button = new Buttons(item, Resource.Drawable.button_effects_rounded_not_selected, Resource.Style.textStyle);
                buttonList.Add(button);
            }

            adapter.SetButtons(buttonList);
            gridView.Adapter = adapter;
        }

        /// <summary>
        /// Returns the supply TextView rather than setting it, so the caller can write into it
        /// directly.
        /// </summary>
        public TextView SetSupply()
        {
            return supply;
        }

        public void ShowSupplyData()
        {
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void SetTotalDebt(string totalDebt)
        {
            this.totalDebt.Text = totalDebt;
        }

        public void SetlblTotalDebt(string lblTotalDebt)
        {
            this.lblTotalDebt.Text = lblTotalDebt;
        }

        public void SetlblInitialFee(string lblTotalFee)
        {
            lblInitialFee.Text = lblTotalFee;
        }

        public void SetlblQuotaValue(string lblQuotaValue)
        {
            this.lblQuotaValue.Text = lblQuotaValue;
        }

        public void SetlblNumberQuotas(string lblNumberQuotas)
        {
            this.lblNumberQuotas.Text = lblNumberQuotas;
        }

        /// <summary>
        /// Reads back the label's current text, so the presenter can reuse what it set earlier.
        /// </summary>
        public string GetlblNumberQuotas()
        {
            return lblNumberQuotas.Text;
        }

        public void SetlblInterestAgreement(string lblInterestAgreement)
        {
            this.lblInterestAgreement.Text = lblInterestAgreement;
        }

        /// <summary>
        /// Grid taps arrive here with the tapped position. The presenter decides the selection and
        /// calls ButtonQuotaSelected back.
        /// </summary>
        public void OnQuotaSelected(int index)
        {
            requestAgreementPresenter.OnQuotaButtonSelected(index);
        }
        public void ShowSummaryAgreement()
        {
            layoutSummaryAgreement.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Hands the terms label to the caller, which can then format it, for example with
        /// SetFormatTextTerms.
        /// </summary>
        public TextView SetlblTerms()
        {
            return lblTerms;
        }

        /// <summary>
        /// This and ShowAgreementError open the alert screen with no body text, while
        /// ShowBillingAlert adds one. Each of the three calls Finish, so pressing back from the
        /// alert does not return here.
        /// </summary>
        public void ShowAgreementAlert()
        {
            var newIntent = new Intent(this, typeof(AlertAgreement.AlertAgreementActivity));
            SendAnalyticsScreen(this, "Generar convenio - Error al generar convenio");
            StartActivity(newIntent);
            Finish();
        }
        public void ShowBillingAlert()
        {
            var newIntent = new Intent(this, typeof(AlertAgreement.AlertAgreementActivity));
            // The alert screen reads this extra for its message, here the bill-not-found text.
            newIntent.PutExtra("BODYAGREEMENTTEXT", GetString(Resource.String.alert_bill_not_found));
            SendAnalyticsScreen(this, "Generar convenio - Error al generar convenio");
            StartActivity(newIntent);
            Finish();
        }
        public void ShowAgreementError()
        {
            var newIntent = new Intent(this, typeof(AlertAgreement.AlertAgreementActivity));
            SendAnalyticsScreen(this, "Generar convenio - Error al generar convenio");
            StartActivity(newIntent);
            Finish();
        }
        public void ShowGenericError()
        {
            genericError.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// The terms flag is set before the screen starts so that OnActivityResult can tell this
        /// result from the central-risk one. ReorderToFront brings an existing instance of the
        /// target activity forward instead of stacking a new one.
        /// </summary>
        public void OnClicklblTerms()
        {
            lblTerms.Click += (object sender, EventArgs e) =>
            {
                terms = true;

                var newIntent = new Intent(this, typeof(Payment.DigitalAgreements.TermsAgreement.TermsAgreementActivity)).SetFlags(ActivityFlags.ReorderToFront);
                StartActivityForResult(newIntent, 2);
                return;
            };
        }

        public void OnClicklblCentralRisk()
        {
            lblCentralRisk.Click += (object sender, EventArgs e) =>
            {
                // Marks the coming result as belonging to the central-risk checkbox.
                terms = false;

                var newIntent = new Intent(this, typeof(Payment.DigitalAgreements.CentralRiskAgreement.CentralRiskAgreementActivity)).SetFlags(ActivityFlags.ReorderToFront);
                StartActivityForResult(newIntent, 2);
                return;
            };
        }
        /// <summary>
        /// Submission is left to the presenter, which answers with ShowAgreementApproved or one of
        /// the alert methods.
        /// </summary>
        public void OnclickAgreementButton()
        {
            btnAgreement.Click += (object sender, EventArgs e) =>
            {
                requestAgreementPresenter.OnClickAcceptAgreement();
                return;
            };
        }
        public void OnClickCheckTerms()
        {
            checkTerms.Click += (object sender, EventArgs e) =>
            {
                requestAgreementPresenter.OnButtonCheckTermsSelected();
                return;
            };
        }
        /// <summary>
        /// The agreement number is passed as the "agreementNumber" extra for the approved screen.
        /// Finish then removes this screen from the back stack.
        /// </summary>
        public void ShowAgreementApproved(string agreementNumber)
        {
            var newIntent = new Intent(this, typeof(ApprovedAgreementActivity)).SetFlags(ActivityFlags.ReorderToFront);
            newIntent.PutExtra("agreementNumber", agreementNumber);
            SendAnalyticsScreen(this, "Generar convenio - Convenio exitoso");
            StartActivity(newIntent);
            Finish();
        }

        public void OnClickBackLinear()
        {
            backLinearLayout.Click += (object sender, EventArgs e) =>
            {
                OnBackPressed();
                return;
            };
        }
        /// <summary>
        /// Switches from the disclaimer panel to the request form: the scroll view is shown and the
        /// disclaimer layout is hidden.
        /// </summary>
        public void ShowRequestAgreement()
        {
            layoutRequestAgreement.Visibility = ViewStates.Visible;
            fragmentRequestScrollView.Visibility = ViewStates.Visible;
            fragmentRequestLinearLayout.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Does the reverse of ShowRequestAgreement: it hides the summary and the form, shows the
        /// disclaimer panel and fills its four texts from resources. The layout params make the
        /// back container span the full width while its height wraps its content.
        /// </summary>
        public void ShowRequestAgreementDisclaimer()
        {
            FindViewById(Resource.Id.layoutSummaryAgreement).Visibility = ViewStates.Gone;
            fragmentRequestScrollView.Visibility = ViewStates.Gone;
            fragmentRequestLinearLayout.Visibility = ViewStates.Visible;

            FindViewById<TextView>(Resource.Id.titleDisclaimer).Text = GetString(Resource.String.disclaimerQuotas);
            FindViewById<TextView>(Resource.Id.disclaimerConditionsTextView).Text = GetString(Resource.String.text_disclaimer_info_conditions_agreement);
            FindViewById<TextView>(Resource.Id.conditionAgreementTextView).Text = GetString(Resource.String.text_disclaimer_terms_agreement);
            FindViewById<TextView>(Resource.Id.linkAgreementTextView).Text = GetString(Resource.String.text_disclaimer_link_conditions_agreement);
            LinearLayout.LayoutParams paramsLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            FindViewById<LinearLayout>(Resource.Id.backLinearContainer).LayoutParameters = paramsLayout;
        }

        public void CheckTerms()
        {
            checkTerms.SetImageResource(Resource.Drawable.icon_check_on);
        }
        public void UncheckTerms()
        {
            checkTerms.SetImageResource(Resource.Drawable.icon_check_off);
        }

        public void CheckCentralRisk()
        {
            checkCentralRisk.SetImageResource(Resource.Drawable.icon_check_on);
        }

        public void UncheckCentralRisk()
        {
            checkCentralRisk.SetImageResource(Resource.Drawable.icon_check_off);
        }

        /// <summary>
        /// Enabled controls whether the button responds to taps. The background and text color only
        /// change how it looks, so Active and Inactive each set all three together.
        /// </summary>
        public void ButtonAgreementActive()
        {
            btnAgreement.Enabled = true;
            btnAgreement.SetBackgroundResource(Resource.Drawable.button_effects_rounded);
            btnAgreement.SetTextColor(Color.White);
        }

        public void ButtonAgreementInactive()
        {
            btnAgreement.Enabled = false;
            btnAgreement.SetBackgroundResource(Resource.Drawable.inactive_button_shapes);
            btnAgreement.SetTextColor(Color.LightGray);
        }

        /// <summary>
        /// Returns the initial_amount format string, using "{0}" instead if the lookup gives null.
        /// </summary>
        public string GetResourceSupplyNumber()
        {
            int id = Resource.String.initial_amount;
            return GetString(id) ?? "{0}";
        }
        /// <summary>
        /// Joins the two strings with a space, then makes everything from index 22 to the end bold
        /// and DeepPink. For example, a joined text of 40 characters styles characters 22 to 39.
        /// The joined text must be longer than 22 characters for the span start to fall inside it.
        /// The size argument is not used.
        /// </summary>
        public void SetFormatTextTerms(TextView view, int firstText, int secondText, int size)
        {
            string text_one = view.Context.GetString(firstText) ?? "{0}";
            string text_two = view.Context.GetString(secondText) ?? "{0}";
            string wholeText = text_one + " " + text_two;


            Android.Text.SpannableStringBuilder spannable = new Android.Text.SpannableStringBuilder(wholeText);

            // Set Bold
            spannable.SetSpan(
                new Android.Text.Style.StyleSpan(TypefaceStyle.Bold),
                22, wholeText.Length, Android.Text.SpanTypes.ExclusiveExclusive);

            // Set pink color
            spannable.SetSpan(new Android.Text.Style.ForegroundColorSpan(Color.DeepPink),
                22, wholeText.Length, Android.Text.SpanTypes.ExclusiveExclusive);
            view.TextFormatted = spannable;
        }


        /// <summary>
        /// Formats the text into the resource string, then bolds everything up to and including the
        /// first colon. For example, "Total: {0}" with "100" gives "Total: 100", where the colon is
        /// at index 5 and the span 0–6 covers "Total:". Text with no colon is shown plain.
        /// </summary>
        public void SetFormatTextInView(TextView view, String textResource, String text)
        {
            string format = String.Format(textResource, text);
            
            int index = format.IndexOf(':');

            if (index < 0)
            {
                view.Text = format;
            }
            else
            {
                Android.Text.SpannableStringBuilder spannable = new Android.Text.SpannableStringBuilder(format);
                spannable.SetSpan(new Android.Text.Style.StyleSpan(TypefaceStyle.Bold), 0, index = index + 1, Android.Text.SpanTypes.ExclusiveExclusive);
                view.TextFormatted = spannable;
            }
        }

        /// <summary>
        /// Returns the resource id rather than the text, so the presenter can pass it to
        /// SetFormatTextTerms.
        /// </summary>
        public int GetResourceTerms()
        {
            return Resource.String.text_Term_accept;
        }

        public int GetResourceConditions()
        {
            return Resource.String.text_Interest_rate_number_quotes;
        }

        /// <summary>
        /// The adapter updates its item state for the chosen index. NotifyDataSetChanged then makes
        /// the grid redraw so the new selection shows.
        /// </summary>
        public void ButtonQuotaSelected(int index)
        {
            adapter.UpdateItem(index);
            adapter.NotifyDataSetChanged();
        }
        /// <summary>
        /// The dialog cannot be cancelled, so only its accept button closes it. The local
        /// requestInfoAcceptButton belongs to the dialog's layout, not the activity's field of the
        /// same name. Each call builds a new dialog and replaces the stored reference.
        /// </summary>
        public void ShowDialog()
        {
            dialog = new Dialog(this, Resource.Style.DialogTheme);
            dialog.SetCancelable(false);
            dialog.SetContentView(Resource.Layout.dialog_request_agreement);
            Button requestInfoAcceptButton = dialog.FindViewById<Button>(Resource.Id.requestInfoAcceptButton);
            requestInfoAcceptButton.Click += (object sender, EventArgs e) =>
            {
                dialog.Dismiss();
                return;
            };

            dialog.Window.SetStatusBarColor(Color.Transparent);
            dialog.Show();
        }

        /// <summary>
        /// The presenter decides the new checked state and calls CheckCentralRisk or
        /// UncheckCentralRisk back.
        /// </summary>
        public void OnClickCheckCentralRisk()
        {
            checkCentralRisk.Click += (object sender, EventArgs e) =>
            {
                requestAgreementPresenter.OnButtonCheckCentralRisk();
                return;
            };
        }

        public TextView SetlblCentralRisk()
        {
            return lblCentralRisk;
        }

        public int GetResourceCentralRisk()
        {
            return Resource.String.text_Editor_Data_Processing_Authorization;
        }

        /// <summary>
        /// Each info button opens the same InfoAgreementActivity, telling it which figure to
        /// explain through the "infoButton" extra. This screen is not finished, so back returns
        /// here.
        /// </summary>
        public void OnClickInfoButtonDebt()
        {
            infoButtonDebt.Click += (object sender, EventArgs e) =>
            {
                Intent newIntent = new Intent(this, typeof(InfoAgreement.InfoAgreementActivity));
                newIntent.PutExtra("infoButton", "Debt");
                StartActivity(newIntent);
            };
        }
        public void OnClickInfoButtonTotalCredit()
        {
            infoButtonTotalCredit.Click += (object sender, EventArgs e) =>
            {
                Intent newIntent = new Intent(this, typeof(InfoAgreement.InfoAgreementActivity));
                newIntent.PutExtra("infoButton", "TotalCredit");
                StartActivity(newIntent);
            };
        }
        public void OnClickInfoButtonNumberQuotes()
        {
            infoButtonNumberQuotes.Click += (object sender, EventArgs e) =>
            {
                Intent newIntent = new Intent(this, typeof(InfoAgreement.InfoAgreementActivity));
                newIntent.PutExtra("infoButton", "NumberQuotes");
                StartActivity(newIntent);
            };
        }

        public void OnClickInfoButtonInitialFee()
        {
            infoButtonInitialFee.Click += (object sender, EventArgs e) =>
            {
                Intent newIntent = new Intent(this, typeof(InfoAgreement.InfoAgreementActivity));
                newIntent.PutExtra("infoButton", "InitialFee");
                StartActivity(newIntent);
            };
        }

        /// <summary>
        /// Accepting on the disclaimer panel reveals the request form.
        /// </summary>
        private void OnClickRequestInfoAcceptButton()
        {
            requestInfoAcceptButton.Click += (object sender, EventArgs e) =>
            {
                ShowRequestAgreement();
            };
        }

        public void OnClickInfoButtonQuotaValue()
        {
            infoButtonQuotaValue.Click += (object sender, EventArgs e) =>
            {
                Intent newIntent = new Intent(this, typeof(InfoAgreement.InfoAgreementActivity));
                newIntent.PutExtra("infoButton", "QuotaValue");
                StartActivity(newIntent);
            };
        }

        public void OnClickInfoButtonInterestAgreement()
        {
            infoButtonInterestAgreement.Click += (object sender, EventArgs e) =>
            {
                Intent newIntent = new Intent(this, typeof(InfoAgreement.InfoAgreementActivity));
                newIntent.PutExtra("infoButton", "InterestAgreement");
                StartActivity(newIntent);
            };
        }
    }

    /// <summary>
    /// Carries the data of a created agreement. Its setters are internal, so only code in this
    /// assembly can set its values.
    /// </summary>
    internal class DigitalAgreementModel
    {
        public string AgreementNumber { get; internal set; }
        public string Url { get; internal set; }
        public string IdKey { get; internal set; }
        /// <summary>
        /// Typed as object, so callers must cast it to use it as a date.
        /// </summary>
        public object CreationDate { get; internal set; }
    }
}
