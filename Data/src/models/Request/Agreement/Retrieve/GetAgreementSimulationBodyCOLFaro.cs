/*
 * Asks for a simulation of an agreement type for a supply, with the initial instalment, company,
 * channel and the customer's Nif and Name, all as strings.
 */
namespace Data.models.Request.Agreement.Retrieve
{
    public class GetAgreementSimulationBodyCOLFaro
    {
        public string NumeroSuministro { get; set; }
        public string TipoConvenio { get; set; }
        public string CuotaInicial { get; set; }
        public string CodigoEmpresa { get; set; }
        public string CanalAtencion { get; set; }
        public string Nif { get; set; }
        public string Name { get; set; }
    }
}
