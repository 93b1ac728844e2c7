/*
 * Models the goal consumption reply: a Header plus a body with a result code, its description, and
 * float figures for current and last consumption, their difference, an average and the cycle days.
 */
namespace Data.models.Response.SmartMeter.GoalConsumption
{
    public class GetGoalConsumptionsBodyResponse
    {
        public string CodigoResultado { get; set; }
        public float ConsumoActual { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// Cycle days is a float, not an integer, so the deserializer accepts fractional day
        /// counts.
        /// </summary>
        public float DiasCiclo { get; set; }
        public float DiferenciaConsumo { get; set; }
        public float Media { get; set; }
        public float UltimoConsumo { get; set; }
    }

    public class GetGoalConsumptionsResponse
    {
        public Header Header { get; set; }
        public GetGoalConsumptionsBodyResponse Body { get; set; }
    }
}
