/*
 * Stores one supply and the data fetched about it as a single Realm object, so it can be read back
 * from the local database. Plain strings hold the identifying and display fields, while references
 * and lists hold the detail, consumption, invoice, payment and debt responses. Each regional
 * variant has its own property, so one object can hold whichever data shape a given supply arrives
 * in.
 */
using System;
using System.Collections.Generic;
using Realms;
using Data.models.Response.Supply;
using Data.models.Response.Supply.Retrive;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Response.Invoice.Retrieve;
using Data.models.Response.Payment_method.Retrieve;
using Data.models.Response.Payment.Retrieve;
using Data.models.Response.Supply.Retrive.SupplyGeneralDataPE;

namespace Data.models.Home
{
    public class SupplyPrincipal : RealmObject
    {
        public string Username { get; set; }
        public string CodigoMunicipio { get; set; }
        public string CodigoSuministro { get; set; }
        public string Direccion { get; set; }
        public string EstadoUltimaFactura { get; set; }
        public string NombreCuenta { get; set; }
        public string NumeroMedidor { get; set; }
        public string TipoMedidor { get; set; }
        public string Alias { get; set; }
        /// <summary>
        /// Starts as false for a newly constructed object, until a value is set or loaded.
        /// </summary>
        public Boolean suscriptionStatus { get; set; } = false;
        public string Tarifa { get; set; }
        public SupplyDetailBody SupplyDetail { get; set; }
        /// <summary>
        /// There is one general-data property per regional response type; only the ones whose data
        /// was fetched need to be set, and the others can stay null.
        /// </summary>
        public SupplyGeneralDataBody SupplyGeneralData { get; set; }
        public SupplyGeneralDataBodyBRGoias SupplyGeneralDataBR { get; set; }
        public SupplyGeneralDataBodyPE SupplyGeneralDataPE { get; set; }
        public SupplyGeneralDataBodyBR_RIO SupplyGeneralDataBR_RIO { get; set; }
        public SupplyGeneralDataBodyBR_CEARA SupplyGeneralDataBR_CEARA { get; set; }
        public SupplyInfoBody SupplyInfo { get; set; }
        /// <summary>
        /// Collection properties are get-only because Realm manages list contents itself, so
        /// callers add or remove items on the returned list instead of assigning a new one. The
        /// initial List is what the object holds before it is added to a realm.
        /// </summary>
        public IList<Deuda> Debts { get; } = new List<Deuda>();
        public DebtsResponse debtsResponse { get; set; }
        public HistoricalConsumptions ListHistoricalConsumptions { get; set; }
        public HistoricalConsumptionsBR_RIO ListHistoricalConsumptionsBR_RIO { get; set; }
        public HistoricalConsumptionsBR_CEARA ListHistoricalConsumptionsBR_CEARA { get; set; }
        /// <summary>
        /// Consumption entries use separate lists per region because each region's item type
        /// differs.
        /// </summary>
        public IList<ListaConsumo> ListConsumption{ get; } = new List<ListaConsumo>();
        public IList<GetHistoricalConsumptionsListaBR_RIO> ListConsumptionBR_RIO { get; } = new List<GetHistoricalConsumptionsListaBR_RIO>();
        public IList<GetHistoricalConsumptionsListaBR_CEARA> ListConsumptionBR_CEARA { get; } = new List<GetHistoricalConsumptionsListaBR_CEARA>();
        public IList<HistoricalInvoices> ListHistoricalInvoices { get; } = new List<HistoricalInvoices>();
        public HistoricalConsumptionsFaro ListHistoricalConsumptionsFaro { get; set; }
        public IList<ListaConsumoFaro> ListConsumptionFaro { get; } = new List<ListaConsumoFaro>();
        public IList<HistoricalInvoicesFaro> ListHistoricalInvoicesFaro { get; } = new List<HistoricalInvoicesFaro>();
        public IList<GetHistoricalInvoicesListaFactura> ListInvoices { get; } = new List<GetHistoricalInvoicesListaFactura>();
        public IList<HistoricalPayments> ListHistoricalPayments { get; } = new List<HistoricalPayments>();
        public IList<GetHistoricalPaymentsListaPagos> ListPayments { get; } = new List<GetHistoricalPaymentsListaPagos>();
        public IList<ListaInformacionSuministroFaro> SupplyGeneralDataFaro { get; } = new List<ListaInformacionSuministroFaro>();
    }
}
