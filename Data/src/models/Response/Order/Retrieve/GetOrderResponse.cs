/*
 * Models the order-list reply, in which each order lists its country code, order number and one or
 * more ordered articles.
 */
using System.Collections.Generic;

namespace Data.models.Response.Order.Retrieve
{
    public class GetOrderBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// The lower-case name differs from the other properties, and name-based mapping keys on it
        /// as written.
        /// </summary>
        public List<GetOrderOrderList> orderList { get; set; }
    }

    public class GetOrderOrderArticuloPedido
    {
        public string IdArticulo { get; set; }
        public string NombreArticulo { get; set; }
        public string Proveedor { get; set; }
    }

    public class GetOrderOrderList
    {
        /// <summary>
        /// One order can hold several articles, each with an id, a name and a supplier.
        /// </summary>
        public List<GetOrderOrderArticuloPedido> ArticuloPedido { get; set; }
        public string CodigoPais { get; set; }
        public string NumeroPedido { get; set; }
    }

    public class GetOrderResponse
    {
        public GetOrderBody Body { get; set; }
        public Header Header { get; set; }
    }
}
