/*
 * One client record: names, contract account, supply, contact details, document identity,
 * indicator flags and a nested DireccionCliente address.
 */
namespace Data.models.Response.Client
{
    public class ListadoCliente
    {
        public string ApelidoMaterno { get; set; }

        public string ApelidoPaterno { get; set; }

        public string CuentaContrato { get; set; }

        public DireccionCliente DireccionCliente { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The only non-string member, so it reads false when never set.
        /// </summary>
        public bool FacturaEmail { get; set; }

        /// <summary>
        /// Both indicators are strings rather than bools, so values are kept exactly as received.
        /// </summary>
        public string IndicadorBajaRenta { get; set; }

        public string IndicadorReconexionUrgente { get; set; }

        public string Nombre { get; set; }

        public string NumeroDocumento { get; set; }

        public string Suministro { get; set; }

        public string TelefonoPreferente { get; set; }

        public string TelefonoSecundario { get; set; }

        public string TipoDocumento { get; set; }
    }
}
