// Stand-in for the company's backend API: the account look-ups of the user-identity services
// (what ProfileServiceDelegate and MigrationAccountServiceDelegate read after a log-in).
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Backend.Operations
{
    static class AccountOperations
    {
        /// <summary>The accounts whose login name (?username=) or document (?personalId=, "TYPE-NUMBER" or the number, encrypted) is given.</summary>
        [Rest("GET", "/profile/searchAccount")]
        static IResult SearchAccount(RestCall call)
        {
            var accounts = Find(call).Select(u => new
            {
                evvanixId = u.EvvanixId,
                email = u.Email,
                firstName = u.Nombre,
                lastName = u.ApellidoPaterno,
                phoneNumber = u.TelefonoPrincipal,
                enabled = true,
                fastRegistration = false
            });

            return Uid.Ok(new { accounts = accounts.ToArray() });
        }

        /// <summary>
        /// The accounts of a login name or document (values encrypted outside production): an
        /// account that has either, the account that a migrated or merged legacy account of them
        /// now belongs to, and the legacy accounts of both that belong to no account yet.
        /// </summary>
        [Rest("GET", "/migration/retrieveAccount")]
        static IResult GetUserAccounts(RestCall call)
        {
            string username = Uid.Decrypt(call.Query("username"));
            string personalId = Uid.Decrypt(call.Query("personalId"));
            var legacyOfBoth = call.Store.LegacyAccounts.Where(l => (username == "" || call.Store.LegacyByLogin(username, l.LegacyChannel) == l)
                    && (personalId == "" || l.PersonalId == personalId)).ToList();
            var users = call.Store.Users.Where(u => (username != "" && call.Store.UserByLogin(username) == u)
                    || (personalId != "" && call.Store.UserByDocument(personalId) == u)
                    || legacyOfBoth.Any(l => l.MergedInto == u.EvvanixId))
                .Select(u => new
                {
                    usernames = new { email = u.Email, phoneNumber = u.TelefonoPrincipal, alphaNumeric = (string)null },
                    legacyChannel = (string)null,
                    isEvvanixId = true,
                    personalIds = new[] { new { personalId = u.NumeroDocumentoIdentidad, personalIdCountry = "CO" } },
                    legacySocialProviders = u.SocialProviders.ToArray()
                });

            var legacyAccounts = legacyOfBoth.Where(l => l.MergedInto == null)
                .Select(l => new
                {
                    usernames = new { email = l.Email, phoneNumber = l.PhoneNumber, alphaNumeric = l.Email == null && l.PhoneNumber == null ? l.Username : null },
                    legacyChannel = l.LegacyChannel,
                    isEvvanixId = false,
                    personalIds = l.PersonalId == null ? new object[0] : new object[] { new { personalId = l.PersonalId, personalIdCountry = "CO" } },
                    legacySocialProviders = new string[0]
                });

            return Uid.Ok(new { Users = users.Cast<object>().Concat(legacyAccounts).ToArray() });
        }

        /// <summary>The customer profile of the account (evvanixID, else Username).</summary>
        [Esb("/user/retrieve", "getProfile")]
        static JsonObject GetProfile(EsbCall call)
        {
            var user = call.Account();
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            return Esb.Body("0", "OK", new
            {
                user.Nombre,
                user.SegundoNombre,
                user.ApellidoPaterno,
                user.ApellidoMaterno,
                user.Email,
                user.IdCliente,
                user.TipoDocumentoIdentidad,
                user.NumeroDocumentoIdentidad,
                user.TelefonoPrincipal,
                user.TelefonoSecundario,
                user.TipoCliente,
                IdUsuario = user.EvvanixId
            });
        }

        static System.Collections.Generic.IEnumerable<User> Find(RestCall call)
        {
            string username = Uid.Decrypt(call.Query("username"));
            string personalId = Uid.Decrypt(call.Query("personalId"));

            return call.Store.Users.Where(u => (username == "" || call.Store.UserByLogin(username) == u)
                && (personalId == "" || call.Store.UserByDocument(personalId) == u));
        }
    }
}
