/*
 * Describes one address entry as twelve string properties: IdDireccion, CEP, Lugar, Distrito,
 * Numero, Municipio and others. AlternativeAddressesBody.ListaDireccion carries a list of these.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class AlternativeAddressesListDirecciones
    {
        public string IdDireccion { get; set; }
        public string CEP { get; set; }
        public string Lugar { get; set; }
        public string Distrito { get; set; }
        public string LugarPublico { get; set; }
        public string Numero { get; set; }
        public string Bloque { get; set; }
        public string Lote { get; set; }
        public string PuntoReferencia { get; set; }
        public string Complementos { get; set; }
        public string UnidadFederal { get; set; }
        public string Municipio { get; set; }
    }
}
