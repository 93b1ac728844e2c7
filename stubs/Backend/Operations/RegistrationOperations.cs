// Stand-in for the company's backend API: registration and the codes it sends. The customer
// profile service (ESB "user": createNewAccount, setProfile; "clientinfo": getClientInfo;
// "registrationfast"), the identity account service (/register/createAccount), the status
// service (/changestatus/update) and the one-time codes (/register/createRequestOTP,
// /register/createRequestOTPKeyId, /register/createVerifyOTP). A code "sent" by SMS or e-mail is
// printed on the console ("backend: SMS to ... code ...") and kept in Store.OtpCodes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public partial class Store
    {
        /// <summary>How long a code sent by SMS or e-mail can be used.</summary>
        public static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(10);

        /// <summary>Customer profiles written by createNewAccount before their account exists.</summary>
        public List<User> Profiles { get; set; } = new List<User>();

        /// <summary>The codes sent by SMS or e-mail, newest last.</summary>
        public List<OtpCode> OtpCodes { get; set; } = new List<OtpCode>();

        /// <summary>The registration status of each document ("CC-79888777" -> "R2", "R4").</summary>
        public Dictionary<string, string> RegistrationStatus { get; set; } = new Dictionary<string, string>();

        /// <summary>The account (or, with profiles, the profile) of a document given as "TYPE-NUMBER" or as the number alone.</summary>
        public User UserByDocument(string document, bool profiles = false)
        {
            var all = profiles ? Users.Concat(Profiles) : Users;
            return all.FirstOrDefault(u => !string.IsNullOrEmpty(document) && (u.TipoDocumentoIdentidad + "-" + u.NumeroDocumentoIdentidad == document
                || u.NumeroDocumentoIdentidad == document));
        }

        /// <summary>Sends a new six-digit code: prints it as the SMS or e-mail would carry it and keeps it.</summary>
        public OtpCode SendCode(string contact, string contactType, string process, string username)
        {
            var code = new OtpCode
            {
                VerificationId = Guid.NewGuid().ToString(),
                Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6"),
                Contact = contact,
                ContactType = contactType,
                Process = process,
                Username = username,
                Expires = DateTime.UtcNow + CodeLifetime
            };
            OtpCodes.Add(code);
            Console.WriteLine("backend: " + (contactType == "EMAIL" ? "e-mail" : "SMS") + " to " + contact + " (" + process + "): code " + code.Code);

            return code;
        }

        /// <summary>Checks a code against its verificationId: 200 (and uses it up), 20001 expired, 20002 wrong.</summary>
        public int CheckCode(string verificationId, string code)
        {
            var sent = OtpCodes.FirstOrDefault(c => c.VerificationId == verificationId);
            if (sent == null || sent.Used || sent.Code != code)
            {
                return 20002;
            }

            if (sent.Expires < DateTime.UtcNow)
            {
                return 20001;
            }

            sent.Verified = true;
            return 200;
        }

        /// <summary>
        /// Creates the identity account of a registration (and moves its customer profile, if
        /// createNewAccount wrote one, into it); null when the e-mail, phone or document already
        /// has an account.
        /// </summary>
        public User CreateAccount(JsonNode body)
        {
            string email = body["email"]?.ToString();
            string phone = body["phoneNumber"]?.ToString();
            var claim = body["attributes"]?[0]?["claims"]?[0];
            string document = claim?["value"]?.ToString() ?? "";
            if (claim?["name"]?.ToString() == "businessId")
            {
                // A NIT comes formatted as 900.123.456-7: the number with its check digit.
                document = "NIT-" + document.Replace(".", "").Replace("-", "");
            }

            if (Users.Any(u => (!string.IsNullOrEmpty(email) && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase))
                || (!string.IsNullOrEmpty(phone) && u.TelefonoPrincipal == phone)) || UserByDocument(document) != null)
            {
                return null;
            }

            var user = UserByDocument(document, true) ?? new User();
            Profiles.Remove(user);
            int dash = document.IndexOf('-');
            user.Username = email;
            user.Password = body["password"]?.ToString();
            user.EvvanixId = Guid.NewGuid().ToString();
            user.Email = email;
            user.TelefonoPrincipal = phone;
            user.Nombre = body["firstName"]?.ToString();
            user.ApellidoPaterno = body["lastName"]?.ToString();
            user.TipoDocumentoIdentidad = dash > 0 ? document.Substring(0, dash) : user.TipoDocumentoIdentidad;
            user.NumeroDocumentoIdentidad = dash > 0 ? document.Substring(dash + 1) : document;
            user.TipoCliente ??= claim?["name"]?.ToString() == "businessId" ? "Empresa" : "Persona";
            user.IdCliente ??= user.NumeroDocumentoIdentidad;
            user.Consents = (body["consents"] as JsonArray ?? new JsonArray())
                .Select(c => new UserConsent { Id = c["id"]?.ToString(), Group = c["group"]?.ToString(), Given = c["given"]?.GetValue<bool>() == true })
                .ToList();
            Users.Add(user);

            return user;
        }
    }

    /// <summary>A code sent by SMS or e-mail.</summary>
    public class OtpCode
    {
        public string VerificationId { get; set; }
        public string Code { get; set; }
        public string Contact { get; set; }
        /// <summary>PHONE or EMAIL.</summary>
        public string ContactType { get; set; }
        /// <summary>REGISTRATION, RESET_PASSWORD, RESET_USERNAME, ...</summary>
        public string Process { get; set; }
        public string Username { get; set; }
        public DateTime Expires { get; set; }
        public bool Verified { get; set; }
        public bool Used { get; set; }
    }
}

namespace Backend.Operations
{
    static class RegistrationOperations
    {
        /// <summary>The customer record of a document, when the given e-mail or mobile (if any) is its own; "2" otherwise.</summary>
        [Esb("/clientinfo/retrieve", "getClientInfo")]
        static JsonObject GetClientInfo(EsbCall call)
        {
            string email = call.Str("Email");
            string mobile = call.Str("Movil");
            var client = call.Store.Clients.FirstOrDefault(c => c.TipoDocumento == call.Str("TipoDocumento") && c.NumeroDocumento == call.Str("NumeroDocumento")
                && (string.IsNullOrEmpty(email) || string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(mobile) || c.Movil == mobile));
            if (client == null)
            {
                return Esb.Body("2", "Cliente no encontrado");
            }

            return Esb.Body("0", "OK", new { client.Nombre, client.Apellidos, client.Email, client.Movil });
        }

        /// <summary>
        /// Writes the customer profile of a new registration (keyed by its document) and e-mails
        /// the code that activates it as an account (activateAccount); "15" when the document
        /// already has an account.
        /// </summary>
        [Esb("/user/create", "createNewAccount")]
        static JsonObject CreateNewAccount(EsbCall call)
        {
            string document = call.Str("TipoDocumento") + "-" + call.Str("NumeroDocumento");
            if (call.Store.UserByDocument(document) != null)
            {
                return Esb.Body("15", "Usuario ya registrado");
            }

            var profile = call.Store.UserByDocument(document, true);
            if (profile == null)
            {
                profile = new User { TipoDocumentoIdentidad = call.Str("TipoDocumento"), NumeroDocumentoIdentidad = call.Str("NumeroDocumento") };
                call.Store.Profiles.Add(profile);
            }

            profile.TipoCliente = call.Str("TipoCliente");
            profile.Email = call.Str("Email");
            profile.Nombre = call.Str("Nombre");
            profile.SegundoNombre = call.Str("SegundoNombre");
            profile.ApellidoPaterno = call.Str("ApellidoPaterno");
            profile.ApellidoMaterno = call.Str("ApellidoMaterno");
            profile.IdCliente = call.Str("NumeroDocumento");
            profile.TelefonoPrincipal = call.Str("TelefonoPrincipal");
            profile.Password = call.Str("Password");
            call.Store.SendCode(profile.Email, "EMAIL", "ACTIVATION", profile.NumeroDocumentoIdentidad);

            return Esb.Body("0", "OK");
        }

        /// <summary>
        /// Activates the account of the profile whose e-mailed code (createNewAccount or
        /// recoverPassword) is given; an account already active answers "05". A wrong code is "1",
        /// an expired one "2".
        /// </summary>
        [Esb("/user/update", "activateAccount")]
        static JsonObject ActivateAccount(EsbCall call)
        {
            var sent = call.Store.OtpCodes.LastOrDefault(c => c.Code == call.Str("OTP") && !c.Used && (c.Process == "ACTIVATION" || c.Process == "RECOVER_PASSWORD"));
            if (sent == null)
            {
                return Esb.Body("1", "Código inválido");
            }

            if (sent.Expires < DateTime.UtcNow)
            {
                return Esb.Body("2", "Código vencido");
            }

            var profile = call.Store.Profiles.FirstOrDefault(p => p.NumeroDocumentoIdentidad == sent.Username);
            if (profile == null)
            {
                return Esb.Body("05", "La cuenta ya está activa");
            }

            call.Store.Profiles.Remove(profile);
            profile.Username = profile.Email;
            profile.EvvanixId = Guid.NewGuid().ToString();
            call.Store.Users.Add(profile);
            sent.Verified = true;

            return Esb.Body("0", "OK");
        }

        /// <summary>Updates the profile of an account or of a registration in progress (evvanixID, else Username).</summary>
        [Esb("/user/update", "setProfile")]
        static JsonObject SetProfile(EsbCall call)
        {
            string id = call.Str("evvanixID");
            var profile = call.Store.UserByEvvanixId(id) ?? call.Store.UserByDocument(id, true) ?? call.Store.UserByDocument(call.Str("Username"), true);
            if (profile == null)
            {
                return Esb.Body("1", "Perfil no encontrado");
            }

            profile.TipoCliente = call.Str("TipoCliente") ?? profile.TipoCliente;
            profile.Nombre = call.Str("Nombre") ?? profile.Nombre;
            profile.SegundoNombre = call.Str("SegundoNombre") ?? profile.SegundoNombre;
            profile.ApellidoPaterno = call.Str("ApellidoPaterno") ?? profile.ApellidoPaterno;
            profile.ApellidoMaterno = call.Str("ApellidoMaterno") ?? profile.ApellidoMaterno;
            profile.Email = call.Str("Email") ?? profile.Email;
            // The mobile (the profile tab's edit sends it as typed, 3001234567) is kept with the dial code, as the log-in sends it.
            string mobile = call.Str("TelefonoPrincipal");
            profile.TelefonoPrincipal = string.IsNullOrEmpty(mobile) ? profile.TelefonoPrincipal : mobile.StartsWith("+") ? mobile : "+57" + mobile;
            profile.TelefonoSecundario = call.Str("TelefonoSecundario") ?? profile.TelefonoSecundario;

            return Esb.Body("0", "OK");
        }

        /// <summary>The fast registration of a known customer: the account at once, code 409 when one exists.</summary>
        [Esb("/registrationfast/retrieve", "registrationFast")]
        static JsonObject RegistrationFast(EsbCall call)
        {
            var user = call.Store.CreateAccount(call.Body);
            if (user == null)
            {
                return new JsonObject { ["code"] = 409, ["message"] = "The account already exists" };
            }

            return new JsonObject { ["code"] = 200, ["message"] = "OK", ["data"] = new JsonObject { ["evvanixId"] = user.EvvanixId } };
        }

        /// <summary>The account of a registration whose phone code was checked; 409 when the e-mail, phone or document has one.</summary>
        [Rest("POST", "/register/createAccount")]
        static IResult CreateAccount(RestCall call)
        {
            var user = call.Store.CreateAccount(call.Body);
            if (user == null)
            {
                return Uid.Error(409, 409, "The account already exists");
            }

            return Uid.Ok(new { evvanixId = user.EvvanixId });
        }

        /// <summary>
        /// Records the registration status (R2: code sent, R4: registered, M2: migrated) of a
        /// document: the registrations send it as evvanixID, the migration (with evvanixID empty)
        /// as username.
        /// </summary>
        [Rest("POST", "/changestatus/update")]
        static IResult ChangeStatus(RestCall call)
        {
            string document = string.IsNullOrEmpty(call.Str("evvanixID")) ? call.Str("username") : call.Str("evvanixID");
            if (string.IsNullOrEmpty(document) || string.IsNullOrEmpty(call.Str("statusUID")))
            {
                return Results.Json(new { Body = new { code = "400", message = "KO: evvanixID (or username) and statusUID are required" } }, Json.Options);
            }

            call.Store.RegistrationStatus[document] = call.Str("statusUID");

            return Results.Json(new { Body = new { code = "200", message = "OK" } }, Json.Options);
        }

        /// <summary>Sends a code to the contact (phone or e-mail) of a registration or a reset.</summary>
        [Rest("POST", "/register/createRequestOTP")]
        static IResult SendOtp(RestCall call)
        {
            string contact = call.Str("contact");
            if (string.IsNullOrEmpty(contact))
            {
                return Uid.Error(400, 400, "contact is required");
            }

            var code = call.Store.SendCode(contact, call.Str("contactType"), call.Str("process"), call.Str("username"));

            return Uid.Ok(new { verificationId = code.VerificationId });
        }

        /// <summary>Sends a code to the account of a keyId (its e-mail or phone, as contactType says).</summary>
        [Rest("POST", "/register/createRequestOTPKeyId")]
        static IResult SendOtpKeyId(RestCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Str("keyId"));
            if (user == null)
            {
                return Uid.Error(400, 400, "Unknown keyId");
            }

            bool email = call.Str("contactType") == "EMAIL";
            var code = call.Store.SendCode(email ? user.Email : user.TelefonoPrincipal, call.Str("contactType"), call.Str("process"), user.Username);

            return Uid.Ok(new { verificationId = code.VerificationId });
        }

        [Rest("POST", "/register/createVerifyOTP")]
        static IResult VerifyOtp(RestCall call)
        {
            int result = call.Store.CheckCode(call.Str("verificationId"), call.Str("code"));
            string message = result == 200 ? "OK" : result == 20001 ? "Expired code" : "Invalid code";

            return Uid.Reply(result, message, new { success = result == 200 });
        }
    }
}
