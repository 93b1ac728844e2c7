/*
 * Shows the virtual-invoice terms and conditions, filled from string resources, and returns the
 * user's choice to the activity that started it. The FROM extra, which defaults to "INVOICE" when
 * absent, is passed to TermsAndConditionPresenter. The presenter calls back ShowBottomLinearLayout
 * or HideBottomLinearLayout to decide whether the bottom bar appears. Either button sets Result.Ok
 * with a boolean AGREE extra and finishes, while the back control finishes without setting a
 * result. OnCreate needs its order: the layout is set before FindViews, FindViews runs before any
 * text or visibility is set, and GetExtras runs before the presenter check.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using Android.Views;
using System;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice.TermsAndConditions
{
    /// <summary>
    /// The activity is locked to portrait, and screen size or orientation changes go to the running
    /// activity instead of recreating it.
    /// </summary>
    [Activity(Label = "TermsAndConditionActivity", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class TermsAndConditionActivity : Core.BaseActivity, ITermsAndConditionView
    {
        private TermsAndConditionPresenter presenter;
        //Data extra
        //from
        private string from = "INVOICE";
        //const string
        const string EXTRA_FROM = "FROM";
        /// <summary>
        /// Key of the boolean result extra that the caller reads.
        /// </summary>
        const string EXTRA_AGREE = "AGREE";

        //Views
        LinearLayout backLinearLayout;
        /// <summary>
        /// Bar whose visibility the presenter controls through ShowBottomLinearLayout and
        /// HideBottomLinearLayout.
        /// </summary>
        LinearLayout viewBottomLinearLayout;
        TextView titleTextView;
        Button agreeButton;
        Button disagreeButton;
        //Terms and contitions data
        TextView termsConditionTitleTextView;
        /// <summary>
        /// Five subtitle and description pairs, each filled from its own numbered resource in
        /// SetDataToTermsAndContrats.
        /// </summary>
        TextView termsConditionSubtitle1TextView;
        TextView termsConditionDesc1TextView;
        TextView termsConditionSubtitle2TextView;
        TextView termsConditionDesc2TextView;
        TextView termsConditionSubtitle3TextView;
        TextView termsConditionDesc3TextView;
        TextView termsConditionSubtitle4TextView;
        TextView termsConditionDesc4TextView;
        TextView termsConditionSubtitle5TextView;
        TextView termsConditionDesc5TextView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new TermsAndConditionPresenter(this);
            FindViews();
            GetExtras();
            titleTextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoice);
            backLinearLayout.Visibility = ViewStates.Visible;
            SetDataToTermsAndContrats();
            // Runs after GetExtras, so the presenter sees the passed extra rather than the field's
            // default.
            presenter.CheckDataExtraToShowBottomButon(from);
            // Click handlers are attached last, once every view has been found.
            SetBehaviorToButton();
        }

        public void ShowBottomLinearLayout()
        {
            viewBottomLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideBottomLinearLayout()
        {
            viewBottomLinearLayout.Visibility = ViewStates.Gone;
        }

        private void SetBehaviorToButton()
        {
            // Back finishes without SetResult, so the caller gets Android's default cancelled
            // result and no AGREE extra.
            backLinearLayout.Click += (a, b) => Finish();
            agreeButton.Click += (a, b) => ClickedButtonAgree();
            disagreeButton.Click += (a, b) => ClickedButtonDisagree();
        }

        private void SetDataToTermsAndContrats()
        {
            termsConditionTitleTextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceTitle);
            termsConditionSubtitle1TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent1);
            termsConditionDesc1TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent1Desc);
            termsConditionSubtitle2TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent2);
            termsConditionDesc2TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent2Desc);
            termsConditionSubtitle3TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent3);
            termsConditionDesc3TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent3Desc);
            termsConditionSubtitle4TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent4);
            termsConditionDesc4TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent4Desc);
            termsConditionSubtitle5TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent5);
            termsConditionDesc5TextView.Text = Resources.GetString(Resource.String.LblTermsAndConditionsVirtualInvoiceContent5Desc);
        }

        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.BackLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.HeaderTitle);
            agreeButton = FindViewById<Button>(Resource.Id.AgreeButton);
            disagreeButton = FindViewById<Button>(Resource.Id.DisagreeButton);
            termsConditionTitleTextView = FindViewById<TextView>(Resource.Id.termsConditionTitleTextView);
            termsConditionSubtitle1TextView = FindViewById<TextView>(Resource.Id.termsConditionSubtitle1TextView);
            termsConditionDesc1TextView = FindViewById<TextView>(Resource.Id.termsConditionDesc1TextView);
            termsConditionSubtitle2TextView = FindViewById<TextView>(Resource.Id.termsConditionSubtitle2TextView);
            termsConditionDesc2TextView = FindViewById<TextView>(Resource.Id.termsConditionDesc2TextView);
            termsConditionSubtitle3TextView = FindViewById<TextView>(Resource.Id.termsConditionSubtitle3TextView);
            termsConditionDesc3TextView = FindViewById<TextView>(Resource.Id.termsConditionDesc3TextView);
            termsConditionSubtitle4TextView = FindViewById<TextView>(Resource.Id.termsConditionSubtitle4TextView);
            termsConditionDesc4TextView = FindViewById<TextView>(Resource.Id.termsConditionDesc4TextView);
            termsConditionSubtitle5TextView = FindViewById<TextView>(Resource.Id.termsConditionSubtitle5TextView);
            termsConditionDesc5TextView = FindViewById<TextView>(Resource.Id.termsConditionDesc5TextView);
            viewBottomLinearLayout = FindViewById<LinearLayout>(Resource.Id.viewBottom);
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_terms_and_condition_virtual_invoice;
        }

        private void ClickedButtonAgree()
        {
            SetResultCode(true);
        }

        private void ClickedButtonDisagree()
        {
            SetResultCode(false);
        }

        /// <summary>
        /// Agree and disagree both return Result.Ok, so the caller can tell them apart only by the
        /// AGREE value.
        /// </summary>
        private void SetResultCode(bool agree)
        {
            var intent = new Intent();
            intent.PutExtra(EXTRA_AGREE, agree);
            SetResult(Result.Ok, intent);
            Finish();
        }

        private void GetExtras()
        {
            var extras = Intent.Extras;
            // Without extras, or without FROM, the field stays "INVOICE" and the bottom bar is
            // shown.
            if (extras != null && extras.ContainsKey(EXTRA_FROM))
            {
                from = extras.GetString(EXTRA_FROM);
            }
        }

        protected override void OnDestroy()
        {
            // The presenter drops its view reference before the activity's own teardown.
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
