/*
 * Declares the password-change screen. Each check has a matching ShowSuccess/ShowError pair, so
 * every rule is flagged on its own. The checks cover the current, new and repeated password and
 * the character, capital letter, lower case, number and symbol rules. The validation button is
 * enabled or disabled separately. The loading dialog, system, internet and invalid-data errors and
 * navigation to MyEvvanix complete it.
 */
using System.Collections.Generic;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Profile.ChangePassword
{
    public interface IChangePassword
    {
        void ShowSuccessCurrentPassword();

        void ShowErrorCurrentPassword();

        void ShowSuccessNewPassword();

        void ShowErrorNewPassword();

        void ShowSuccessRepeatPassword();

        void ShowErrorRepeatPassword();

        void ShowSuccessCheckInPasswordCharacters();

        void ShowErrorCheckInPasswordCharacters();

        void ShowSuccessCheckInPasswordCapitalLetter();

        void ShowErrorCheckInPasswordCapitalLetter();

        void ShowSuccessCheckInPasswordLowerCase();

        void ShowErrorCheckInPasswordLowerCase();

        void ShowSuccessCheckInPasswordNumber();

        void ShowErrorCheckInPasswordNumber();

        void ShowSuccessCheckInPasswordSymbol();

        void ShowErrorCheckInPasswordSymbol();

        void EnableButtonValidation();

        void DisableButtonValidation();

        void ShowLoadingDialog();

        void HideLoadingDialog();

        /// <summary>
        /// Returns the per-rule results as a List&lt;bool&gt;; together with GetNewPassword, these
        /// are the only values read back from the screen.
        /// </summary>
        List<bool> GetStatusValidation();

        string GetNewPassword();

        void NavigateToMyEvvanix();

        void ShowSystemError();

        void ShowInternetError();

        void ShowInvalidData();
    }
}
