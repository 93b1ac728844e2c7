/*
 * Shared base for screens where the user accepts or rejects a clause of the digital agreement.
 * OnCreate binds the title bar and both buttons and attaches their handlers; a subclass supplies
 * the layout and TitleId. Each way out sets a result before finishing, so the calling screen
 * receives it as its activity result.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements
{
    /// <summary>
    /// Base of the agreement clauses the user answers. Agree ends the screen with Result.Ok and
    /// disagree with Result.Canceled; the request screen ticks or clears its box from that.
    /// </summary>
    public abstract class AgreementAnswerActivity : BaseActivity
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button agreeButton;
        private Button disagreeButton;

        /// <summary>
        /// String resource id of the screen title, read in SetTitle.
        /// </summary>
        protected abstract int TitleId { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // ProvideLayoutId comes from the subclass, and its layout needs the title, back link
            // and both button ids for the lookups below.
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            agreeButton = FindViewById<Button>(Resource.Id.AgreeButton);
            disagreeButton = FindViewById<Button>(Resource.Id.DisagreeButton);

            SetTitle();
            OnClickAgree();
            OnClickDisagreement();
            OnClickBackLinear();
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(TitleId);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void OnClickAgree()
        {
            agreeButton.Click += (sender, e) =>
            {
                // The result is set before Finish so that it reaches the calling screen.
                SetResult(Result.Ok);
                Finish();
            };
        }

        public void OnClickDisagreement()
        {
            disagreeButton.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };
        }

        /// <summary>
        /// Back is the same as disagreeing.
        /// </summary>
        public void OnClickBackLinear()
        {
            // Only the title-bar back link is handled here, not the system back key.
            backLinearLayout.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };
        }
    }
}
