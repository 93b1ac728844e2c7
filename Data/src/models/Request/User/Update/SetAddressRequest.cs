/*
 * Header and Body envelope for setting an address. The body names the client and the address type
 * and nests the address itself, which holds the person's name, location parts and three consent
 * flags.
 */
namespace Data.models.Request.User.Update
{
    public class SetAddressRequest
    {
        public Header Header { get; set; }
        public SetAddressBody Body { get; set; }
    }

    public class SetAddressBody
    {
        public string IdCliente { get; set; }
        public string TipoDireccion { get; set; }
        /// <summary>
        /// Serialized as Body.Direccion, so the inner Direccion string ends up at the JSON path
        /// Body.Direccion.Direccion.
        /// </summary>
        public SetAddressDireccion Direccion { get; set; }
    }

    public class SetAddressDireccion
    {
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string Pais { get; set; }
        public string Distrito { get; set; }
        public string Ciudad { get; set; }
        public string CodigoPostal { get; set; }
        public string Direccion { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// These consents are bools, so they serialize as JSON true/false, not the quoted
        /// "True"/"False" text of other bodies.
        /// </summary>
        public bool ConsentimientoTerceros { get; set; }
        public bool ConsentimientoPerfil { get; set; }
        public bool ConsentimientoMarketing { get; set; }
    }
}
