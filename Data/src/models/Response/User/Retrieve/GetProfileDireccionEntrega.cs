/*
 * Holds one address as six strings: Direccion, Ciudad, CodigoPostal, Distrito, NumeroCasa and
 * Pais. GetProfileDireccionFactura has the identical shape.
 */
namespace Data.models.Response.User.Retrieve
{
    public class GetProfileDireccionEntrega
    {
        public string Direccion { get; set; }
        public string Ciudad { get; set; }
        public string CodigoPostal { get; set; }
        public string Distrito { get; set; }
        public string NumeroCasa { get; set; }
        public string Pais { get; set; }
    }
}
