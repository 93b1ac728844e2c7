/*
 * Models a response whose body mixes string fields with one numeric field, TotalPagar, under the
 * shared Header.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetExpressInvoiceBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string DVCuenta { get; set; }
        public string AvisoSuspension { get; set; }
        public string FechaFfacturado { get; set; }
        public string FechaIfacturado { get; set; }
        public string FechaOportuno { get; set; }
        public string TextoCbarras { get; set; }
        /// <summary>
        /// As a double, TotalPagar is 0 on a new instance, so a zero alone cannot tell an unset
        /// total apart from a real one.
        /// </summary>
        public double TotalPagar { get; set; }
        public string URL { get; set; }
    }

    public class GetExpressInvoiceResponse
    {
        public GetExpressInvoiceBody Body { get; set; }
        public Header Header { get; set; }
    }
}
