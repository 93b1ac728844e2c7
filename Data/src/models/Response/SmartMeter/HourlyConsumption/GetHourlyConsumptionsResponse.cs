/*
 * Models the hourly consumption reply: a Header plus a body with a result code, its description
 * and a list of Hour entries, each pairing a consumption figure with an hour string and an integer
 * order.
 */
using System.Collections.Generic;

namespace Data.models.Response.SmartMeter.HourlyConsumption
{
    public class GetHourlyConsumptionsBodyResponse
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<Hour> Horas { get; set; }
    }

    public class GetHourlyConsumptionsResponse
    {
        public Header Header { get; set; }
        public GetHourlyConsumptionsBodyResponse Body { get; set; }
    }

    public class Hour
    {
        public float Consumo { get; set; }
        public string Hora { get; set; }
        /// <summary>
        /// Pedido is the only integer field, so it can put the hours in order without parsing the
        /// Hora string.
        /// </summary>
        public int Pedido { get; set; }
    }
}
