/*
 * Holds the body of a historical payments reply: a result code, its description and the list of
 * payment entries.
 */
using System;
using System.Collections.Generic;

namespace Data.models.Response.Payment.Retrieve
{
    public class GetHistoricalPaymentsBody
    {
        public String CodigoResultado { get; set; }
        public String DescripcionResultado { get; set; }
        public List<GetHistoricalPaymentsListaPagos> ListaPagos { get; set; }
    }
}
