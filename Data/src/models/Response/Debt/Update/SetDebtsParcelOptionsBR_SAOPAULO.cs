/*
 * Reply to setting instalment options for this variant. Its Body matches the other Brazilian
 * bodies: a barcode, result fields, agreement and protocol numbers, a contract link and the
 * instalment value, all as strings.
 */
namespace Data.models.Response.Debt.Update
{
    public class SetDebtsParcelOptionsResponseBR_SAOPAULO
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBodyBR_SAOPAULO Body { get; set; }
    }

    
    public class SetDebtsParcelOptionsBodyBR_SAOPAULO
    {
        public string CodigoBarras { get; set; }
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public string NumeroConvenio { get; set; }

        public string NumeroProtocolo { get; set; }

        public string UrlContrato { get; set; }


        /// <summary>
        /// Instalment value as text, not a number.
        /// </summary>
        public string ValorCuota { get; set; }

    }
}
