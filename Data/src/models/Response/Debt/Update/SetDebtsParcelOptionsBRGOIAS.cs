/*
 * Reply to setting instalment options for this variant: a Header, and a Body with a barcode, a
 * result code and description, agreement and protocol numbers, a contract link and the instalment
 * value.
 */
using Data.models.Response.V2;

namespace Data.models.Response.Debt.Update
{
    public class SetDebtsParcelOptionsResponseBRGOIAS
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBodyBRGOIAS Body { get; set; }
    }

    
    public class SetDebtsParcelOptionsBodyBRGOIAS
    {
        public string CodigoBarras { get; set; }
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public string NumeroConvenio { get; set; }

        public string NumeroProtocolo { get; set; }

        public string UrlContrato { get; set; }


        public string ValorCuota { get; set; }

    }

}
