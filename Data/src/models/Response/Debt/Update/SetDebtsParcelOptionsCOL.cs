/*
 * Reply to setting instalment options in this variant: a Header, and a Body with a result code, a
 * description, a contact phone and agreement and document data. That agreement and document data
 * are declared as plain strings, not nested objects. DatosDocumentoCOL gives a structured form
 * with barcodes, number and value.
 */
namespace Data.models.Response.Debt.Update
{
    // Clase Response SetDebtsParcelOptions
    public class SetDebtsParcelOptionsResponseCOL
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBodyCOL Body { get; set; }
    }

    public class SetDebtsParcelOptionsBodyCOL
    {

        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public string TelefonoContacto { get; set; }

        /// <summary>
        /// A single string, so any structure inside it arrives as text.
        /// </summary>
        public string DatosConvenio { get; set; }

        public string DatosDocumento { get; set; }


    }

    public class DatosDocumentoCOL
    {

        public string CodigoBarrasEAN { get; set; }

        public string CodigoBarrasRecaudacion { get; set; }

        public string NumeroDocumento { get; set; }

        public string ValorDocumento { get; set; }

    }
}
