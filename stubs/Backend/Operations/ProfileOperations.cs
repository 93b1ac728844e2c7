// Stand-in for the company's backend API: the profile edits of the profile tab (the user-identity
// provisioning changes of ProvisioningChangeServiceDelegate: the password and the username; the
// personal data of "Editar datos personales" go through setProfile in RegistrationOperations.cs).
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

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
    }
}
