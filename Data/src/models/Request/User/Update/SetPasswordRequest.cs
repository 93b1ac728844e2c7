/*
 * Header and Body envelope whose body carries the username, the old and new passwords, a
 * validation code and a country code.
 */
namespace Data.models.Request.User.Update
{
    public class SetPasswordRequest
    {
        public Header Header { get; set; }
        public SetPasswordBody Body { get; set; }
    }

    public class SetPasswordBody
    {
        public string Username { get; set; }
        public string PasswordVieja { get; set; }
        public string PasswordNueva { get; set; }
        public string CodigoValidacion { get; set; }
        public string CodigoPais { get; set; }
    }
}
