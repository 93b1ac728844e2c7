/*
 * Independent password checks, each returning one rule's result so callers can report them one by
 * one.
 */
using System.Text.RegularExpressions;

namespace QuavaTia.Droid.Modules.Utils
{
    public class PasswordValidations
    {

        /// <summary>
        /// Counts UTF-16 chars: "Abc12345" (8) passes and "Abc1234" (7) fails; a null pass throws.
        /// </summary>
        public static bool ValidMinLength(string pass)
        {
            return pass.Length >= 8;
        }

        public static bool ValidUpperCase(string pass)
        {
            // Any single A-Z anywhere is enough; accented capitals do not count.
            return Regex.IsMatch(pass, @"[A-Z]+");
        }

        public static bool ValidLowerCase(string pass)
        {
            return Regex.IsMatch(pass, @"[a-z]+");
        }

        public static bool ValidNumberPass(string pass)
        {
            return Regex.IsMatch(pass, @"[0-9]+");
        }

        public static bool ValidSpecialChar(string pass)
        {
            // One listed symbol anywhere passes, e.g. "abc!" matches on '!', while '_' and '/' are
            // not in the set.
            return Regex.IsMatch(pass, @"[~@#$%^&*+=`|{}:;!.,?""()\[\]-]+");
        }

        public static bool IsSamePassword(string pass, string passRepeat)
        {
            return passRepeat == pass;
        }

    }
}
