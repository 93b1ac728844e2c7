/*
 * One address entry, holding an identifier and a value, both strings.
 */
namespace Data.models.Response.Client
{
    public class AddressesByComunaResponseListaDirecciones
    {
        public string IdDireccion { get; set; }

        public string ValorDireccion { get; set; }
    }
}
