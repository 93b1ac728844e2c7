// Stand-in for the company's backend API: the profile edits of the profile tab (what
// UserServiceDelegate.SetProfile sends from "Editar datos personales", and the user-identity
// provisioning changes of ProvisioningChangeServiceDelegate: the password and the username; and
// the account deletion of RegisterAccountServiceDelegate).
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Backend.Operations
{
    static class ProfileOperations
    {
        /// <summary>
        /// Stores the personal data sent for the account (evvanixID, else Username): names, mobile
        /// and e-mail, as the form sent them; getProfile then reads them back.
        /// </summary>
        [Esb("/user/update", "setProfile")]
        static JsonObject SetProfile(EsbCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Str("evvanixID")) ?? call.Store.UserByLogin(call.Str("Username"));
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            user.Nombre = call.Str("Nombre");
            user.SegundoNombre = call.Str("SegundoNombre");
            user.ApellidoPaterno = call.Str("ApellidoPaterno");
            user.ApellidoMaterno = call.Str("ApellidoMaterno");
            user.TelefonoPrincipal = call.Str("TelefonoPrincipal");
            user.Email = call.Str("Email");
            return Esb.Body("0", "OK");
        }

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
    }
}
