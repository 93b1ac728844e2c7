namespace Data.models.Request.Invoice.Retrieve
{
    /// <summary>
    /// InvoiceBusinessFacade fills this from the JSON text {"Body": {"NumeroSuministro": ...}},
    /// so the supply number sits one level down, under Body (on the wire: Body.Body.NumeroSuministro).
    /// </summary>
    public class GetInvoiceExpiryDateBody
    {
        public ExpiryDateSupply Body { get; set; }

        public class ExpiryDateSupply
        {
            public string NumeroSuministro { get; set; }
        }
    }
}
