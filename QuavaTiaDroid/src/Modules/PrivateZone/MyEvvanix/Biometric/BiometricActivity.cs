/*
 * Acts as the view of BiometricPresenter for the fingerprint-login switch. Reading and writing the
 * setting go through a BiometricLogin built from the base context and this activity.
 * GetBiometricAuthStatus, SetBiometricOptionChecked and SetBiometricAuthStatus are the calls the
 * presenter can use to read, display and store it. OnCreate wires the title bar, loads the stored
 * state, and only then listens to the checkbox.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.App.Login;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Biometric
{
    /// <summary>
    /// Fingerprint login on or off: one toggle over BiometricLogin's stored state, which the log-in
    /// screen reads to decide whether to ask for the fingerprint. Portrait only.
    /// </summary>
    [Activity(Label = "BiometricActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class BiometricActivity : BaseActivity, IBiometricView
    {
        private BiometricPresenter presenter;
        private BiometricLogin biometricLogin;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private CheckBox biometricCheckBox;

        public override int ProvideLayoutId() => Resource.Layout.activity_biometric;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // Must exist before LoadBiometricOption runs, because the status getter and setter use
            // it.
            biometricLogin = new BiometricLogin(BaseContext, this);
            presenter = new BiometricPresenter(this);

            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            biometricCheckBox = FindViewById<CheckBox>(Resource.Id.biometricCheckBox);

            titleTextView.Text = GetString(Resource.String.my_evvanix_biometric_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();

            // The stored state is shown before the handler is attached, so showing it stores nothing.
            presenter.LoadBiometricOption();
            // e.IsChecked is the state after the change, which the presenter receives.
            biometricCheckBox.CheckedChange += (sender, e) => presenter.OnBiometricOptionChanged(e.IsChecked);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Ingreso con huella");
        }

        public void SetBiometricOptionChecked(bool isChecked)
        {
            // Setting Checked after the handler is attached raises CheckedChange, which passes the
            // value on to the presenter again.
            biometricCheckBox.Checked = isChecked;
        }

        public bool GetBiometricAuthStatus() => biometricLogin.CheckIfHasBiometricAuthActive();

        public void SetBiometricAuthStatus(bool isChecked)
        {
            biometricLogin.SetBiometricAuthenticationActive(isChecked);
        }

        public void NavigateBack()
        {
            // Back only finishes this activity, returning to the previous screen.
            Finish();
        }

        protected override void OnDestroy()
        {
            // Null-conditional in case OnCreate stopped before the presenter was created.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
