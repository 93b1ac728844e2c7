/*
 * Adds a reference point, place, neighbourhood and street type to a case address.
 */
namespace Data.models.Request.Case.Create
{
    public class InformacionDireccion
    {
        public string PuntoReferencia { get; set; }
        public string Lugar { get; set; }
        public string Barrio { get; set; }
        public string TipoVia { get; set; }
    }
}
