/*
 * Holds only a result code and its description; no locality list is kept.
 */
namespace Data.models.Response.Client
{
    public class LocalityByMunicipalityBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }
}
