/*
 * Asks for a payment receipt of a given type for a supply and company, with notes. It lists the
 * selected charges as CreatePaymentReceiptServiceFaro items, and the using supplies List.
 */
using System.Collections.Generic;

namespace Data.models.Request.Debt.Create
{
    public class CreatePaymentReceiptRequestBodyFaro
    {
        public string NumeroSuministro { get; set; }
        public string TipoComprobante { get; set; }
        public string CodigoEmpresa { get; set; }
        public string Observaciones { get; set; }
        public List<CreatePaymentReceiptServiceFaro> ListaCargosSeleccionados { get; set; }
    }
}
