/*
 * Defines two reply shapes for payment creation. In the standard one, Header resolves to this
 * namespace's Header class, whose IdPeticion is a Guid. The Faro variant instead uses HeaderFaro,
 * which carries IdPeticion as a string. The standard body holds barcodes, receipt number, supply
 * number, value, expiry and a Base64 document, while the Faro body holds a barcode, emission date
 * and time, an IDDoxee value and a URL.
 */
namespace Data.models.Response.Payment.Create
{
    public class CreatePaymentResponseResponse
    {
        public Header Header { get; set; }
        public CreatePaymentResponseBody Body { get; set; }
    }

    public class CreatePaymentResponseBody
    {
        public string CodigoBarrasEAN { get; set; }
        public string CodigoResultado { get; set; }
        public string ColeccionCodigoBarras { get; set; }
        public string DescripcionResultado { get; set; }
        public string NumeroAtencion { get; set; }
        public string NumeroContacto { get; set; }
        /// <summary>
        /// This is Base64 text, so decode it before using it as bytes; Convert.FromBase64String
        /// throws on malformed input.
        /// </summary>
        public string DocumentoBase64 { get; set; }
        public string FechaCaducidad { get; set; }
        public string NumeroComprobante { get; set; }
        public string NumeroSuministro { get; set; }
        /// <summary>
        /// The value is a string, so parse it before doing arithmetic.
        /// </summary>
        public string ValorComprobante { get; set; }
    }

    public class CreatePaymentResponseResponseFaro
    {
        public HeaderFaro Header { get; set; }
        public CreatePaymentResponseBodyFaro Body { get; set; }
    }

    public class CreatePaymentResponseBodyFaro
    {
        public string CodigoBarrasEAN { get; set; }
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string FechaEmision { get; set; }
        public string HoraEmision { get; set; }
        public string IDDoxee { get; set; }
        public string URL { get; set; }
    }

    public class HeaderFaro
    {
        /// <summary>
        /// Because this is a string, identifiers that are not GUIDs still fit here.
        /// </summary>
        public string IdPeticion { get; set; }
    }
}
