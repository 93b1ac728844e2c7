using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Biometric
{
    /// <summary>
    /// Shows the stored fingerprint login state on the toggle and stores each change of it. After
    /// OnDestroy the calls do nothing.
    /// </summary>
    public class BiometricPresenter : BasePresenter
    {
        private IBiometricView view;

        public BiometricPresenter(IBiometricView view)
        {
            this.view = view;
        }

        public void LoadBiometricOption()
        {
            view?.SetBiometricOptionChecked(view.GetBiometricAuthStatus());
        }

        public void OnBiometricOptionChanged(bool isChecked)
        {
            view?.SetBiometricAuthStatus(isChecked);
        }

        public void OnClickedBackButton()
        {
            view?.NavigateBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
