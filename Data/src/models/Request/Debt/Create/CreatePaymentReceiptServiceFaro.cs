namespace Data.models.Request.Debt.Create
{
    /// <summary>
    /// One selected charge line of a payment receipt.
    /// </summary>
    public class CreatePaymentReceiptServiceFaro
    {
        public string DocumentoItemSubitem { get; set; }
        public string Monto { get; set; }
        public string FlagMontoParcial { get; set; }
        public string CodigoNegocio { get; set; }
    }
}
