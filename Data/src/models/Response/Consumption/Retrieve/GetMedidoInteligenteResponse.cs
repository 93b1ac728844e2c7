/*
 * Wraps a meter lookup: the shared Header plus a body whose Meter list pairs each MeterNumber with
 * an IsSmart value.
 */
using System.Collections.Generic;

namespace Data.models.Response.Consumption.Retrieve
{
    public class GetMedidoInteligenteResponse
    {
        public Header Header { get; set; }
        public GetMedidorInteligenteBody Body { get; set; }
    }

    public class GetMedidorInteligenteBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<Meter> Meter { get; set; }
    }

    public class Meter
    {
        /// <summary>
        /// IsSmart is text rather than bool, so callers compare its string content.
        /// </summary>
        public string IsSmart { get; set; }
        public long MeterNumber { get; set; }
    }
}
