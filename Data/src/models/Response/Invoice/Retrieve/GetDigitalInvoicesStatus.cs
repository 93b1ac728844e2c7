/*
 * Models a status response: the shared Header plus a body holding the result pair, the string
 * AlguienYaSuscrito and a list of records that mix string fields with two Boolean flags.
 */
using Data.MVP.ViewModels;
using System;
using System.Collections.Generic;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetDigitalInvoicesStatusResponse
    {
        public Header Header { get; set; }
        public GetDigitalInvoicesStatusBody Body { get; set; }
    }

    public class GetDigitalInvoicesStatusBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string AlguienYaSuscrito { get; set; }
        public List<GetDigitalInvoicesStatusListaFacturasDigital> ListaFacturaDigital { get; set; }
    }

    public class GetDigitalInvoicesStatusListaFacturasDigital
    {
        public string Username { get; set; }
        public string CodigoEmpresa { get; set; }
        /// <summary>
        /// Consentimiento and EstadoSuscripcion are value types, so a new record holds false for
        /// both rather than null, unlike its string fields.
        /// </summary>
        public Boolean Consentimiento { get; set; }
        public string Direccion { get; set; }
        public string EmailPrincipal { get; set; }
        public Boolean EstadoSuscripcion { get; set; }
        public string NumeroSuministro { get; set; }
        public string Relacion { get; set; }
        public string SegundoEmail { get; set; }
    }
}
