/*
 * Holds an hourly-range consumption result: a result code and description, then a data block. The
 * data block has the supply number, date bounds as strings, and a list of consumos, each splitting
 * values into activa and reactiva lists.
 */
using System.Collections.Generic;

namespace Data.models.Response.Consumption.Retrieve
{
    public class GetHourlyRangeConsumptionBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public HourlyRangeConsumptionData data { get; set; }
    }

    public class HourlyRangeConsumptionData
    {
        public string nro_suministro { get; set; }
        public string fecha_inicial { get; set; }
        public string fecha_final { get; set; }
        public List<HourlyRangeConsumptionConsumo> consumos { get; set; }
        /// <summary>
        /// Estampa is the same desde and hasta type that the minimum-maximum data uses.
        /// </summary>
        public Estampa estampa { get; set; }
    }

    public class HourlyRangeConsumptionConsumo
    {
        /// <summary>
        /// Both lists share the HourlyRangeConsumptionActiva shape, where each entry is one dia and
        /// tramo with an integer valor.
        /// </summary>
        public List<HourlyRangeConsumptionActiva> activa { get; set; }
        public List<HourlyRangeConsumptionActiva> reactiva { get; set; }
    }

    public class HourlyRangeConsumptionActiva
    {
        public string dia { get; set; }
        public string tramo { get; set; }
        public int valor { get; set; }
    }
}
