/*
 * Pairs Header with a GetPaymentReceiptBody describing one payment for a receipt.
 */
namespace Data.models.Request.Payment.Retrieve
{
    public class GetPaymentsReceiptRequest
    {
        public Header Header { get; set; }
        public GetPaymentReceiptBody Body { get; set; }
    }

    /// <summary>
    /// Filled by PaymentBusinessFacade from a JObject with these keys.
    /// </summary>
    public class GetPaymentReceiptBody
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string IdTransaccion { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// Company_id_collector and TotalCart are ints here, while the same names are strings in
        /// PaymentCart and Cart; a key missing from the source JObject leaves them at 0.
        /// </summary>
        public int Company_id_collector { get; set; }
        public string FechaPago { get; set; }
        public string Monto { get; set; }
        public int TotalCart { get; set; }
        public string eMail { get; set; }
    }
}
