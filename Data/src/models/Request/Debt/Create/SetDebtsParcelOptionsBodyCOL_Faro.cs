/*
 * Records the option chosen by NumeroOpcion for an agreement type on a supply. It also carries the
 * channel, the initial payment amount as a string, and the signer's details in DatosPersona.
 */
namespace Data.models.Request.Debt.Create
{
    public class SetDebtsParcelOptionsBodyCOL_Faro
    {
        public string CodigoEmpresa { get; set; }
        public string NumeroSuministro { get; set; }
        public string TipoConvenio { get; set; }
        public string NumeroOpcion { get; set; }
        public string CanalAtencion { get; set; }
        public string ImportePagoInicial { get; set; }
        public SetDebtsParcelOptionsPersonData DatosPersona { get; set; }
    }
}
