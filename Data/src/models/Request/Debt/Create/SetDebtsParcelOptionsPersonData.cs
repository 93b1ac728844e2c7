/*
 * Holds the signer's name, paternal surname, document number and type, mobile number, sex and
 * person type, all as strings.
 */
namespace Data.models.Request.Debt.Create
{
    /// <summary>
    /// The person who signs a payment agreement.
    /// </summary>
    public class SetDebtsParcelOptionsPersonData
    {
        public string Nombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroTelefonoMovil { get; set; }
        public string Sexo { get; set; }
        public string TipoDocumento { get; set; }
        public string TipoPersona { get; set; }
    }
}
