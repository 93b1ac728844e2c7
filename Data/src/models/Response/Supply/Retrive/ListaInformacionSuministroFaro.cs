/*
 * Realm-persisted object with sixteen properties, all marked DoNotNotify; fifteen are strings
 * holding dates, balances and other values as raw text, and one is a bool. It shares many property
 * names with ListaInformacionSuministro but is a separate type, so the two cannot stand in for
 * each other.
 */
using Realms;
using PropertyChanged;
using System.Text.Json.Serialization;

namespace Data.models.Response.Supply.Retrive
{
    public class ListaInformacionSuministroFaro : RealmObject
    {
        [DoNotNotify]
        public string FechaCorte { get; set; }
        [DoNotNotify]
        public string EstadoSuministro { get; set; }
        [DoNotNotify]
        public string Direccion { get; set; }
        [DoNotNotify]
        public string FechaUltimoPago { get; set; }
        [DoNotNotify]
        public string TotalBalance { get; set; }
        [DoNotNotify]
        public string SaldoTotalExigible { get; set; }
        [DoNotNotify]
        public string ConsumoUltimoPeriodo { get; set; }
        [DoNotNotify]
        public string UltimoValorFacturado { get; set; }
        [DoNotNotify]
        public string Estrato { get; set; }
        [DoNotNotify]
        public string RutaLectura { get; set; }
        [DoNotNotify]
        public string FechaFinalUltimoPeriodo { get; set; }
        [DoNotNotify]
        public string FechaInicialUltimoPeriodo { get; set; }
        [DoNotNotify]
        public string FechaPrimerVencimiento { get; set; }
        [DoNotNotify]
        public string FechaSegundoVencimiento { get; set; }
        [DoNotNotify]
        public string LugarUltimoPago { get; set; }
        /// <summary>
        /// The only non-string property here; as a bool it is false until assigned.
        /// </summary>
        [DoNotNotify]
        public bool IndicadorPeriodoFacturacion { get; set; }
    }
}
