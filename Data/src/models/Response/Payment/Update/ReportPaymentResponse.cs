/*
 * Models a payment report reply, pairing the shared Header with a body that carries only a result
 * code and its description.
 */
using System;

namespace Data.models.Response.Payment.Update
{
    public class ReportPaymentBody
    {
        public String CodigoResultado { get; set; }
        public String DescripcionResultado { get; set; }
    }

    public class ReportPaymentResponse
    {
        public ReportPaymentBody Body { get; set; }
        public Header Header { get; set; }
    }
}
