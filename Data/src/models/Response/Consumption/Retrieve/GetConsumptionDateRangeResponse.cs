/*
 * Models the date-range consumption reply as a Header plus GetConsumptionDateRangeBody. Its data
 * carries the range fields, an Estampa and a consumos list, and each ConsumptionDateRangeConsumo
 * holds activa and reactiva lists of llave/valor pairs.
 */
using System.Collections.Generic;

namespace Data.models.Response.Consumption.Retrieve
{
    public class GetConsumptionDateRangeBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public ConsumptionDateRangeData data { get; set; }
    }

    public class ConsumptionDateRangeData
    {
        public string nro_suministro { get; set; }
        public string fecha_inicial { get; set; }
        public string fecha_final { get; set; }
        public string periodicidad { get; set; }
        public List<ConsumptionDateRangeConsumo> consumos { get; set; }
        public Estampa estampa { get; set; }
    }

    public class ConsumptionDateRangeConsumo
    {
        public List<ConsumptionDateRangeActiva> activa { get; set; }
        /// <summary>
        /// reactiva reuses ConsumptionDateRangeActiva, so both lists have the same llave/valor
        /// shape.
        /// </summary>
        public List<ConsumptionDateRangeActiva> reactiva { get; set; }
    }

    public class ConsumptionDateRangeActiva
    {
        public string llave { get; set; }
        /// <summary>
        /// valor is the only int in these types; the dates and every other value stay strings,
        /// which readers must parse themselves.
        /// </summary>
        public int valor { get; set; }
    }

    public class GetConsumptionDateRangeResponse
    {
        public Header Header { get; set; }
        public GetConsumptionDateRangeBody Body { get; set; }
    }
}
