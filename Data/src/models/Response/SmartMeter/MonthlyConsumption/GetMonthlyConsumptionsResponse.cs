/*
 * Plain data shapes for a monthly consumption reply. GetMonthlyConsumptionsResponse pairs a Header
 * with a body that carries a result code and a list of Consumption entries. Each entry holds year
 * and month fields and a list of Week entries with a consumption figure and period bounds, all
 * kept as strings.
 */
using System.Collections.Generic;

namespace Data.models.Response.SmartMeter.MonthlyConsumption
{
    public class Consumption
    {
        public string Ano { get; set; }
        public string NombreMes { get; set; }
        public string NumeroMes { get; set; }
        public List<Week> Semanas { get; set; }
    }

    public class GetMonthlyConsumptionsBodyResponse
    {
        public string CodigoResultado { get; set; }
        public List<Consumption> Consumos { get; set; }
    }

    public class GetMonthlyConsumptionsResponse
    {
        public Header Header { get; set; }
        public GetMonthlyConsumptionsBodyResponse Body { get; set; }
    }

    public class Week
    {
        public string Consumo { get; set; }
        public string PeriodoInicio { get; set; }
        public string PeriodoFin { get; set; }
        public string Semana { get; set; }
    }
}
