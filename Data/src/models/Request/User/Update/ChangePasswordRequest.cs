/*
 * Header and Body envelope for a password change. The body carries both the old and new passwords
 * along with the username, client type, client id, origin and country code.
 */
namespace Data.models.Request.User.Update
{
    public class ChangePasswordRequest
    {
        public Header Header { get; set; }
        public ChangePasswordBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text with these keys.
    /// </summary>
    public class ChangePasswordBody
    {
        public string Username { get; set; }
        public string TipoCliente { get; set; }
        public string PasswordVieja { get; set; }
        public string PasswordNueva { get; set; }
        public string IdCliente { get; set; }
        public string Origen { get; set; }
        public string CodigoPais { get; set; }
    }
}
