/*
 * Defines two parallel sets of response, body and list-item types, one plain and one suffixed
 * Faro, with each body holding the result pair and a ListaFacturas list. Only the two item types
 * derive from RealmObject, so their instances can be stored in a Realm database while the response
 * and body wrappers stay ordinary classes. The item types share only some field names, so code
 * written for one set does not work on the other.
 */
using Data.MVP.ViewModels;
using Realms;
using System.Collections.Generic;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetHistoricalInvoicesResponse
    {
        public Header Header { get; set; }
        public GetHistoricalInvoicesBody Body { get; set; }
    }

    public class GetHistoricalInvoicesResponseFaro
    {
        public Header Header { get; set; }
        public GetHistoricalInvoicesBodyFaro Body { get; set; }
    }

    public class GetHistoricalInvoicesBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<GetHistoricalInvoicesListaFactura> ListaFacturas { get; set; }
    }

    public class GetHistoricalInvoicesBodyFaro
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<GetHistoricalInvoicesListaFacturaFaro> ListaFacturas { get; set; }
    }

    /// <summary>
    /// No primary key is declared, so Realm stores every added instance as a separate object, and
    /// adding the same invoice twice keeps two copies.
    /// </summary>
    public class GetHistoricalInvoicesListaFactura : RealmObject
    {
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string NumeroFactura { get; set; }
        public string FechaEmision { get; set; }
        public string FechaVencimiento { get; set; }
        public string Cantidad { get; set; }
        public string EnlacePDF { get; set; }
        public string EstadoFactura { get; set; }
        public string FechaExpedicion { get; set; }
        public string LugarPago { get; set; }
        public string Consumo { get; set; }
        public string Lectura { get; set; }
        public string FechaLectura { get; set; }
        public string CodigoBarras { get; set; }
        public string FechaPago { get; set; }
        public string FechaReferencia { get; set; }
        public string TipoFactura { get; set; }
    }

    /// <summary>
    /// IdKey is a plain string property; without a primary key attribute, Realm neither looks
    /// objects up by it nor uses it to block duplicates.
    /// </summary>
    public class GetHistoricalInvoicesListaFacturaFaro : RealmObject
    {
        public string IdKey { get; set; }
        public string EstadoFactura { get; set; }
        public string FechaVencimiento { get; set; }
        public string NumeroFactura { get; set; }
        public string FechaExpedicion { get; set; }
        public string TotalDocumento { get; set; }

    }
}
