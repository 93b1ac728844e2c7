// Stand-in for the company's backend API: the account changes of the profile tab (the
// user-identity provisioning changes of ProvisioningChangeServiceDelegate: the password and the
// username; the identity document added to an account and the account deletion of
// RegisterAccountServiceDelegate). Its "Editar datos personales" (setProfile) is served with the
// registration's profile writes in RegistrationOperations.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The identity documents added to accounts after registration (the profile tab's "Agregar documento").</summary>
        public List<PersonalId> PersonalIds { get; set; } = new List<PersonalId>();
    }

    public class PersonalId
    {
        public string EvvanixId { get; set; }
        /// <summary>The country code the app sends (CO, CL, ...; empty for a country it does not name).</summary>
        public string Country { get; set; }
        /// <summary>As the app sends it, e.g. CC-52998877 or 12345678-9.</summary>
        public string Value { get; set; }
    }
}

namespace Backend.Operations
{
    static class ProfileOperations
    {
        /// <summary>Sets the account's password to newPassword (an empty one is refused).</summary>
        [Rest("POST", "/provisioning/changePassword/")]
        static IResult ChangePassword(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Id);
            if (user == null)
            {
                return Uid.Error(404, 40401, "Account not found");
            }

            string newPassword = call.Str("newPassword");
            if (string.IsNullOrEmpty(newPassword))
            {
                return Uid.Error(400, 40001, "Invalid request", new[] { new { field = "newPassword", message = "required" } });
            }

            user.Password = newPassword;
            return Uid.Ok(new { success = true });
        }

        /// <summary>
        /// Replaces the account's e-mail (usernameType EMAIL) or phone (PHONE) with newUsername once
        /// the code sent to it checks out (20001 expired, 20002 wrong); 409 when another account has it.
        /// </summary>
        [Rest("POST", "/provisioning/changeUser/")]
        static IResult ChangeUsername(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Id);
            string newUsername = call.Str("newUsername");
            if (user == null || string.IsNullOrEmpty(newUsername))
            {
                return Uid.Error(400, 400, "Bad Request");
            }

            var holder = call.Store.UserByLogin(newUsername);
            if (holder != null && holder != user)
            {
                return Uid.Error(409, 409, "Conflict");
            }

            int result = call.Store.CheckCode(call.Str("verificationId"), call.Str("code"));
            if (result != 200)
            {
                return Uid.Reply(result, result == 20001 ? "Expired code" : "Invalid code", new { success = false });
            }

            if (call.Str("usernameType") == "EMAIL")
            {
                if (user.Username == user.Email)
                {
                    user.Username = newUsername;
                }
                user.Email = newUsername;
            }
            else
            {
                user.TelefonoPrincipal = newUsername;
            }

            return Uid.Ok(new { success = true });
        }

        /// <summary>Deletes the account: it can no longer log in nor be found.</summary>
        [Rest("DELETE", "/register/deleteIdAccount/")]
        static IResult DeleteAccount(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Id);
            if (user == null)
            {
                return Uid.Error(400, 40401, "Account not found");
            }

            call.Store.Users.Remove(user);
            return Uid.Ok(new { success = true });
        }

        /// <summary>
        /// Adds the personalId claims of attributes[] to the account. One held by another account
        /// (added, or its registration document) is a 409 "Conflict"; one the account already holds
        /// is a 403 "Forbidden".
        /// </summary>
        [Rest("PATCH", "/register/updateIdAccount/")]
        static IResult AddPersonalId(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Id);
            if (user == null)
            {
                return Uid.Error(400, 40401, "Account not found");
            }

            var documents = (call.Body?["attributes"] as JsonArray ?? new JsonArray())
                .SelectMany(a => (a?["claims"] as JsonArray ?? new JsonArray())
                    .Where(c => c?["name"]?.ToString() == "personalId")
                    .Select(c => new PersonalId { EvvanixId = user.EvvanixId, Country = a["country"]?.ToString(), Value = c["value"]?.ToString() }))
                .ToList();
            if (documents.Count == 0 || documents.Any(d => string.IsNullOrEmpty(d.Value)))
            {
                return Uid.Error(400, 400, "Bad Request");
            }

            foreach (var document in documents)
            {
                string number = Regex.Replace(document.Value, "^[A-Z]+-", "");
                var holders = call.Store.PersonalIds.Where(p => p.Value == document.Value).Select(p => p.EvvanixId)
                    .Concat(call.Store.Users.Where(u => u.NumeroDocumentoIdentidad == number).Select(u => u.EvvanixId))
                    .ToList();
                if (holders.Any(id => id != user.EvvanixId))
                {
                    return Uid.Error(409, 409, "Conflict");
                }
                if (holders.Count > 0)
                {
                    return Uid.Error(403, 403, "Forbidden");
                }
            }

            call.Store.PersonalIds.AddRange(documents);
            return Uid.Ok(new { success = true });
        }
    }
}
