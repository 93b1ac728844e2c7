/*
 * Declares getting and setting the biometric status, checking the option, and navigating back.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Biometric
{
    public interface IBiometricView
    {
        void SetBiometricOptionChecked(bool isChecked);

        bool GetBiometricAuthStatus();

        void SetBiometricAuthStatus(bool isChecked);

        void NavigateBack();
    }
}
