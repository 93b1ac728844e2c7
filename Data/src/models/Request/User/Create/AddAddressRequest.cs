/*
 * Pairs Header with an AddAddressBody, which tags one AddAddressDireccion with IdCliente and
 * TipoDireccion.
 */
namespace Data.models.Request.User.Create
{
    public class AddAddressRequest
    {
        public Header Header { get; set; }
        public AddAddressBody Body { get; set; }
    }

    public class AddAddressBody
    {
        public string IdCliente { get; set; }
        public string TipoDireccion { get; set; }
        public AddAddressDireccion Direccion { get; set; }
    }

    public class AddAddressDireccion
    {
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string Pais { get; set; }
        public string Distrito { get; set; }
        public string Ciudad { get; set; }
        public string CodigoPostal { get; set; }
        /// <summary>
        /// This property shares its name with AddAddressBody.Direccion, so its full path from the
        /// request reads Body.Direccion.Direccion.
        /// </summary>
        public string Direccion { get; set; }
        /// <summary>
        /// Numero is a string like every other field here, so no numeric check happens.
        /// </summary>
        public string Numero { get; set; }
    }
}
