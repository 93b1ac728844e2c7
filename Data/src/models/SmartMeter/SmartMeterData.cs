/*
 * Realm-stored smart meter reply with a result code and description, a CodigoSuministro identifier
 * and float consumption figures, none raising change notifications.
 */
using PropertyChanged;
using Realms;

namespace Data.models.SmartMeter
{
    /// <summary>
    /// JSON response to a SmartMeter query.
    /// </summary>
    /// <remarks>Usage: var obj = JsonConvert.DeserializeObject<SmartMeterData>(myJsonResponse);</remarks>
    public class SmartMeterData : RealmObject
    {
        [DoNotNotify]
        public string CodigoResultado { get; set; }
        [DoNotNotify]
        public string CodigoSuministro { get; set; }
        /// <summary>
        /// The floats start at 0, so a reply missing one of these fields leaves it at 0,
        /// indistinguishable from a real zero reading.
        /// </summary>
        [DoNotNotify]
        public float ConsumoActual { get; set; } = 0;
        [DoNotNotify]
        public string DescripcionResultado { get; set; }
        [DoNotNotify]
        public float DiasCiclo { get; set; } = 0;
        [DoNotNotify]
        public float DiferenciaConsumo { get; set; } = 0;
        [DoNotNotify]
        public float Media { get; set; } = 0;
        [DoNotNotify]
        public float UltimoConsumo { get; set; } = 0;
        [DoNotNotify]
        public float MetaConsumo { get; set; } = 0;
    }
}
