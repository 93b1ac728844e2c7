/*
 * Header and Body envelope for a profile set during migration. The body is a reduced
 * SetProfileBody without second names, secondary phone or flags, and it adds TipoDocumentoUsuario
 * and IdCliente.
 */
namespace Data.models.Request.User.Update
{
    public class SetProfileMigrationRequest
    {
        public Header Header { get; set; }
        public SetProfileMigrationBody Body { get; set; }
    }

    public class SetProfileMigrationBody
    {
        public string TipoCliente { get; set; }
        public string Username { get; set; }
        public string Nombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string Email { get; set; }
        public string TipoDocumentoUsuario { get; set; }
        public string NumeroDocumentoUsuario { get; set; }
        public string Origen { get; set; }
        public string IdCliente { get; set; }
        public string evvanixID { get; set; }
        public string Uso { get; set; }
    }
}
