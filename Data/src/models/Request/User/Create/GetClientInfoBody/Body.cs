/*
 * Fields of GetClientInfo.Body: TipoDocumento and NumeroDocumento, plus Email and Movil, all plain
 * strings.
 */
namespace Data.models.Request.User.Create.GetClientInfoBody
{
    public class Body
    {
        public string TipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string Email { get; set; }
        public string Movil { get; set; }
    }
}
