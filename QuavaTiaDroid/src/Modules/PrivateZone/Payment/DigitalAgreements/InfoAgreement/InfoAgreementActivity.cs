/*
 * Help screen for one agreement-simulation figure. OnCreate sets the layout and finds the views,
 * then reads which figure to explain from the intent. It fills a subtitle and one or three
 * paragraphs from string resources. The back link finishes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.InfoAgreement
{
    /// <summary>
    /// Explains one figure of the agreement simulation. The request screen says which in the
    /// infoButton extra: Debt, TotalCredit, NumberQuotes, InitialFee, QuotaValue or
    /// InterestAgreement. Portrait only.
    /// </summary>
    [Activity(Label = "InfoAgreementActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InfoAgreementActivity : BaseActivity, IInfoAgreementActivityView
    {
        /// <summary>
        /// Null when the screen is started without extras or without the infoButton key.
        /// </summary>
        private string infoButton;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView subtitleTextView;
        private TextView firstTextView;
        private TextView secondTextView;
        private TextView thirdTextView;

        public override int ProvideLayoutId() => Resource.Layout.activity_agreement_info;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before the FindViewById calls below, or they find nothing.
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            subtitleTextView = FindViewById<TextView>(Resource.Id.agreementInfoTitleTextView);
            firstTextView = FindViewById<TextView>(Resource.Id.agreementInfoFirstTextView);
            secondTextView = FindViewById<TextView>(Resource.Id.agreementInfoSecondTextView);
            thirdTextView = FindViewById<TextView>(Resource.Id.agreementInfoTextThirdTextView);

            // GetValueButton has to run before SetText, because SetText switches on the value it
            // reads.
            SetTitle();
            GetValueButton();
            SetText();
            OnClickBackLinear();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.agreement_info_title);
            // The back link is made visible here; OnClickBackLinear gives it its action.
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void OnClickBackLinear()
        {
            backLinearLayout.Click += (sender, e) => Finish();
        }

        public void GetValueButton()
        {
            // The null-conditional keeps a start without extras from throwing; infoButton then
            // stays null.
            infoButton = Intent.Extras?.GetString("infoButton");
        }

        /// <summary>
        /// Only the debt explanation has three paragraphs; the others have one.
        /// </summary>
        public void SetText()
        {
            // Both extra paragraphs start hidden, so only the Debt case, which turns them back on,
            // ever shows them.
            secondTextView.Visibility = ViewStates.Gone;
            thirdTextView.Visibility = ViewStates.Gone;
            // Matching is exact and case-sensitive. A null or unknown value matches no case, so
            // the subtitle and first paragraph keep whatever the layout holds.
            switch (infoButton)
            {
                case "Debt":
                    subtitleTextView.Text = GetString(Resource.String.agreement_info_subtitle_debt);
                    firstTextView.Text = GetString(Resource.String.agreement_info_text_debt_one);
                    secondTextView.Text = GetString(Resource.String.agreement_info_text_debt_two);
                    thirdTextView.Text = GetString(Resource.String.agreement_info_text_debt_three);
                    secondTextView.Visibility = ViewStates.Visible;
                    thirdTextView.Visibility = ViewStates.Visible;
                    break;
                case "TotalCredit":
                    subtitleTextView.Text = GetString(Resource.String.agreement_info_subtitle_total_credit);
                    firstTextView.Text = GetString(Resource.String.agreement_info_text_total_credit);
                    break;
                case "NumberQuotes":
                    subtitleTextView.Text = GetString(Resource.String.agreement_info_subtitle_number_quotes);
                    firstTextView.Text = GetString(Resource.String.agreement_info_text_number_quotes);
                    break;
                case "InitialFee":
                    subtitleTextView.Text = GetString(Resource.String.agreement_info_subtitle_initial_fee);
                    firstTextView.Text = GetString(Resource.String.agreement_info_text_initial_fee);
                    break;
                case "QuotaValue":
                    subtitleTextView.Text = GetString(Resource.String.agreement_info_subtitle_quota_value);
                    firstTextView.Text = GetString(Resource.String.agreement_info_text_quota_value);
                    break;
                case "InterestAgreement":
                    subtitleTextView.Text = GetString(Resource.String.agreement_info_subtitle_interest_agreement);
                    firstTextView.Text = GetString(Resource.String.agreement_info_text_interest_agreement);
                    break;
            }
        }
    }
}
