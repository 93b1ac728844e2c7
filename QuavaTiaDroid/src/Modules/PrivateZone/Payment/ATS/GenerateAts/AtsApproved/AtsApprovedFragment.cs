using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsApproved
{
    /// <summary>
    /// The extension was granted: the new due date and the case number, with the way back to the
    /// summary.
    /// </summary>
    public class AtsApprovedFragment : BaseFragment, IAtsApprovedView
    {
        /// <summary>
        /// Bundle keys shared by NewInstance and OnViewCreated. Renaming one side without the other
        /// leaves the text empty.
        /// </summary>
        private const string CASE_NUMBER = "CASE_NUMBER";
        private const string NEW_DATE = "NEW_DATE";

        private TextView caseTextView;
        private TextView paymentDateTextView;
        private Button approvedButton;

        /// <summary>
        /// The case number and new date travel in Arguments rather than in fields, so the fragment
        /// can be rebuilt from its Bundle.
        /// </summary>
        public static AtsApprovedFragment NewInstance(string caseNumber, string newDate)
        {
            var fragment = new AtsApprovedFragment();
            var arguments = new Bundle();
            arguments.PutString(CASE_NUMBER, caseNumber);
            arguments.PutString(NEW_DATE, newDate);
            fragment.Arguments = arguments;
            return fragment;
        }

        public override int ProvideLayoutId() => Resource.Layout.fragment_ats_approved;

        public override void FindViews(View view)
        {
            caseTextView = view.FindViewById<TextView>(Resource.Id.atsApprovedCase);
            paymentDateTextView = view.FindViewById<TextView>(Resource.Id.atsApprovedPaymentDate);
            approvedButton = view.FindViewById<Button>(Resource.Id.atsApprovedButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            SendAnalyticsScreen(Activity, "Ampliación de fecha de pago - Aprobada");
            // With no Arguments or a missing key, the null value formats as empty text after the
            // case label.
            caseTextView.Text = GetString(Resource.String.ats_case_number_text, Arguments?.GetString(CASE_NUMBER));
            paymentDateTextView.Text = ValidationUtility.FormatDateStringToGeneralFormatString(Arguments?.GetString(NEW_DATE));
            approvedButton.Click += (sender, e) => NavigateToHome();
        }

        /// <summary>
        /// Back leads to the summary, the same as the button.
        /// </summary>
        public void DoBack()
        {
            NavigateToHome();
        }

        public void NavigateToHome()
        {
            (Activity as GenerateAtsActivity)?.NavigateToResume();
        }
    }
}
