/*
 * Same reply shape as the other Brazilian variants, kept as a separate class. The Body gives the
 * payment barcode, the result, agreement and protocol numbers, a contract link and the instalment
 * value.
 */
namespace Data.models.Response.Debt.Update
{
    public class SetDebtsParcelOptionsResponseBR_CEARA
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBodyBR_CEARA Body { get; set; }
    }
    
    public class SetDebtsParcelOptionsBodyBR_CEARA
    {
        /// <summary>
        /// Barcode for paying the agreement, held as text so leading zeros survive.
        /// </summary>
        public string CodigoBarras { get; set; }
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public string NumeroConvenio { get; set; }

        public string NumeroProtocolo { get; set; }

        public string UrlContrato { get; set; }


        public string ValorCuota { get; set; }

    }

   

}
