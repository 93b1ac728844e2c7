/*
 * Realm-persisted object with twelve string properties, each marked DoNotNotify; dates, balances
 * and amounts are stored as raw text, so any parsing or formatting has to happen wherever the
 * values are read.
 */
using Realms;
using PropertyChanged;
using System.Text.Json.Serialization;

namespace Data.models.Response.Supply.Retrive
{
    public class ListaInformacionSuministro : RealmObject
    {
        /// <summary>
        /// DoNotNotify excludes this setter from PropertyChanged weaving, so assigning a value
        /// raises no injected notification.
        /// </summary>
        [DoNotNotify]
        public string ConsumoUltimoPeriodo { get; set; }
        [DoNotNotify]
        public string FechaCorte { get; set; }
        [DoNotNotify]
        public string FechaFinalUltimoPeriodo { get; set; }
        [DoNotNotify]
        public string FechaInicialUltimoPeriodo { get; set; }
        [DoNotNotify]
        public string FechaUltimoPago { get; set; }
        [DoNotNotify]
        public string FechaVencimiento1ra { get; set; }
        [DoNotNotify]
        public string FechaVencimiento2da { get; set; }
        [DoNotNotify]
        public string LugarUltimoPago { get; set; }
        /// <summary>
        /// Kept as a string like the others, so sums or comparisons need a conversion first.
        /// </summary>
        [DoNotNotify]
        public string TotalBalance { get; set; }
        [DoNotNotify]
        public string UltimoValorFacturado { get; set; }
        [DoNotNotify]
        public string RutaLectura { get; set; }
        [DoNotNotify]
        public string Direccion { get; set; }
    }
}
