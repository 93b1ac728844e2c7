/*
 * Models an order's detail reply: result data, order status, payment type, number, creation time,
 * and separate billing and delivery addresses. The System import is there for DateTime.
 */
using System;

namespace Data.models.Response.Order.Retrieve
{
    public class GetDetailOrderBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public GetDetailOrderDireccionFactura DireccionFactura { get; set; }
        public GetDetailOrderDireccionEntrega DireccionEntrega { get; set; }
        public string EstadoPedido { get; set; }
        /// <summary>
        /// This is a DateTime value type, so it is never null; when unassigned it stays
        /// DateTime.MinValue, so check for that before display.
        /// </summary>
        public DateTime FechaCreacion { get; set; }
        public string NumeroPedido { get; set; }
        public string TipoPago { get; set; }
    }

    /// <summary>
    /// Delivery address with six string fields, including Numero, Distrito and CodigoPostal.
    /// </summary>
    public class GetDetailOrderDireccionEntrega
    {
        public string Pais { get; set; }
        public string Numero { get; set; }
        public string Distrito { get; set; }
        public string Direccion { get; set; }
        public string Ciudad { get; set; }
        public string CodigoPostal { get; set; }
    }

    /// <summary>
    /// Billing address with the same six string fields as the delivery address. It is kept as its
    /// own type, so values must be copied field by field between the two.
    /// </summary>
    public class GetDetailOrderDireccionFactura
    {
        public string Numero { get; set; }
        public string Pais { get; set; }
        public string Distrito { get; set; }
        public string Direccion { get; set; }
        public string CodigoPostal { get; set; }
        public string Ciudad { get; set; }
    }
}
