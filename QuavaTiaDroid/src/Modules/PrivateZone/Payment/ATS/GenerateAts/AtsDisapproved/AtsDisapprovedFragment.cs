/*
 * Shows the refusal step of the due-date extension inside GenerateAtsActivity. It sets a title,
 * fills the body with the supply number read from the activity's GenerateAtsPresenter, and gives a
 * button that leaves for the summary. Both the button and DoBack go through NavigateToResume, so
 * going back from here does not return to the request step.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsDisapproved
{
    /// <summary>
    /// The extension was refused; the message explains it and the button returns to the summary.
    /// </summary>
    public class AtsDisapprovedFragment : BaseFragment, IAtsDisapprovedView
    {
        private TextView titleTextView;
        private TextView bodyTextView;
        private Button disapprovedButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_ats_disapproved;

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.ats_disapproved_title);
            bodyTextView = view.FindViewById<TextView>(Resource.Id.ats_disapproved_body);
            disapprovedButton = view.FindViewById<Button>(Resource.Id.button_disapproved_ats);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The screen event is sent once each time the view is created, before the texts are
            // set.
            SendAnalyticsScreen(Activity, "Ampliación de fecha de pago - Rechazada");
            SetTitle();
            SetBody();
            disapprovedButton.Click += (sender, e) => NavigateToResume();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.ats_disapproved_title);
        }

        /// <summary>
        /// The text names the supply the request was for.
        /// </summary>
        public void SetBody()
        {
            // This is null when the activity is not an IGenerateAtsActivityView or has no
            // presenter.
            string supplyNumber = (Activity as IGenerateAtsActivityView)?.GetGenerateAtsPresenter()?.SupplyNumber;
            SetFormatTextInView(bodyTextView, GetString(Resource.String.ats_disapproved_body), supplyNumber);
        }

        public void SetFormatTextInView(TextView view, string textResource, string text)
        {
            // A null text formats as an empty string, so the message still shows, just without the
            // number.
            view.Text = string.Format(textResource, text);
        }

        public void NavigateToResume()
        {
            (Activity as GenerateAtsActivity)?.NavigateToResume();
        }

        public void DoBack()
        {
            NavigateToResume();
        }
    }
}
