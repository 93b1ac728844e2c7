namespace Data.models.Request.Invoice.Update
{
    /// <summary>
    /// InvoiceBusinessFacade fills this from JSON text that wraps the fields in a "Body" object,
    /// so they sit one level down, under Body (on the wire: Body.Body.NumeroSuministro, ...).
    /// </summary>
    public class SetInvoiceExpiryDateBody
    {
        public ExpiryDateChange Body { get; set; }

        public class ExpiryDateChange
        {
            public string NumeroSuministro { get; set; }
            public string NombreContacto { get; set; }
            public string TipoDocumento { get; set; }
            public string NumeroDocumento { get; set; }
            public string Cumpleanos { get; set; }
            public string NuevaFechaCaducidad { get; set; }
        }
    }
}
