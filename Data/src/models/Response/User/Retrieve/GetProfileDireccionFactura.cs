/*
 * Holds one address as six strings with the same names and order as GetProfileDireccionEntrega.
 * The two classes share no base type.
 */
namespace Data.models.Response.User.Retrieve
{
    public class GetProfileDireccionFactura
    {
        public string Direccion { get; set; }
        public string Ciudad { get; set; }
        public string CodigoPostal { get; set; }
        public string Distrito { get; set; }
        public string NumeroCasa { get; set; }
        public string Pais { get; set; }
    }
}
