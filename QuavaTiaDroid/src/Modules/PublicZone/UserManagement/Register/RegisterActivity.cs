/*
 * Runs the registration flow inside one container layout, switching between a form fragment and a
 * verification fragment with show and hide in fragment transactions. activeFragment records which
 * one is currently visible. The form fragment is found by its tag and reused, while a new
 * verification fragment is built each time from the latest model. Back from verification returns
 * to the form, and back from the form uses the default behaviour. Finishing registration logs an
 * analytics event and opens session validation in a cleared task.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.ValidateSession;
using QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery;
using QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterForm;
using QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterVerification;
using AndroidX.Fragment.App;
using Android.Content;

using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using QuavaTia.Droid.App.AdobeAnalytics;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register
{
	[Activity
        (
            Label = "@string/app_name",
            Theme = "@style/AppTheme",
            ScreenOrientation = ScreenOrientation.Portrait,
            ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
        )
    ]
	public class RegisterActivity : BaseActivity, IRegisterActivityView
	{
		/// <summary>
		/// Fragment currently shown in the container. It is null until the first
		/// ShowRegisterFormFragment call. It decides what gets hidden in each transaction and how
		/// back is handled.
		/// </summary>
		private AndroidX.Fragment.App.Fragment activeFragment;
		#region BaseActivity implementation

		public override int ProvideLayoutId() => Resource.Layout.ActivityContainer;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(ProvideLayoutId());
			// On a new activity instance the form fragment may already be in the manager under its
			// tag. In that case it is shown again rather than added a second time.
			ShowRegisterFormFragment();
		}

		private void ShowRegisterFormFragment()
		{
			FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
			var targetFragment = SupportFragmentManager.FindFragmentByTag(RegisterFragment.TAG);
			if (targetFragment == null) {
				targetFragment = RegisterFragment.NewInstance();
				transaction.Add(Resource.Id.ActivityContainer_FrameLayout, targetFragment , RegisterFragment.TAG);
			} else {
				transaction.Show(targetFragment);
			}
			// On a fresh instance activeFragment is still unset, so any verification fragment
			// already in the manager is found by its tag and hidden.
			var previousFragment = activeFragment ?? SupportFragmentManager.FindFragmentByTag(RegisterVerificationFragment.TAG);
			// The identity check keeps the transaction from hiding the fragment it has just shown,
			// which happens when the form is already active.
			if (previousFragment != null && previousFragment != targetFragment) {
				transaction.Hide(previousFragment);
			}
			transaction.Commit();
			// Set right after Commit, so the field tracks the intended state even though the
			// transaction itself runs later.
			activeFragment = targetFragment;
		}

		public void ShowRegisterValidation(RegisterModel registerModel)
		{
			FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
			var targetFragment = SupportFragmentManager.FindFragmentByTag(RegisterVerificationFragment.TAG);
			if (targetFragment == null) {
				// The model is passed when the verification fragment is created. An existing one
				// is replaced, so it always holds the latest model.
				targetFragment = RegisterVerificationFragment.NewInstance(registerModel);
				transaction.Add(Resource.Id.ActivityContainer_FrameLayout, targetFragment, RegisterVerificationFragment.TAG);
			} else {
				transaction.Remove(targetFragment);
				targetFragment = RegisterVerificationFragment.NewInstance(registerModel);
				transaction.Add(Resource.Id.ActivityContainer_FrameLayout, targetFragment, RegisterVerificationFragment.TAG);
			}
			// Only the fragment that was visible is hidden. A verification fragment hidden earlier
			// stays added until it is removed on the next validation.
			if (activeFragment != null) {
				transaction.Hide(activeFragment);
			}
			transaction.Commit();
			activeFragment = targetFragment;
		}

		public override void OnBackPressed()
		{
			// On the form, default back handling applies. Anywhere else, the form is shown again
			// and verification is hidden, not popped.
			if (activeFragment is RegisterFragment )
			{
				base.OnBackPressed();
			}
			else
			{
				ShowRegisterFormFragment();
			}
		}

        #endregion
        #region RegisterActivityView implementation

        public void NavigateToRegisterValidation(RegisterModel registerModel)
        {
            // The analytics event is sent before the verification fragment is shown.
            AdobeHelper.TrackEvent(true, "registration-step3");
            ShowRegisterValidation(registerModel);
        }

		public void NavigateToValidateSession()
		{
			AdobeHelper.TrackEvent(true, "registration-complete");
			Intent intent = new Intent(this, typeof(ValidateSessionActivity));
			// ClearTask together with NewTask empties the current task before starting
			// ValidateSessionActivity, so back cannot return to the registration screens. Finish
			// also ends this instance.
			intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.ClearTask | ActivityFlags.NewTask);
			StartActivity(intent);
			Finish();
		}

		public void NavigateToPasswordRecovery(string documentType, string documentNumber)
		{
			PasswordRecoveryActivity.Start(this, documentType, documentNumber);
		}

		#endregion
	}
}
