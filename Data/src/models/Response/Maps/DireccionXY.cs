/*
 * Address shape that Resultado.Direccion_XY uses. All twelve fields are strings, so ids such as
 * IdPais and IdNivel and the Locacion coordinate pair arrive as text and must be parsed before any
 * numeric use.
 */
namespace Data.models.Response.Maps
{
    /// <summary>
    /// An address as the address service describes it. Locacion holds "longitude,latitude".
    /// </summary>
    public class DireccionXY
    {
        public string Id { get; set; }
        public string Descripcion { get; set; }
        public string Calle { get; set; }
        public string NumeroMunicipal { get; set; }
        public string IdNombreCalle { get; set; }
        public string Comuna { get; set; }
        public string IdDivGeo { get; set; }
        public string IdPais { get; set; }
        public string IdNivel { get; set; }
        public string Locacion { get; set; }
        public string Provincia { get; set; }
        public string Region { get; set; }
    }
}
