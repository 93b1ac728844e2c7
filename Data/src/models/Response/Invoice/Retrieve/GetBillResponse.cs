/*
 * Models the bill reply, whose body carries the result code and description plus a list of entries
 * that each hold only a PDF link.
 */
using System.Collections.Generic;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetBillBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// This is null until it is assigned, so check it before iterating.
        /// </summary>
        public List<GetBillListaFacturas> ListaFacturas { get; set; }
    }

    public class GetBillListaFacturas
    {
        public string EnlacePDF { get; set; }
    }

    public class GetBillResponse
    {
        public GetBillBody Body { get; set; }
        public Header Header { get; set; }
    }
}
