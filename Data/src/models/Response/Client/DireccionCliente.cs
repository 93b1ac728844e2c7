/*
 * Address record nested in each ListadoCliente, holding postal fields plus codes and names for
 * locality and municipality, all strings.
 */
namespace Data.models.Response.Client
{
    public class DireccionCliente
    {
        public string CEP { get; set; }

        /// <summary>
        /// Each code is paired with a readable name further down: Localidad and Municipio.
        /// </summary>
        public string CodigoLocalidad { get; set; }

        public string CodigoMunicipio { get; set; }

        public string ExternalIdDireccion { get; set; }

        public string DireccionPostal { get; set; }

        public string Barrio { get; set; }
        public string Municipio { get; set; }

        public string Localidad { get; set; }
    }
}
