/*
 * Company details nested in NewAccountBody.InfoEmpresa. IdEmpresa and DigitoIdEmpresa are separate
 * strings, and this type does no check between them or on any phone or URL field.
 */
namespace Data.models.Request.User.Create
{
    public class InfoEmpresa
    {
        public string IdEmpresa { get; set; }
        public string DigitoIdEmpresa { get; set; }
        public string NombreEmpresa { get; set; }
        public string DireccionEmpresa { get; set; }
        public string MunicipioEmpresa { get; set; }
        public string OficinaEmpresa { get; set; }
        public string TelefonoPrincipalEmpresa { get; set; }
        public string TelefonoSecundarioEmpresa { get; set; }
        public string URLEmpresa { get; set; }
    }
}
