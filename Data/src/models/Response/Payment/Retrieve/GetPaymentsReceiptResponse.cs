/*
 * Models the payment receipt reply, whose body carries the result code, the description and a
 * ComprobantePDF string.
 */
namespace Data.models.Response.Payment.Retrieve
{
    public class GetPaymentReceiptBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string ComprobantePDF { get; set; }
    }
    public class GetPaymentsReceiptResponse
    {
        public Header Header { get; set; }
        /// <summary>
        /// Unlike its siblings, this property is named GetPaymentReceiptBody, and name-based
        /// mapping uses that name as its key.
        /// </summary>
        public GetPaymentReceiptBody GetPaymentReceiptBody { get; set; }
    }
}
