using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.App.Consents;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.App
{
    /// <summary>
    /// Base of the screens after a login where the user accepts the terms and the privacy policy:
    /// the title bar, whose back closes the screen, and the two consent boxes.
    /// </summary>
    public abstract class ConsentsFormActivity : BaseActivity
    {
        protected CheckBox termsAndConditionCheck;
        protected CheckBox privacyCheck;

        /// <summary>
        /// Tapping a box or its link opens the consent text; onChange runs whenever a box changes.
        /// </summary>
        protected void SetUpConsents(Action onChange)
        {
            LinearLayout llBtnBack = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            TextView lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            termsAndConditionCheck = FindViewById<CheckBox>(Resource.Id.terms_and_condition_check);
            privacyCheck = FindViewById<CheckBox>(Resource.Id.privacy_check);
            Button termsAndConditionButton = FindViewById<Button>(Resource.Id.terms_and_condition_button);
            Button privacyButton = FindViewById<Button>(Resource.Id.privacy_button);

            lblNameActivity.Text = Resources.GetString(Resource.String.completion_app_bar_title);
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (sender, e) => Finish();

            // The consent screen decides the final state of each box (see OnActivityResult).
            termsAndConditionCheck.Click += (sender, e) => OpenConsent("TERMS");
            termsAndConditionButton.Click += (sender, e) => OpenConsent("TERMS");
            privacyCheck.Click += (sender, e) => OpenConsent("PRIVACY");
            privacyButton.Click += (sender, e) => OpenConsent("PRIVACY");
            termsAndConditionCheck.CheckedChange += (sender, e) => onChange();
            privacyCheck.CheckedChange += (sender, e) => onChange();
        }

        private void OpenConsent(string consent)
        {
            var intent = new Intent(this, typeof(ConsentsActivity));
            intent.PutExtra("CONSENT", consent);
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Ok ticks the box of the consent shown and Canceled clears it.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            var consentType = data != null ? data.GetStringExtra("CONSENT") : "";
            if (resultCode != Result.Ok && resultCode != Result.Canceled)
            {
                return;
            }
            switch (consentType)
            {
                case "TERMS":
                    termsAndConditionCheck.Checked = resultCode == Result.Ok;
                    break;
                case "PRIVACY":
                    privacyCheck.Checked = resultCode == Result.Ok;
                    break;
            }
        }
    }
}
