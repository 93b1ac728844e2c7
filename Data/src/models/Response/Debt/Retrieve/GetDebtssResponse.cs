/*
 * Models responses that return installment-plan options for a debt, with one Header-plus-Body pair
 * per regional variant. The plain and PE bodies list agreements, and the COL body reports only the
 * supply number and total debt. The São Paulo, Ceará, Rio and Goiás bodies share an identical
 * field set with invoice lists and due-day choices. Amounts, counts and percentages arrive as
 * strings, so comparing any Min and Max pair needs parsing first.
 */
using System.Collections.Generic;

namespace Data.models.Response.Debt.Retrieve
{
    public class GetDebtsParcelOptionsResponse
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBody Body { get; set; }
    }

    public class GetDebtsParcelOptionsBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// Nothing initialises this list, so callers must handle null as well as empty when no
        /// agreement is offered.
        /// </summary>
        public List<GetDebtsParcelOptionsListaOpcionesParcela> listaConvenios { get; set; }
    }

    public class GetDebtsParcelOptionsResponsePE
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyPE Body { get; set; }
    }

    public class GetDebtsParcelOptionsBodyPE
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// Uses ListaConveniosPE rather than GetDebtsParcelOptionsListaOpcionesParcela, so code
        /// handling both variants cannot share one item type.
        /// </summary>
        public List<ListaConveniosPE> listaConvenios { get; set; }
    }

    /// <summary>
    /// Every field here, including the totals and the rate, is a string, so numeric use needs
    /// culture-aware parsing; a value like 12,5 reads differently under a culture with a decimal
    /// comma than under one with a decimal point.
    /// </summary>
    public class GetDebtsParcelOptionsListaOpcionesParcela
    {
        public string convenioId { get; set; }
        public string cuotaInicial { get; set; }
        public string deudaTotal { get; set; }
        public string estado { get; set; }
        public string plazo { get; set; }
        public string tasaInteres { get; set; }
        public string valorCuota { get; set; }
    }


    public class GetDebtsParcelOptionsResponseCOL
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyCOL Body { get; set; }
    }

    public class GetDebtsParcelOptionsBodyCOL
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// This body has no list of options, only the supply number and total, so screens built on
        /// the other bodies cannot read installments from it.
        /// </summary>
        public string NumeroSuministro { get; set; }
        public string TotalDeuda { get; set; }
    }





    // BRASIL SÃO PAULO
    public class GetDebtsParcelOptionsResponseBR_SAOPAULO
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyBR_SAOPAULO Body { get; set; }
    }

    /// <summary>
    /// The São Paulo, Ceará, Rio and Goiás bodies declare the same twelve properties as separate
    /// classes, so a change meant for all four regions must be made in each one.
    /// </summary>
    public class GetDebtsParcelOptionsBodyBR_SAOPAULO
    {
        /// <summary>
        /// The Min/Max pairs bound the Cuota count, the Entrada percentage and the Entrada value.
        /// Because they are strings, an ordinal comparison puts "10" before "2", so parse both
        /// bounds to numbers before checking that a choice lies between them.
        /// </summary>
        public string CantidadCuotaMax { get; set; }
        public string CantidadCuotaMin { get; set; }
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string EntradaPorcentajeMax { get; set; }
        public string EntradaPorcentajeMin { get; set; }
        public List<GetDebtsParcelOptionsListaFactura> ListaFacturas { get; set; }
        public List<GetDebtsParcelOptionsListaVencimientoCuota> ListaVencimientoCuotas { get; set; }
        public string TotalDeuda { get; set; }
        public string TotalNegociable { get; set; }
        public string ValorEntradaMax { get; set; }
        public string ValorEntradaMin { get; set; }
    }

    // BR_CEARA
    public class GetDebtsParcelOptionsResponseBR_CEARA
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyBR_CEARA Body { get; set; }
    }

    public class GetDebtsParcelOptionsBodyBR_CEARA
    {
        public string CantidadCuotaMax { get; set; }
        public string CantidadCuotaMin { get; set; }
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string EntradaPorcentajeMax { get; set; }
        public string EntradaPorcentajeMin { get; set; }
        public List<GetDebtsParcelOptionsListaFactura> ListaFacturas { get; set; }
        public List<GetDebtsParcelOptionsListaVencimientoCuota> ListaVencimientoCuotas { get; set; }
        public string TotalDeuda { get; set; }
        public string TotalNegociable { get; set; }
        public string ValorEntradaMax { get; set; }
        public string ValorEntradaMin { get; set; }
    }

    public class GetDebtsParcelOptionsListaVencimientoCuota
    {
        /// <summary>
        /// Each list entry carries a single due-day value as text, one entry per offered choice.
        /// </summary>
        public string DiaVencimientoCuota { get; set; }
    }

    public class GetDebtsParcelOptionsListaFactura
    {
        public string ConsumoFactura { get; set; }
        public string Correlativo { get; set; }
        public string FechaVencimientoFactura { get; set; }
        /// <summary>
        /// FlagReclamo is the only boolean among the invoice fields; TotalFactura, ConsumoFactura
        /// and the due date are all text.
        /// </summary>
        public bool FlagReclamo { get; set; }
        public string ReferenciaFactura { get; set; }
        public string TipoFactura { get; set; }
        public string TotalFactura { get; set; }
    }




    // RIO
    public class GetDebtsParcelOptionsResponseBR_RIO
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyBR_RIO Body { get; set; }
    }

    public class GetDebtsParcelOptionsBodyBR_RIO
    {
        public string CantidadCuotaMax { get; set; }
        public string CantidadCuotaMin { get; set; }
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string EntradaPorcentajeMax { get; set; }
        public string EntradaPorcentajeMin { get; set; }
        public List<GetDebtsParcelOptionsListaFactura> ListaFacturas { get; set; }
        public List<GetDebtsParcelOptionsListaVencimientoCuota> ListaVencimientoCuotas { get; set; }
        public string TotalDeuda { get; set; }
        public string TotalNegociable { get; set; }
        public string ValorEntradaMax { get; set; }
        public string ValorEntradaMin { get; set; }
    }

    //GOIAS
    public class GetDebtsParcelOptionsResponseBRGOIAS
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyBRGOIAS Body { get; set; }
    }

    public class GetDebtsParcelOptionsBodyBRGOIAS
    {
        public string CantidadCuotaMax { get; set; }
        public string CantidadCuotaMin { get; set; }
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string EntradaPorcentajeMax { get; set; }
        public string EntradaPorcentajeMin { get; set; }
        public List<GetDebtsParcelOptionsListaFactura> ListaFacturas { get; set; }
        public List<GetDebtsParcelOptionsListaVencimientoCuota> ListaVencimientoCuotas { get; set; }
        public string TotalDeuda { get; set; }
        public string TotalNegociable { get; set; }
        public string ValorEntradaMax { get; set; }
        public string ValorEntradaMin { get; set; }
    }

    /// <summary>
    /// Every field is a string, so DiasDeRetraso, Interes and CantidadTotal must be parsed before
    /// any arithmetic, such as summing CantidadTotal across several items.
    /// </summary>
    public class GetDebtsParcelOptionsListaFacturasAPagar
    {
        public string TipoFactura { get; set; }
        public string CodigoFactura { get; set; }
        public string FechaFactura { get; set; }
        public string FechaExpiracion { get; set; }
        public string DiasDeRetraso { get; set; }
        public string CantidadFactura { get; set; }
        public string Interes { get; set; }
        public string CantidadTotal { get; set; }

    } 
}
