/*
 * Carries the fields of a barcode returned when a payment method is created. Every value,
 * including the invoice value and the validator digits, is kept as a string, so callers must parse
 * any number themselves.
 */
using Data.Sources.Router.APIGateway;
using Newtonsoft.Json;

namespace Data.models.Response.Payment_method.Create
{
    public class Barcode
    {
        public string Id_415 { get; set; }
        public string Id_EAN_PV { get; set; }
        public string Id_8020 { get; set; }
        public string DocumentType { get; set; }
        public string Supply_DigValidator { get; set; }
        public string BillNumber { get; set; }
        public string DigValidator { get; set; }
        public string Id_3900 { get; set; }
        public string InvoiceValue { get; set; }
    }
}
