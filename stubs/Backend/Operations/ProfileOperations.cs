// Stand-in for the company's backend API: the profile edits of the user services (what
// UserServiceDelegate.SetProfile sends from the profile tab's "Editar datos personales").
using System.Text.Json.Nodes;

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
    }
}
