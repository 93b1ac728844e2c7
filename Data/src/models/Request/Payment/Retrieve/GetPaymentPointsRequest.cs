namespace Data.models.Request.Payment.Retrieve
{
    public class GetPaymentPointsRequest
    {
        public Header Header { get; set; }
        public GetPaymentPointsBody Body { get; set; }
    }

    /// <summary>
    /// Filled by PaymentBusinessFacade from a JObject with these keys.
    /// </summary>
    public class GetPaymentPointsBody
    {
        public string CodigoMunicipio { get; set; }
        public string Direccion { get; set; }
        public string Tipo { get; set; }
    }
}
