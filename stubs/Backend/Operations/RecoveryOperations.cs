// Stand-in for the company's backend API: password and username recovery. The identity
// provisioning service (/provisioning/resetPassword, /provisioning/resetUsername), the account
// search by document that answers the keyId (/migration/retrieveAccountKeyId), and the customer
// profile service's own recovery by code (ESB "user": recoverPassword, setPassword). Codes are
// those of RegistrationOperations (Store.SendCode, Store.CheckCode).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Backend.Operations
{
    static class RecoveryOperations
    {
        /// <summary>A new password for the account of username, with the code sent to it: 200, 20001 expired, 20002 wrong.</summary>
        [Rest("POST", "/provisioning/resetPassword")]
        static IResult ResetPassword(RestCall call)
        {
            var user = call.Store.UserByLogin(call.Str("username"));
            int result = CheckCodeOf(call, user);
            if (result != 200)
            {
                return Uid.Reply(result, result == 20001 ? "Expired code" : "Invalid code", new { success = false });
            }

            user.Password = call.Str("newPassword");

            return Uid.Ok(new { success = true });
        }

        /// <summary>
        /// A new e-mail or phone (usernameType) for the account of keyId, with the code sent to the
        /// new one: 200, 20001 expired, 20002 wrong.
        /// </summary>
        [Rest("POST", "/provisioning/resetUsername")]
        static IResult ResetUsername(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Str("keyId"));
            string newUsername = call.Str("newUsername");
            int result = CheckCodeOf(call, user, newUsername);
            if (result != 200)
            {
                return Uid.Reply(result, result == 20001 ? "Expired code" : "Invalid code", new { success = false });
            }

            if (call.Store.UserByLogin(newUsername) != null)
            {
                return Uid.Error(400, 400, newUsername + " is already a username");
            }

            bool email = call.Str("usernameType") == "EMAIL";
            string old = email ? user.Email : user.TelefonoPrincipal;
            if (user.Username == old)
            {
                user.Username = newUsername;
            }

            if (email)
            {
                user.Email = newUsername;
            }
            else
            {
                user.TelefonoPrincipal = newUsername;
            }

            return Uid.Ok(new { success = true });
        }

        /// <summary>The accounts of a document (?personalId= "TYPE-NUMBER", encrypted), with the keyId that names each.</summary>
        [Rest("GET", "/migration/retrieveAccountKeyId")]
        static IResult GetUserKeyIdAccounts(RestCall call)
        {
            var user = call.Store.UserByDocument(Uid.Decrypt(call.Query("personalId")));
            var users = user == null ? new object[0] : new object[]
            {
                new
                {
                    usernames = new { email = user.Email, phoneNumber = user.TelefonoPrincipal, alphaNumeric = (string)null, keyId = user.EvvanixId },
                    legacyChannel = (string)null,
                    isEvvanixId = true,
                    personalIds = new[] { new { personalId = user.TipoDocumentoIdentidad + "-" + user.NumeroDocumentoIdentidad, personalIdCountry = "CO" } },
                    legacySocialProviders = user.SocialProviders.ToArray()
                }
            };

            return Uid.Ok(new { Users = users });
        }

        /// <summary>
        /// E-mails a code to the account (or registration) of a document (Username) for
        /// setPassword; CodigoValidacion is the code's verificationId. "136" for an unknown document.
        /// </summary>
        [Esb("/user/update", "recoverPassword")]
        static JsonObject RecoverPassword(EsbCall call)
        {
            string document = call.Str("Username");
            var user = call.Store.UserByDocument(document, true);
            if (user == null)
            {
                return Esb.Body("136", "Usuario no existe");
            }

            var code = call.Store.SendCode(user.Email, "EMAIL", "RECOVER_PASSWORD", user.NumeroDocumentoIdentidad);

            return Esb.Body("0", "OK", new { CodigoValidacion = code.VerificationId, user.Email });
        }

        /// <summary>The new password (PasswordNueva) of the document (Username) with the code recoverPassword sent; "01" for a wrong or expired code.</summary>
        [Esb("/user/update", "setPassword")]
        static JsonObject SetPassword(EsbCall call)
        {
            var user = call.Store.UserByDocument(call.Str("Username"), true);
            var sent = user == null ? null : call.Store.OtpCodes.LastOrDefault(c => c.Username == user.NumeroDocumentoIdentidad && c.Code == call.Str("CodigoValidacion") && !c.Used);
            if (sent == null || sent.Expires < DateTime.UtcNow)
            {
                return Esb.Body("01", "Código inválido o vencido");
            }

            user.Password = call.Str("PasswordNueva");
            sent.Used = true;

            return Esb.Body("0", "OK");
        }

        /// <summary>
        /// Checks the request's verificationId and code, and that the code went to the user (or,
        /// for a new username, to that contact); the code is used up on success.
        /// </summary>
        static int CheckCodeOf(RestCall call, User user, string contact = null)
        {
            var sent = call.Store.OtpCodes.FirstOrDefault(c => c.VerificationId == call.Str("verificationId"));
            bool ownCode = sent != null && user != null && (contact != null ? sent.Contact == contact || sent.Username == contact
                : call.Store.UserByLogin(sent.Contact) == user || call.Store.UserByLogin(sent.Username ?? "") == user);
            if (!ownCode)
            {
                return 20002;
            }

            int result = call.Store.CheckCode(sent.VerificationId, call.Str("code"));
            if (result == 200)
            {
                sent.Used = true;
            }

            return result;
        }
    }
}
