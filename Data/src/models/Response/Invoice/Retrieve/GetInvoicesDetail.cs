/*
 * Models a nested response: the shared Header, then a body holding the result pair and a list of
 * records, each of which holds its own list of product entries.
 */
using Data.MVP.ViewModels;
using System.Collections.Generic;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetInvoicesDetailResponse
    {
        public Header Header { get; set; }
        public GetInvoicesDetailBody Body { get; set; }
    }

    public class GetInvoicesDetailBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<GetInvoicesDetailListaFacturasDigital> ListaFacturasDigital { get; set; }
    }

    public class GetInvoicesDetailListaFacturasDigital
    {
        public string NumeroSuministro { get; set; }
        public string NombreCliente { get; set; }
        /// <summary>
        /// CantidadTotal and each product's Cantidad are strings, so any arithmetic on them needs
        /// parsing first, and both lists start null on a new instance.
        /// </summary>
        public string CantidadTotal { get; set; }
        public List<GetInvoicesDetailListaProducto> ListaProductos { get; set; }
    }

    public class GetInvoicesDetailListaProducto
    {
        public string Categoria { get; set; }
        public string NombreEmpresa { get; set; }
        public string NombreProducto { get; set; }
        public string Cantidad { get; set; }
    }
}
