/*
 * Hosts a two-step password recovery flow in one container, switching between a form fragment and
 * a validation fragment by hiding and showing them instead of replacing them, so each keeps its
 * state. Start passes a document type and number as extras, which become the form fragment's
 * arguments. A small presenter opens the form step on create and drops its view on destroy.
 * Pressing back on the validation step returns to the form instead of closing the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Fragment.App;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.ValidateSession;
using QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordForm;
using QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordValidation;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery
{
    [Activity(Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Portrait
        )]
    public class PasswordRecoveryActivity : BaseActivity, IPasswordRecoveryView
    {

        /// <summary>
        /// The visible fragment, null until the first step is shown; the type checks use it to skip
        /// switching to the step already shown.
        /// </summary>
        private AndroidX.Fragment.App.Fragment activeFragment;
        private PasswordRecoveryPresenter presenter;

        public static void Start(Context context, string documentType, string documentNumber)
        {
            var intent = new Intent(context, typeof(PasswordRecoveryActivity));
            intent.PutExtra("DOCUMENT_TYPE_EXTRA", documentType);
            intent.PutExtra("DOCUMENT_NUMBER_EXTRA", documentNumber);

            context.StartActivity(intent);
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.password_recovery_activity;

        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());

            presenter = new PasswordRecoveryPresenter(this);

            presenter.StartPasswordRecovery();
        }

        public override void OnBackPressed()
        {
            // From the validation step, back shows the form again; from any other state the
            // default behavior runs.
            if (activeFragment is RecoveryPasswordValidationFragment)
            {
                ShowPasswordRecovery();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void ShowPasswordRecovery()
        {
            if (activeFragment is RecoveryPasswordFragment)
            {
                return;
            }

            var transaction = SupportFragmentManager.BeginTransaction();
            // Looks the fragment up by tag, so a fragment already added is shown again rather than
            // added a second time.
            var fragment = SupportFragmentManager.FindFragmentByTag("RecoveryPasswordFragment");

            if (fragment == null)
            {
                fragment = RecoveryPasswordFragment.NewInstance();
                // The form fragment receives the activity's whole extras bundle, including the
                // document type and number from Start.
                fragment.Arguments = Intent.Extras;

                transaction.Add(Resource.Id.passwordRecoveryContainer, fragment, "RecoveryPasswordFragment");
            }
            else
            {
                transaction.Show(fragment);
            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }


            transaction.Commit();

            activeFragment = fragment;
        }

        public void ShowPasswordRecoveryVerification(string email, string documentNumber)
        {
            if (activeFragment is RecoveryPasswordValidationFragment)
                return;

            var transaction = SupportFragmentManager.BeginTransaction();
            var fragment = SupportFragmentManager.FindFragmentByTag("RecoveryPasswordValidationFragment");

            if (fragment == null)
            {
                // Email and document number are passed only when the fragment is first created; a
                // later call reuses the existing fragment without them.
                fragment = RecoveryPasswordValidationFragment.NewInstance(email, documentNumber);

                transaction.Add(Resource.Id.passwordRecoveryContainer, fragment, "RecoveryPasswordValidationFragment");
            }
            else
            {
                transaction.Show(fragment);
            }

            if (activeFragment != null)
                transaction.Hide(activeFragment);

            transaction.Commit();

            activeFragment = fragment;
        }

        public void NavigateToValidateSession()
        {
            var intent = new Intent(this, typeof(ValidateSessionActivity));
            // Clears the task so the session screen becomes the only activity; Finish also ends
            // this one.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(intent);
            Finish();
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }

    public class PasswordRecoveryPresenter : BasePresenter
    {
        private IPasswordRecoveryView view;

        public PasswordRecoveryPresenter(IPasswordRecoveryView view)
        {
            this.view = view;
        }

        internal void StartPasswordRecovery()
        {
            view?.ShowPasswordRecovery();
        }

        public override void OnDestroy()
        {
            // After this, the null-conditional call in StartPasswordRecovery does nothing.
            view = null;
        }
    }
}
