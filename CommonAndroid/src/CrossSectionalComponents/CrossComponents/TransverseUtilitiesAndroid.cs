/*
 * Gathers checks and helpers used across screens. The checks use regexes on names, passwords,
 * phone numbers for several countries, identity documents and email addresses. Other helpers add
 * or strip dial codes, and a few UI helpers show toasts and handle the soft keyboard. Checks
 * return false on a format mismatch, and only a few of them guard against null. Two checks share
 * static Java pattern and matcher fields that each call overwrites. The UI helpers are instance
 * methods reached through the lazily created Intance object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Google.Android.Material.TextField;
using Java.Util.Regex;

namespace Common_Android.CrossSectionalComponents.CrossComponents
{
    public class TransverseUtilitiesAndroid
    {
        /// <summary>
        /// Backing field for Intance, filled on first read.
        /// </summary>
        private static TransverseUtilitiesAndroid instance = null;
        /// <summary>
        /// These two patterns are used with Java's Matcher.Matches, which needs the whole input to
        /// match; the Regex.IsMatch calls elsewhere succeed on any matching substring unless the
        /// pattern is anchored.
        /// </summary>
        private static string USERNAME_PATTERN = "[a-zA-Z\\s]+";
        private static string PASSWORD_PATTERN = "[0-9]+";
        /// <summary>
        /// Shared by ValidateNameAndSurname and ValidatePassword and overwritten on each call; no
        /// value carries over from one call to the next.
        /// </summary>
        private static Pattern pattern;
        private static Matcher matcher;


        /// <summary>
        /// Whole-string match of letters a–z or A–Z and whitespace, at least one character. "Ana
        /// Maria" passes; "Ana María" fails because í is outside the class; "" fails.
        /// </summary>
        public static bool ValidateNameAndSurname(string name)
        {
            pattern = Pattern.Compile(USERNAME_PATTERN);
            matcher = pattern.Matcher(name);
            return matcher.Matches();
        }
        /// <summary>
        /// Counts out to + followed by 11 to 14 digits in total. "+56912345678" is + 56 then nine
        /// digits and passes; the same digits without + fail.
        /// </summary>
        public static bool ValidatePhonesWorld(string phone)
        {
            //Instructions as regex:
            // 1.- Start with +
            // 2.- Two digits (prefix) followed by 9 to 12 digits (phone)
            string phoneValidation = "^[+]{1}[0-9]{2}[0-9]{9,12}$";

            if (Regex.IsMatch(phone, phoneValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Whole-string match of digits only: "1234" passes, while "12a4" and "" fail. Unlike
        /// ValidNumberPass, a single letter makes it false.
        /// </summary>
        public static bool ValidatePassword(string password)
        {
            pattern = Pattern.Compile(PASSWORD_PATTERN);
                matcher = pattern.Matcher(password);
            return matcher.Matches();
        }

        /// <summary>
        /// Unanchored: one A–Z letter anywhere is enough, so "abcD1" is true; accented capitals are
        /// not counted.
        /// </summary>
        public static bool ValidUpperCase(string pass)
        {
            string upperCaseValidation = "[A-Z]+";

            if (Regex.IsMatch(pass, upperCaseValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True only when the last hyphen sits just before the final character. "12345678-9" has
        /// length 10 and its hyphen at index 8 = 10 − 2, so it is true. "123456789" gives −1 ≠ 7,
        /// so it is false. The characters themselves are not checked.
        /// </summary>
        public static bool CheckIfRut(string username)
        {
            int index;

            index = username.LastIndexOf("-");

            if (index != (username.Length - 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unanchored like ValidUpperCase: one a–z letter anywhere makes it true.
        /// </summary>
        public static bool ValidLowerCase(string pass)
        {
            string lowerCaseValidation = "[a-z]+";

            if (Regex.IsMatch(pass, lowerCaseValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Unanchored: any digit anywhere makes it true, so "abc1" passes here although
        /// ValidatePassword rejects it.
        /// </summary>
        public static bool ValidNumberPass(string pass)
        {
            string numberValidation = "[0-9]+";

            if (Regex.IsMatch(pass, numberValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// Unanchored: one character from the class anywhere makes it true. Plain ASCII letters and
        /// digits alone give false, so "Abc123" is false and "Abc123!" is true.
        /// </summary>
        public static bool ValidSpecialChar(string pass)
        {
            string specialCharValidation = "[~@.!#$%&'*+\\/=?^_`{|}~-°º¬ª¹£¢§\"()¿¡,;:\\\\]+";

            if (Regex.IsMatch(pass, specialCharValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// ValidatePhonesBR adds +55 only to its own copy of the string, so the prefix is added
        /// again here: "11987654321" becomes "+5511987654321". Input that already starts with + is
        /// returned as is, and input that fails the check is returned unchanged.
        /// </summary>
        public static string AddPrefixToPhoneBrazil(string phone)
        {
            if (ValidatePhonesBR(phone))
            {
                if (!phone.StartsWith("+"))
                {
                    phone = "+55" + phone;
                }
            }

            return phone;
        }

        /// <summary>
        /// Without a leading +, +55 is assumed; with a +, any two-digit code is accepted. Either
        /// way exactly 11 digits must follow, so "11987654321" passes and "1198765432" fails.
        /// </summary>
        public static bool ValidatePhonesBR(string phone)
        {
            //Instructions as regex:
            // 1.- Start with +
            // 2.- Two digits (prefix) followed by 11 digits (phone)
            
            if (!phone.StartsWith("+"))
            {
                phone = "+55" + phone;
            }

            string phoneValidation = "^[+]{1}[0-9]{2}[0-9]{11}$";

            if (Regex.IsMatch(phone, phoneValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only the prefixed form passes: "+51987654321" is true and "987654321" is false;
        /// AddPrefixToPhonePE produces the prefixed form.
        /// </summary>
        public static bool ValidatePhonesPE(string phone)
        {
            //Instructions as regex:
            // 1.- Start with +
            // 2.- Two digits (prefix) followed by 9 digits (phone)
            string phoneValidation = "^[+]{1}[0-9]{2}[0-9]{9}$";

            if (Regex.IsMatch(phone, phoneValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Falls back to the one-argument ValidatePhonesCOwithoutPrefix, so bare 9- or 10-digit
        /// numbers also pass: "3001234567" is true with or without "+57".
        /// </summary>
        public static bool ValidatePhonesCO(string phone)
        {
            //Instructions as regex:
            // 1.- Start with +
            // 2.- Two digits (prefix) followed by 9 and 10 digits (phone)
            string phoneValidation = "^[+]{1}[0-9]{2}[0-9]{9,10}$";

            if (Regex.IsMatch(phone, phoneValidation))
            {
                return true;
            }
            else
            {
                if (ValidatePhonesCOwithoutPrefix(phone))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Differs from the ValidatePhonesCOwithoutPrefix overloads below by its capital W; C#
        /// names are case-sensitive, so these are separate methods. A null country is allowed and
        /// takes the 9-digit branch. A country containing "colombia" in any case needs 10 digits,
        /// one containing brasil or brazil needs 11, and any other needs 9.
        /// </summary>
        public static bool ValidatePhonesCOWithoutPrefix(string phone, string country)
        {
            if (country != null && country.ToLower().Contains("colombia"))
            {
                string phoneValidation = "^[0-9]{10}$";

                if (Regex.IsMatch(phone, phoneValidation))
                {
                    return true;
                }
            }
            else if (country != null && (country.ToLower().Contains("brasil") || country.ToLower().Contains("brazil")))
            {
                string phoneValidation = "^[0-9]{11}$";

                if (Regex.IsMatch(phone, phoneValidation))
                {
                    return true;
                }
            }
            else
            {
                string phoneValidation = "^[0-9]{9}$";

                if (Regex.IsMatch(phone, phoneValidation))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern as ValidatePhonesCO but without its bare-number fallback, so "3001234567"
        /// is false here.
        /// </summary>
        public static bool ValidatePhonesCOOnlyPrefix(string phone)
        {
            //Instructions as regex:
            // 1.- Start with +
            // 2.- Two digits (prefix) followed by 9 and 10 digits (phone)
            string phoneValidation = "^[+]{1}[0-9]{2}[0-9]{9,10}$";

            if (Regex.IsMatch(phone, phoneValidation))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds +51 to any all-digit string, whatever its length; strings containing +, spaces or
        /// nothing at all are returned unchanged.
        /// </summary>
        public static string AddPrefixToPhonePE(string phone)
        {
            if (Regex.IsMatch(phone, "^\\d+$"))
            {
                phone = "+51" + phone;
            }

            return phone;
        }

        /// <summary>
        /// Adds +57 only to a bare 9- or 10-digit number: "3001234567" becomes "+573001234567".
        /// Anything else is returned as is.
        /// </summary>
        public static string AddPrefixToPhoneCO(string phone)
        {
            if (ValidatePhonesCOwithoutPrefix(phone))
            {
                phone = "+57" + phone;
            }

            return phone;
        }

        /// <summary>
        /// A null or empty phone gives false before country is read; otherwise a null country
        /// throws on ToLower. A country containing "colombia" in any case needs 10 digits, and
        /// every other country needs 9. Unlike the capital-W version, there is no 11-digit branch
        /// for Brazil.
        /// </summary>
        public static bool ValidatePhonesCOwithoutPrefix(string phone, string country)
        {
            if (!String.IsNullOrEmpty(phone))
            {
                if (country.ToLower().Contains("colombia"))
                {
                    string phoneValidation = "^[0-9]{10}$";

                    if (Regex.IsMatch(phone, phoneValidation))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    string phoneValidation = "^[0-9]{9}$";

                    if (Regex.IsMatch(phone, phoneValidation))
                    {
                        return true;
                    }

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts exactly 9 or 10 digits. Null or empty gives false instead of throwing.
        /// </summary>
        public static bool ValidatePhonesCOwithoutPrefix(string phone)
        {
            if (!String.IsNullOrEmpty(phone))
            {
                string phoneValidation = "^[0-9]{9,10}$";

                if (Regex.IsMatch(phone, phoneValidation))
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The type is compared after ToUpper, so "dni" and "DNI" behave alike. RUT and any unknown
        /// type return false without looking at the number. In CE, \w also lets letters and
        /// underscores through, so "AB1234" passes.
        /// </summary>
        public static bool DocumentNumberIsValid(string documentType, string documentNumber)
        {
            string documentValidation;

            if (documentType.ToUpper() == "RUT")
            {
                return false;
            }
            else if (documentType.ToUpper() == "DNI")
            {
                //Instructions as regex:
                // 1.- Must have 8 digits
                documentValidation = "^[0-9]{8}$";
            }
            else if (documentType.ToUpper() == "CE")
            {
                //Instructions as regex:
                // 1.- Must have 6 to 8 or 10 characters
                documentValidation = "^(\\w{6,8}|\\w{10})$";
            }
            else if (documentType.ToUpper() == "PAS")
            {
                //Instructions as regex:
                // 1.- 2 to 13 length
                // 2.- Any number, any upper case and lower case letter
                documentValidation = "^[0-9a-zA-Z]{2,13}$";
            }
            else
            {
                return false;
            }

            if (Regex.IsMatch(documentNumber, documentValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Expects the dotted form "123.456.789-0". Only the start is anchored, so characters after
        /// the last digit still match.
        /// </summary>
        public static bool isNit(string documentNumber)
        {
            
            string documentValidation = "^\\d{3}\\.\\d{3}\\.\\d{3}\\-\\d{1}";

            if (Regex.IsMatch(documentNumber, documentValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// NIT here is ten bare digits ("1234567890"), not the dotted form that isNit and
        /// AddPersonalIdValidations accept. Unknown types return false.
        /// </summary>
        public static bool DocumentNumberIsValidCO(string documentType, string documentNumber)
        {
            string documentValidation;

            if (documentType.ToUpper() == "CE" || documentType.ToUpper() == "CC")
            {
                //Instructions as regex:
                // 1.- Must have 6 to 8 or 10 characters
                documentValidation = "^(\\w{6,8}|\\w{10})$";
            }
            else if (documentType.ToUpper() == "NIT")
            {
                //Instructions as regex:
                // 1.- Must have 10 digits
                documentValidation = "^\\d{10}$";
            }
            else if (documentType.ToUpper() == "NUIP")
            {
                //Instructions as regex:
                // 1.- Must have 10 or 11 digits
                documentValidation = "^(\\w{10}|\\d{11})$";
            }
            else
            {
                return false;
            }

            if (Regex.IsMatch(documentNumber, documentValidation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The country must match a case label exactly as written, accents included, because a
        /// switch on a string compares ordinally: "Chile" falls through to false. A known country
        /// with an unlisted type also ends at false through break. Only the layout is checked; no
        /// check digit is computed.
        /// </summary>
        public static bool AddPersonalIdValidations(string country, string documentType, string documentNumber)
        {
            switch (country)
            {
                case "CHILE":
                    // Accepts optional leading zeros, then digits with optional dot groups, an
                    // optional hyphen, and finally a digit or k/K. Both "12.345.678-5" and
                    // "12345678K" pass.
                    return Regex.IsMatch(documentNumber, "^0*(\\d{1,3}(\\.?\\d{3})*)\\-?([\\dkK])$");

                case "PERÚ":
                case "PERU":
                    if (documentType.ToUpper() == "DNI")
                    {
                        return Regex.IsMatch(documentNumber, "^[0-9]{8}$");
                    }
                    else if (documentType.ToUpper() == "CE")
                    {
                        return Regex.IsMatch(documentNumber, "^[0-9a-zA-Z]{2,12}$");
                    }
                    break;

                case "COLOMBIA":
                case "COLÔMBIA":
                    if (documentType.ToUpper() == "CC")
                    {
                        return Regex.IsMatch(documentNumber, "^(\\w{6,8}|\\w{10})$");
                    }
                    else if (documentType.ToUpper() == "CE")
                    {
                        return Regex.IsMatch(documentNumber, "^(\\w{6,8}|\\w{10})$");
                    }
                    else if (documentType.ToUpper() == "NUIP")
                    {
                        return Regex.IsMatch(documentNumber, "^(\\w{10}|\\d{11})$");
                    }
                    else if (documentType.ToUpper() == "NIT")
                    {
                        return Regex.IsMatch(documentNumber, "^\\d{3}\\.\\d{3}\\.\\d{3}\\-\\d{1}$");
                    }
                    break;

                case "BRASIL":
                case "BRAZIL":

                    if (documentType.ToUpper() == "CPF")
                    {
                        // The CPF must be fully punctuated, as in "111.222.333-44"; "11122233344"
                        // fails.
                        return Regex.IsMatch(documentNumber, "^((\\d{3}\\.\\d{3}\\.\\d{3}\\-\\d{2}))$");
                    }
                    else if (documentType.ToUpper() == "CNPJ")
                    {
                        // The CNPJ must have the form "11.222.333/4444-55".
                        return Regex.IsMatch(documentNumber, "^((\\d{2}\\.\\d{3}\\.\\d{3}\\/\\d{4}\\-\\d{2}))$");
                    }
                    
                    break;

                case "ARGENTINA":
                    if (documentType.ToUpper() == "DNI")
                    {
                        return Regex.IsMatch(documentNumber, "^[0-9]{8}$");
                    }
                    else if (documentType.ToUpper() == "CUIL/CUIT")
                    {
                        // Needs one of the listed two-digit starts, an optional non-digit
                        // separator, eight digits, another optional separator and one digit. Both
                        // "20-12345678-3" and "20123456783" pass.
                        return Regex.IsMatch(documentNumber, "^\\b(20|23|24|27|30|33|34)(\\D)?[0-9]{8}(\\D)?[0-9]$");
                    }
                    else if (documentType.ToUpper() == "CE")
                    {
                        return Regex.IsMatch(documentNumber, "^[0-9]{12}$");
                    }

                    break;

                case "ITALIA":
                case "ITÁLIA":
                    // Sixteen characters, with letters in upper case only; lower-case input fails.
                    return Regex.IsMatch(documentNumber, "^[A-Z]{6}[0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{3}[A-Z]$");

                case "ESPAÑA":
                case "ESPANHA":
                    // Either eight digits and a letter from the set, or X, Y or Z followed by
                    // seven digits and a letter. The letter is not checked against the digits.
                    return Regex.IsMatch(documentNumber, "^([0-9]{8}[TRWAGMYFPDXBNJZSQVHLCKET]{1}|[XYZ]{1}[0-9]{7}[TRWAGMYFPDXBNJZSQVHLCKET]{1})$");

                case "RUMANÍA":
                case "ROMÊNIA":
                    // Thirteen digits with no separators.
                    return Regex.IsMatch(documentNumber, "^[0-9]{13}$");
            }

            return false;
        }

        /// <summary>
        /// Created on first read and then reused; the instance methods keep no state of their own.
        /// </summary>
        public static TransverseUtilitiesAndroid Intance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TransverseUtilitiesAndroid();
                }

                return instance;
            }
        }

        /// <summary>
        /// IsLong picks ToastLength.Long instead of Short.
        /// </summary>
        public void ToastMessageCenter(Activity activity, String Message, Boolean IsLong)
        {
            Toast toast;

            if (IsLong)
            {
                toast = Toast.MakeText(activity, Message, ToastLength.Long);
            }
            else
            {
                toast = Toast.MakeText(activity, Message, ToastLength.Short);
            }
            // Toast.View is null on newer Android versions for text toasts, and then the text is
            // shown without centring.
            var v = (TextView)toast.View?.FindViewById(Android.Resource.Id.Message);
            if (v != null) v.Gravity = GravityFlags.Center;
            toast.Show();
        }

        /// <summary>
        /// Uses the field's window token to say which window's keyboard to hide; the activity only
        /// supplies the InputMethodManager.
        /// </summary>
        public void HideKeyboard(Activity activity, EditText editText)
        {
            InputMethodManager imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(editText.WindowToken, 0);
        }

        /// <summary>
        /// This toggles rather than shows, so calling it while the keyboard is already open can
        /// close it.
        /// </summary>
        public void VisibleKeyboard(Activity activity, EditText editText)
        {
            InputMethodManager imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInputFromWindow(editText.WindowToken, ShowSoftInputFlags.Forced, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Same toggle as VisibleKeyboard, but it uses the layout's window token instead of an
        /// EditText's.
        /// </summary>
        public void TextInputLayoutVisibleKeyboard(Activity activity, TextInputLayout textInputLayout)
        {
            InputMethodManager imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInputFromWindow(textInputLayout.WindowToken, ShowSoftInputFlags.Forced, HideSoftInputFlags.None);
        }

        public static bool ValidateEmail(string email)
        {
            // Local part is 2 to 64 of the listed characters; the domain ends in a label of 2 or more
            // letters or in 1 to 3 digits, with an optional bracket.
            var regex = new Regex(@"^([a-zA-Z0-9.\-_!#$%&’*+/=?^`{|}~àèìòùäëïöüáéíóúãõâêîôûç]){2,64}@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\]?)$");

            return regex.IsMatch(email);
        }

        public static bool BlockedAddress(string text)
        {


            List<string> blockedAddress = new List<string>();
            blockedAddress.Add("teste@teste.com");
            blockedAddress.Add("123456@teste.com");
            blockedAddress.Add("naosei@teste.com");
            blockedAddress.Add("naosei@company.example");

            bool wasFound = false;

            foreach (string element in blockedAddress)
            {
                if (element.Equals(text))
                {
                    wasFound = true;
                    break;
                }
            }

            return wasFound;


        }

        /// <summary>
        /// "+56912345678" passes as + 56, then 9, then eight digits; a number with 3 after the code
        /// fails.
        /// </summary>
        public static Boolean ValidatePhonesCL(string phone)
        {
            //Instructions as regex:
            // 1.- Start with +
            // 2.- Two digits (prefix) followed by 2 or 9 and 8 digits (phone)
            var regex = new Regex(@"^[+]{1}[0-9]{2}(2|9){1}[0-9]{8}$");

            return regex.IsMatch(phone);
        }

        /// <summary>
        /// Any nine digits with no +; unlike ValidatePhonesCLNoPref, the first digit may be
        /// anything.
        /// </summary>
        public static bool ValidatePhonesCLPrefix(string phone)
        {
            //Instructions as regex:
            // 1.- 9 digits
            var regex = new Regex(@"^\d{9}$");

            return regex.IsMatch(phone);
        }

        public static bool ValidatePhonesCLNoPref(string phone)
        {
            //Instructions as regex:
            // 1.- Start with 2 or 9
            // 2.- 8 digits
            var regex = new Regex(@"^(2|9){1}[0-9]{8}$");

            return regex.IsMatch(phone);
        }

        /// <summary>
        /// Any all-digit string gets the prefix, whatever its length: "912345678" becomes
        /// "+56912345678". Input containing + or other characters is returned unchanged.
        /// </summary>
        public static string AddPrefixToPhone(string phone)
        {
            if (Regex.IsMatch(phone, "^\\d+$"))
            {
                if (!phone.StartsWith("+"))
                {
                
                    // Adds Chile's dial code, the form ValidatePhonesCL expects.
                    phone = "+56" + phone;
                
                }
            }
            return phone;
        }

        /// <summary>
        /// Drops the first three characters, taken as + and a two-digit code: "+56912345678"
        /// becomes "912345678". Longer codes lose digits, and a string as short as "+5" makes
        /// Substring throw.
        /// </summary>
        public static string DeletePrefixToPhone(string phone)
        {
            if (phone.StartsWith("+"))
            {
                phone = phone.Substring(3, phone.Length - 3);
            }
            return phone;
        }

        /// <summary>
        /// Reads the versionName of this app's own package; flags 0 asks for no extra package data.
        /// </summary>
        public static String GetApplicationVersion(Context context)
        {
            String version = context.ApplicationContext.PackageManager.GetPackageInfo(context.ApplicationContext.PackageName, 0).VersionName;
            return version;
        }

    }
}
