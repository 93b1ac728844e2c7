// Stand-in for the company's backend API: the legacy store and the migration operations of the
// user-identity services (what MigrationLegacyServiceDelegate, MigrationAccountServiceDelegate and
// MigrationAccountEvvanixIdServiceDelegate call after a log-in), and the update of an account's
// consents (RegisterConsentServiceDelegate.UpdateUserConsents). A legacy account is an account of
// an older channel (e.g. the web portal); it is migrated into a new account, or merged into an
// existing one, and then belongs to that account (MergedInto).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public partial class Store
    {
        /// <summary>Accounts of the legacy channels.</summary>
        public List<LegacyAccount> LegacyAccounts { get; set; } = new List<LegacyAccount>();

        /// <summary>The migrations begun by a legacy log-in (createUser), by their token.</summary>
        public List<Migration> Migrations { get; set; } = new List<Migration>();

        /// <summary>The server's token issuer (the migration's sign-ins hand out its tokens).</summary>
        [JsonIgnore]
        public Tokens Tokens { get; set; }

        /// <summary>The legacy account whose username, e-mail or phone is the login name (channel when given).</summary>
        public LegacyAccount LegacyByLogin(string login, string channel = null)
        {
            return LegacyAccounts.FirstOrDefault(l => (string.Equals(l.Username, login, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(l.Email, login, StringComparison.OrdinalIgnoreCase)
                    || (l.PhoneNumber != null && l.PhoneNumber == login))
                && (string.IsNullOrEmpty(channel) || l.LegacyChannel == channel));
        }
    }

    public class LegacyAccount
    {
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>The legacy channel (e.g. PORTAL) the account belongs to.</summary>
        public string LegacyChannel { get; set; }
        /// <summary>The id the token endpoint hands back (header exuid) when this name logs in.</summary>
        public string Exuid { get; set; }
        public string Email { get; set; }
        /// <summary>With the dial code (e.g. +573157654321).</summary>
        public string PhoneNumber { get; set; }
        public string PersonalId { get; set; }
        /// <summary>The evvanixId of the account it was migrated or merged into; null while on its own.</summary>
        public string MergedInto { get; set; }
    }

    /// <summary>A migration of a legacy account, from the legacy log-in to the new account's sign-in.</summary>
    public class Migration
    {
        public string Token { get; set; }
        public string LegacyUsername { get; set; }
        public string LegacyChannel { get; set; }
        /// <summary>The new account made from the legacy one (createAccount).</summary>
        public string EvvanixId { get; set; }
        /// <summary>Whether the user was told the migration is closed (createNotify).</summary>
        public bool Notified { get; set; }
    }
}

namespace Backend.Operations
{
    static class MigrationOperations
    {
        /// <summary>A legacy log-in: the credentials (and exuid) checked, a migration begun; its token.</summary>
        [Rest("POST", "/migration/createUser")]
        static IResult GetLegacyUser(RestCall call)
        {
            string exuid = call.Str("exuid");
            var legacy = call.Store.LegacyAccounts.FirstOrDefault(l => !string.IsNullOrEmpty(exuid) && l.Exuid == exuid)
                ?? call.Store.LegacyByLogin(call.Str("username"));
            if (legacy == null || legacy.Password != call.Str("password"))
            {
                return Uid.Error(400, 40001, "Invalid legacy credentials");
            }

            var migration = new Migration
            {
                Token = "mt-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(),
                LegacyUsername = legacy.Username,
                LegacyChannel = legacy.LegacyChannel
            };
            call.Store.Migrations.Add(migration);

            return Uid.Ok(new { token = migration.Token });
        }

        /// <summary>The new account made from the migrated legacy account, with the data the user completed.</summary>
        [Rest("POST", "/migration/createAccount")]
        static IResult MigrationAccount(RestCall call)
        {
            var migration = MigrationOf(call);
            var legacy = migration == null ? null : call.Store.LegacyByLogin(migration.LegacyUsername, migration.LegacyChannel);
            if (legacy == null || migration.EvvanixId != null)
            {
                return Uid.Error(400, 40003, "Unknown or closed migration");
            }

            string email = call.Str("email");
            string phone = call.Str("phoneNumber");
            if (call.Store.UserByLogin(email) != null || call.Store.UserByLogin(phone) != null)
            {
                return Uid.Error(409, 40901, "An account with this e-mail or phone already exists");
            }

            // The document claim is "CC-1234567" (type and number) or a NIT as typed.
            var claim = (call.Body?["attributes"] as JsonArray)?.SelectMany(a => (a?["claims"] as JsonArray) ?? new JsonArray())
                .FirstOrDefault(c => c?["name"]?.ToString() == "personalId" || c?["name"]?.ToString() == "businessId");
            string document = claim?["value"]?.ToString() ?? "";
            string[] parts = document.Split('-', 2);
            bool typed = claim?["name"]?.ToString() == "personalId" && parts.Length == 2;

            var user = new User
            {
                Username = email,
                Password = legacy.Password,
                EvvanixId = Guid.NewGuid().ToString(),
                Email = email,
                TelefonoPrincipal = phone,
                Nombre = call.Str("firstName"),
                ApellidoPaterno = call.Str("lastName"),
                TipoDocumentoIdentidad = typed ? parts[0] : "NIT",
                NumeroDocumentoIdentidad = typed ? parts[1] : document,
                TipoCliente = typed ? "Persona" : "Empresa",
                IdCliente = typed ? parts[1] : document,
                Consents = ((call.Body?["consents"] as JsonArray) ?? new JsonArray()).Select(c => new UserConsent
                {
                    Id = c?["id"]?.ToString(),
                    Group = c?["group"]?.ToString(),
                    Given = c?["given"]?.GetValue<bool>() ?? false
                }).ToList()
            };
            call.Store.Users.Add(user);
            legacy.MergedInto = user.EvvanixId;
            migration.EvvanixId = user.EvvanixId;

            return Uid.Ok(new { evvanixId = user.EvvanixId });
        }

        /// <summary>Tells the user the migration into the account (evvanixId in the path) is closed.</summary>
        [Rest("POST", "/migration/createNotify/")]
        static IResult NotifyMigrationUser(RestCall call)
        {
            var migration = MigrationOf(call);
            var user = call.Store.UserByEvvanixId(call.Id);
            if (migration == null || user == null || migration.EvvanixId != call.Id)
            {
                return Uid.Error(400, 40003, "Unknown or closed migration");
            }

            migration.Notified = true;
            Console.WriteLine("backend: e-mail to " + user.Email + ": your account " + migration.LegacyUsername
                + " (" + migration.LegacyChannel + ") now signs in as " + user.Email);

            return Uid.Ok(new { success = true });
        }

        /// <summary>Signs in to the account the migrated legacy account now belongs to.</summary>
        [Rest("POST", "/migration/createAutologin")]
        static IResult MigrationAutologin(RestCall call)
        {
            var migration = MigrationOf(call);
            var legacy = migration == null ? null : call.Store.LegacyByLogin(migration.LegacyUsername, migration.LegacyChannel);
            var user = call.Store.UserByEvvanixId(migration?.EvvanixId ?? legacy?.MergedInto);
            if (user == null)
            {
                return Uid.Reply(40003, "Unknown or open migration", null);
            }

            return Uid.Ok(new { accessToken = call.Store.Tokens.IssueRefreshToken(user), oidcToken = (string)null });
        }

        /// <summary>Merges a legacy account into the signed-in account (evvanixId in the path).</summary>
        [Rest("POST", "/migration/createPortalAssociate/")]
        static IResult MergeAccount(RestCall call)
        {
            return Merge(call, call.Store.UserByEvvanixId(call.Id));
        }

        /// <summary>The same, during a migration into the new account (evvanixId in the path).</summary>
        [Rest("POST", "/migration/createAssociate/")]
        static IResult MergeAccountMigrationProcess(RestCall call)
        {
            var migration = MigrationOf(call);
            return Merge(call, migration?.EvvanixId == call.Id ? call.Store.UserByEvvanixId(call.Id) : null);
        }

        /// <summary>A log-in with a merged legacy account: the account it belongs to, signed in.</summary>
        [Rest("POST", "/migration/createReserveAssociate")]
        static IResult ReverseMergeAccount(RestCall call)
        {
            var legacy = call.Store.LegacyByLogin(call.Str("legacyUsername"), call.Str("legacyChannel"));
            var user = call.Store.UserByEvvanixId(legacy?.MergedInto);
            if (user == null || legacy.Password != call.Str("legacyPassword"))
            {
                return Uid.Error(400, 40001, "Invalid legacy credentials");
            }

            return Uid.Ok(new { evvanixId = user.EvvanixId, accessToken = call.Store.Tokens.IssueRefreshToken(user), oidcToken = (string)null });
        }

        /// <summary>The account's answers (evvanixId in the path) to the consents given in the body.</summary>
        [Rest("PATCH", "/register/updateConsentIdAccount/")]
        static IResult UpdateUserConsents(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Id);
            if (user == null)
            {
                return Uid.Error(404, 404, "Account " + call.Id + " not found");
            }

            foreach (var consent in (call.Body?["consents"] as JsonArray) ?? new JsonArray())
            {
                string id = consent?["id"]?.ToString();
                string group = consent?["group"]?.ToString();
                user.Consents.RemoveAll(c => c.Id == id && c.Group == group);
                user.Consents.Add(new UserConsent { Id = id, Group = group, Given = consent?["given"]?.GetValue<bool>() ?? false });
            }

            return Uid.Ok(new { evvanixId = user.EvvanixId });
        }

        static IResult Merge(RestCall call, User user)
        {
            if (user == null)
            {
                return Uid.Error(400, 40003, "Unknown account or migration");
            }

            var legacy = call.Store.LegacyByLogin(call.Str("legacyUsername"), call.Str("legacyChannel"));
            if (legacy == null || legacy.MergedInto != null || legacy.Password != call.Str("legacyPassword"))
            {
                return Uid.Error(400, 40001, "Invalid legacy credentials");
            }

            legacy.MergedInto = user.EvvanixId;
            return Uid.Ok(new { success = true });
        }

        static Migration MigrationOf(RestCall call)
        {
            string token = call.Str("token");
            return call.Store.Migrations.FirstOrDefault(m => !string.IsNullOrEmpty(token) && m.Token == token);
        }
    }
}
