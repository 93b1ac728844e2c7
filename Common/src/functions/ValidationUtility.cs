using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Data.models.Home;
using Data.models.ManageLocalData;
using Data.models.Response.Debt.Retrieve;
using Data.models.Response.Notification;
using Data.models.Response.User.Retrieve;
using Data.models.Session;

namespace Common.functions
{
    /// <summary>
    /// Shared helpers: date and amount formatting for display, Colombian supply numbers and their
    /// check digit, phone and RUT checks, and the local session records kept in Realm.
    /// </summary>
    public static class ValidationUtility
    {
        /// <summary>
        /// The general date format: every date is stored and compared in this form.
        /// </summary>
        private const string GENERAL_DATE_FORMAT = "dd/MM/yyyy";

        private static readonly CultureInfo CultureCO = CultureInfo.GetCultureInfo("es-CO");

        /// <summary>
        /// Forms the services send dates in; the general format is tried first.
        /// </summary>
        private static readonly string[] AcceptedDateFormats =
        {
            GENERAL_DATE_FORMAT,
            "d/M/yyyy",
            "dd/MM/yyyy HH:mm:ss",
            "dd/MM/yyyy HH:mm",
            "dd/MM/yyyy HH",
            "dd-MM-yyyy",
            "dd.MM.yyyy",
            "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm:ss",
            "yyyy-MM-ddTHH:mm:ss.fff",
            "yyyy-MM-ddTHH:mm:ssK",
            "yyyy-MM-ddTHH:mm:ss.fffK",
            "yyyy-MM-dd HH:mm:ss",
            "yyyy/MM/dd",
            "yyyyMMdd",
        };

        /// <summary>
        /// Weights of the Colombian modulo-11 check digit, applied from the rightmost digit.
        /// </summary>
        private static readonly int[] CheckDigitWeightsCO = { 3, 7, 13, 17, 19, 23, 29, 37, 41, 43, 47, 53, 59, 67, 71 };

        #region Dates

        /// <summary>
        /// Formats a date in the general format, e.g. "15/03/2024".
        /// </summary>
        public static string FormatDateToString(DateTime date)
        {
            return date.ToString(GENERAL_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a date in the general format (or any other accepted form). Text that is not a
        /// date gives DateTime.MinValue, so such items sort first.
        /// </summary>
        public static DateTime FormatStringToDate(string date)
        {
            return TryParseDate(date, out DateTime result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// Rewrites a date sent by a service ("2024-03-15", "20240315", "15/03/2024 10:00:00", ...)
        /// in the general format "15/03/2024". Null or empty gives an empty string; text that is
        /// not a date is returned as it came.
        /// </summary>
        public static string FormatDateStringToGeneralFormatString(string date)
        {
            if (string.IsNullOrWhiteSpace(date))
            {
                return string.Empty;
            }

            return TryParseDate(date, out DateTime result) ? FormatDateToString(result) : date;
        }

        /// <summary>
        /// Day and month only, e.g. "15/03".
        /// </summary>
        public static string FormatDateToStringOnlyDaysAndMonths(DateTime date)
        {
            return date.ToString("dd/MM", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The year only, e.g. "2024".
        /// </summary>
        public static string FormatDateToStringOnlyYear(DateTime date)
        {
            return date.ToString("yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The short month name in the given culture, without the abbreviation dot, e.g. "mar" for
        /// March in "es-CO".
        /// </summary>
        public static string FormatDateToStringOnlyMonthInWords(DateTime date, string culture)
        {
            return date.ToString("MMM", CultureInfo.GetCultureInfo(culture)).TrimEnd('.');
        }

        /// <summary>
        /// Reads a date in one exact format and writes it in another, both in Spanish (Colombia),
        /// e.g. ("15/03/2024 10", "dd/MM/yyyy HH", "dd/MMMM/yyyy") gives "15/marzo/2024".
        /// </summary>
        public static string ConvertDateStringToEspecificFormat(string date, string currentFormat, string newFormat)
        {
            DateTime result = DateTime.ParseExact(date, currentFormat, CultureCO);
            return result.ToString(newFormat, CultureCO);
        }

        private static bool TryParseDate(string date, out DateTime result)
        {
            result = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(date))
            {
                return false;
            }

            return DateTime.TryParseExact(date.Trim(), AcceptedDateFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces, out result);
        }

        #endregion

        #region Text and amounts

        /// <summary>
        /// Null becomes an empty string and surrounding spaces are removed, so stored text is never
        /// null.
        /// </summary>
        public static string ValidationString(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
        }

        /// <summary>
        /// The integer part of an amount as plain digits: a final decimal part of one or two digits
        /// (after "." or ",") is dropped and thousands separators are removed, so "150000.00",
        /// "150.000" and "150.000,50" all give "150000". Null, empty or digit-less text gives "0".
        /// </summary>
        public static string ReturnStringValueOnlyInteger(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "0";
            }

            string text = value.Trim();
            bool negative = text.StartsWith("-");

            Match decimals = Regex.Match(text, "[.,][0-9]{1,2}$");
            if (decimals.Success)
            {
                text = text.Substring(0, decimals.Index);
            }

            string digits = new string(text.Where(char.IsDigit).ToArray()).TrimStart('0');
            if (digits.Length == 0)
            {
                return "0";
            }

            return negative ? "-" + digits : digits;
        }

        /// <summary>
        /// The integer part of an amount grouped in thousands with dots, e.g. "1500000" gives
        /// "1.500.000".
        /// </summary>
        public static string FormattedAmount(string value)
        {
            string integer = ReturnStringValueOnlyInteger(value);
            bool negative = integer.StartsWith("-");
            string digits = negative ? integer.Substring(1) : integer;

            StringBuilder grouped = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % 3 == 0)
                {
                    grouped.Append('.');
                }
                grouped.Append(digits[i]);
            }

            return negative ? "-" + grouped : grouped.ToString();
        }

        /// <summary>
        /// The amount with the peso sign, e.g. "150000" gives "$150.000" and "-2000" gives
        /// "-$2.000".
        /// </summary>
        public static string ReturnFormattedAmountWithSymbols(string value)
        {
            string amount = FormattedAmount(value);
            return amount.StartsWith("-") ? "-$" + amount.Substring(1) : "$" + amount;
        }

        /// <summary>
        /// Same as ReturnFormattedAmountWithSymbols with a space after the sign, as the invoice
        /// history shows it: "150000" gives "$ 150.000".
        /// </summary>
        public static string ReturnFormattedAmountWithSymbolsOther(string value)
        {
            string amount = FormattedAmount(value);
            return amount.StartsWith("-") ? "-$ " + amount.Substring(1) : "$ " + amount;
        }

        #endregion

        #region Supply number and check digits

        /// <summary>
        /// The supply number as the services expect it: spaces and a trailing check digit written
        /// after a dash are removed, so "1234567-8" gives "1234567". Null or empty is returned as
        /// it came.
        /// </summary>
        public static string SupplyCOLCast(string supplyNumber)
        {
            if (string.IsNullOrEmpty(supplyNumber))
            {
                return supplyNumber;
            }

            string number = supplyNumber.Replace(" ", string.Empty);
            int dash = number.LastIndexOf('-');
            if (dash > 0 && dash == number.Length - 2)
            {
                number = number.Substring(0, dash);
            }

            return number;
        }

        /// <summary>
        /// The check digit of a Colombian number (modulo 11): each digit from the right is
        /// multiplied by 3, 7, 13, 17, 19, ... and the sum taken modulo 11; remainders 0 and 1 are
        /// the digit itself, any other r gives 11 - r. Non-digit characters are ignored; with no
        /// digits the result is empty.
        /// </summary>
        public static string AddCheckDigitCol(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return string.Empty;
            }

            string digits = new string(number.Where(char.IsDigit).ToArray());
            if (digits.Length == 0)
            {
                return string.Empty;
            }

            int sum = 0;
            for (int i = 0; i < digits.Length && i < CheckDigitWeightsCO.Length; i++)
            {
                sum += (digits[digits.Length - 1 - i] - '0') * CheckDigitWeightsCO[i];
            }

            int remainder = sum % 11;
            int checkDigit = remainder > 1 ? 11 - remainder : remainder;
            return checkDigit.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when a client number written "number-digit" (e.g. "1234567-8") carries the check
        /// digit AddCheckDigitCol computes for its number.
        /// </summary>
        public static bool CheckDVCol(string clientNumber)
        {
            if (string.IsNullOrEmpty(clientNumber))
            {
                return false;
            }

            Match match = Regex.Match(clientNumber.Trim(), "^([0-9]+)-([0-9])$");
            if (!match.Success)
            {
                return false;
            }

            return AddCheckDigitCol(match.Groups[1].Value) == match.Groups[2].Value;
        }

        /// <summary>
        /// Checks a Chilean RUT with its modulo-11 verifier, written with or without dots and dash,
        /// e.g. "12.345.678-5" or "123456785". Verifier 10 is written "K" and 11 is "0".
        /// </summary>
        public static bool ModuleOnceIsValid(string rut)
        {
            if (string.IsNullOrWhiteSpace(rut))
            {
                return false;
            }

            string clean = rut.Trim().Replace(".", string.Empty).Replace("-", string.Empty).ToUpperInvariant();
            if (!Regex.IsMatch(clean, "^[0-9]{1,9}[0-9K]$"))
            {
                return false;
            }

            string body = clean.Substring(0, clean.Length - 1);
            char verifier = clean[clean.Length - 1];

            int sum = 0;
            int factor = 2;
            for (int i = body.Length - 1; i >= 0; i--)
            {
                sum += (body[i] - '0') * factor;
                factor = factor == 7 ? 2 : factor + 1;
            }

            int result = 11 - (sum % 11);
            char expected = result == 11 ? '0' : result == 10 ? 'K' : (char)('0' + result);
            return verifier == expected;
        }

        #endregion

        #region Phones (Colombia)

        /// <summary>
        /// A Colombian mobile as the case service stores it: exactly 10 digits, no prefix.
        /// </summary>
        public static bool ValidatePhoneCoSaleforce(string phone)
        {
            return !string.IsNullOrEmpty(phone) && Regex.IsMatch(phone, "^[0-9]{10}$");
        }

        /// <summary>
        /// Colombian mobiles start with 3.
        /// </summary>
        public static bool ValidatePhoneStartInThreeCO(string phone)
        {
            return !string.IsNullOrEmpty(phone) && phone.StartsWith("3");
        }

        /// <summary>
        /// The second (landline) phone is optional: empty passes, otherwise 7 to 10 digits.
        /// </summary>
        public static bool ValidateSecondPhoneCo(string phone)
        {
            return string.IsNullOrEmpty(phone) || Regex.IsMatch(phone, "^[0-9]{7,10}$");
        }

        /// <summary>
        /// Landlines of the service area start with 7.
        /// </summary>
        public static bool ValidateSecondPhoneStartInSevenCO(string phone)
        {
            return !string.IsNullOrEmpty(phone) && phone.StartsWith("7");
        }

        #endregion

        #region Local session

        /// <summary>
        /// Stores the signed-in user: the first UserSession is updated in place, or one is created.
        /// Password holds what the token refresh sends back (the password or the refresh token).
        /// </summary>
        public static void SaveUserSession(string username, string password, GetProfileBody userData, string typeDocument)
        {
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

            DataManager.RealmInstance.Write(() =>
            {
                if (userSession == null)
                {
                    userSession = new UserSession();
                }

                userSession.Username = username;
                userSession.Password = password;
                userSession.userData = userData;
                userSession.TypeDocument = typeDocument;

                DataManager.RealmInstance.Add(userSession, true);
            });
        }

        /// <summary>
        /// Keeps the new refresh token on the stored session, where the next refresh reads it.
        /// Without a stored session nothing changes.
        /// </summary>
        public static void UpdateRefreshToken(string refreshToken)
        {
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                DataManager.RealmInstance.Write(() =>
                {
                    userSession.Password = refreshToken;
                });
            }
        }

        /// <summary>
        /// Keeps the new id token on the stored session. Without a stored session nothing changes.
        /// </summary>
        public static void UpdateTokenId(string tokenId)
        {
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                DataManager.RealmInstance.Write(() =>
                {
                    userSession.token_id = tokenId;
                });
            }
        }

        /// <summary>
        /// Drops the cached profile of the stored session so it is fetched again.
        /// </summary>
        public static void DeleteUserDataOnUserSession()
        {
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                DataManager.RealmInstance.Write(() =>
                {
                    userSession.userData = null;
                });
            }
        }

        /// <summary>
        /// Removes the stored session only; the account and cached data stay.
        /// </summary>
        public static void DeleteUserSession()
        {
            DataManager.RealmInstance.Write(() =>
            {
                DataManager.RealmInstance.RemoveAll<UserSession>();
            });
        }

        /// <summary>
        /// Stores the signed-in account as the only AccountInfo, with the given country, and keeps
        /// it as DataManager.AccountInfoResponse.
        /// </summary>
        public static void SaveAccountInfo(AccountInfoResponse account, string countryCode)
        {
            DataManager.AccountInfoResponse = account;

            DataManager.RealmInstance.Write(() =>
            {
                DataManager.RealmInstance.RemoveAll<AccountInfo>();

                AccountInfo accountInfo = new AccountInfo
                {
                    evvanixId = account.evvanixId,
                    email = account.email,
                    firstName = account.firstName,
                    lastName = account.lastName,
                    phoneNumber = account.phoneNumber,
                    enabled = account.enabled,
                    fastRegistration = account.fastRegistration,
                    countryCode = countryCode,
                };

                DataManager.RealmInstance.Add(accountInfo);
            });
        }

        /// <summary>
        /// After a username change: an e-mail replaces the stored account's e-mail, anything else
        /// its phone number. Without a stored account nothing changes.
        /// </summary>
        public static void UpdateUsernameAccountInfo(string username)
        {
            AccountInfo accountInfo = DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            if (accountInfo == null || string.IsNullOrEmpty(username))
            {
                return;
            }

            DataManager.RealmInstance.Write(() =>
            {
                if (username.Contains("@"))
                {
                    accountInfo.email = username;
                }
                else
                {
                    accountInfo.phoneNumber = username;
                }
            });

            if (DataManager.AccountInfoResponse != null)
            {
                if (username.Contains("@"))
                {
                    DataManager.AccountInfoResponse.email = username;
                }
                else
                {
                    DataManager.AccountInfoResponse.phoneNumber = username;
                }
            }
        }

        /// <summary>
        /// Signs the user out locally: the session, the account and everything cached for them
        /// (supplies, debts, notifications, load dates) are removed, and the in-memory account
        /// and login data are cleared. Values of flows that have not finished (registration,
        /// recovery) are kept.
        /// </summary>
        public static void CloseSession()
        {
            DataManager.RealmInstance.Write(() =>
            {
                DataManager.RealmInstance.RemoveAll<UserSession>();
                DataManager.RealmInstance.RemoveAll<AccountInfo>();
                DataManager.RealmInstance.RemoveAll<SupplyPrincipal>();
                DataManager.RealmInstance.RemoveAll<ListaSuministro>();
                DataManager.RealmInstance.RemoveAll<DigitalTicketStatus>();
                DataManager.RealmInstance.RemoveAll<GetDebtsByServiceListModel>();
                DataManager.RealmInstance.RemoveAll<ListNotifications>();
                DataManager.RealmInstance.RemoveAll<ManageLocalData>();
            });

            DataManager.AccountInfoResponse = null;
            DataManager.SessionData = null;
            DataManager.LoginData = null;
            DataManager.SocialLogin = false;
        }

        /// <summary>
        /// Same as CloseSession.
        /// </summary>
        public static void CloseSesion()
        {
            CloseSession();
        }

        #endregion

        #region Local cached data

        /// <summary>
        /// Removes the cached supplies and the principal supply, so they are loaded again.
        /// </summary>
        public static void DeleteListSupply()
        {
            DataManager.RealmInstance.Write(() =>
            {
                DataManager.RealmInstance.RemoveAll<ListaSuministro>();
                DataManager.RealmInstance.RemoveAll<SupplyPrincipal>();
            });
        }

        /// <summary>
        /// Removes every stored notification.
        /// </summary>
        public static void DeleteListNotification()
        {
            DataManager.RealmInstance.Write(() =>
            {
                DataManager.RealmInstance.RemoveAll<ListNotifications>();
            });
        }

        /// <summary>
        /// Clears the supply info of one supply, both on its list entry and on the principal
        /// supply when that is the same supply.
        /// </summary>
        public static void DeleteSupplyInfoFromSupplyAndListRealm(string numberClient)
        {
            ListaSuministro supply = DataManager.RealmInstance.All<ListaSuministro>().FirstOrDefault(x => x.CodigoSuministro == numberClient);
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault(x => x.CodigoSuministro == numberClient);

            DataManager.RealmInstance.Write(() =>
            {
                if (supply != null)
                {
                    supply.SupplyInfo = null;
                }

                if (supplyPrincipal != null)
                {
                    supplyPrincipal.SupplyInfo = null;
                }
            });
        }

        #endregion
    }
}
