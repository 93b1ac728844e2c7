// Stand-in for the company's backend API: the consumption operations (what
// ConsumptionServiceDelegate calls): the monthly history of a supply, whether its meter is smart,
// and the smart meter's readings by day, by hour and by time slot.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>Hourly readings (kWh) of the smart meters, one record per supply and day.</summary>
        public List<SmartMeterDay> SmartMeterReadings { get; set; } = new List<SmartMeterDay>();
    }

    /// <summary>One day of a smart meter: Horas[h] is the energy of the hour h:00-h:59.</summary>
    public class SmartMeterDay
    {
        public string CodigoSuministro { get; set; }
        /// <summary>yyyy-MM-dd.</summary>
        public string Dia { get; set; }
        public List<int> Horas { get; set; } = new List<int>();
    }
}

namespace Backend.Operations
{
    static class ConsumptionOperations
    {
        /// <summary>Time slots of the day (first hour, hour after the last) for the hourly-range operation.</summary>
        static readonly (string Name, int From, int To)[] Slots =
        {
            ("00:00 - 06:00", 0, 6),
            ("06:00 - 12:00", 6, 12),
            ("12:00 - 18:00", 12, 18),
            ("18:00 - 24:00", 18, 24)
        };

        /// <summary>The monthly readings of the supply whose Dia falls in PeriodoInicio..PeriodoFin (yyyy-MM-dd).</summary>
        [Esb("/consumption/retrieve", "getHistoricalConsumptions")]
        static JsonObject GetHistoricalConsumptions(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("001", "Suministro no encontrado");
            }

            var from = Day(call.Str("PeriodoInicio"));
            var to = Day(call.Str("PeriodoFin"));
            var consumptions = supply.ListaConsumos
                .Where(c => Day(c["Dia"]?.ToString()) >= from && Day(c["Dia"]?.ToString()) <= to)
                .ToArray();

            return Esb.Body("000", "OK", new { ListaConsumos = consumptions });
        }

        /// <summary>The supply's meter, smart when the supply's TipoMedidor says so.</summary>
        [Esb("/consumption/retrieve", "getMedidorInteligente")]
        static JsonObject GetMedidorInteligente(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("SupplyNumber"));
            if (supply == null)
            {
                return Esb.Body("ERR001", "Suministro no encontrado");
            }

            bool smart = string.Equals(supply.TipoMedidor, "Inteligente", StringComparison.OrdinalIgnoreCase);
            return Esb.Body("ERR000", "OK", new
            {
                Meter = new[] { new { IsSmart = smart ? "true" : "false", MeterNumber = long.Parse(supply.NumeroMedidor) } }
            });
        }

        /// <summary>
        /// The readings between fecha_inicial and fecha_final ("dd/MM/yyyy HH"), one value per day
        /// (periodicidad "D", llave dd/MM/yyyy) or per hour ("H", llave dd/MM/yyyy HH).
        /// </summary>
        [Esb("/consumption/retrieve", "getConsumoRangoFecha")]
        static JsonObject GetConsumoRangoFecha(EsbCall call)
        {
            var hours = Hours(call);
            if (hours == null)
            {
                return Esb.Body("E002", "Fechas no válidas");
            }

            bool daily = call.Str("periodicidad") == "D";
            var values = daily
                ? hours.GroupBy(h => h.Time.Date).Select(g => new { llave = g.Key.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), valor = g.Sum(h => h.Value) })
                : hours.Select(h => new { llave = h.Time.ToString("dd/MM/yyyy HH", CultureInfo.InvariantCulture), valor = h.Value });

            return Esb.Body("000", "OK", new
            {
                data = new
                {
                    nro_suministro = call.Str("nro_suministro"),
                    fecha_inicial = call.Str("fecha_inicial"),
                    fecha_final = call.Str("fecha_final"),
                    periodicidad = call.Str("periodicidad"),
                    consumos = new[] { new { activa = values.ToArray() } },
                    estampa = Stamp(call)
                }
            });
        }

        /// <summary>The lowest and highest hourly reading between fecha_inicial and fecha_final.</summary>
        [Esb("/consumption/retrieve", "getConsumoMinimoMaximo")]
        static JsonObject GetConsumoMinimoMaximo(EsbCall call)
        {
            var hours = Hours(call);
            if (hours == null || hours.Count == 0)
            {
                return Esb.Body("E002", "Sin lecturas en el periodo");
            }

            return Esb.Body("000", "OK", new
            {
                data = new
                {
                    nro_suministro = long.Parse(call.Str("nro_suministro")),
                    fecha_inicial = call.Str("fecha_inicial"),
                    fecha_final = call.Str("fecha_final"),
                    consumo = new { activa = new { minimo = hours.Min(h => h.Value), maximo = hours.Max(h => h.Value) } },
                    estampa = Stamp(call)
                }
            });
        }

        /// <summary>The readings between fecha_inicial and fecha_final summed by day and time slot.</summary>
        [Esb("/consumption/retrieve", "getConsumoTramosHorarios")]
        static JsonObject GetConsumoTramosHorarios(EsbCall call)
        {
            var hours = Hours(call);
            if (hours == null)
            {
                return Esb.Body("E002", "Fechas no válidas");
            }

            var slots = hours.GroupBy(h => h.Time.Date).SelectMany(day => Slots.Select(s => new
            {
                dia = day.Key.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                tramo = s.Name,
                valor = day.Where(h => h.Time.Hour >= s.From && h.Time.Hour < s.To).Sum(h => h.Value)
            }));

            return Esb.Body("000", "OK", new
            {
                data = new
                {
                    nro_suministro = call.Str("nro_suministro"),
                    fecha_inicial = call.Str("fecha_inicial"),
                    fecha_final = call.Str("fecha_final"),
                    consumos = new[] { new { activa = slots.ToArray() } },
                    estampa = Stamp(call)
                }
            });
        }

        /// <summary>
        /// The hourly readings of nro_suministro from fecha_inicial to fecha_final inclusive, in
        /// time order; null when a date is not "dd/MM/yyyy HH".
        /// </summary>
        static List<(DateTime Time, int Value)> Hours(EsbCall call)
        {
            if (!DateTime.TryParseExact(call.Str("fecha_inicial"), "dd/MM/yyyy HH", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                || !DateTime.TryParseExact(call.Str("fecha_final"), "dd/MM/yyyy HH", CultureInfo.InvariantCulture, DateTimeStyles.None, out var to))
            {
                return null;
            }

            string supply = call.Str("nro_suministro");
            return call.Store.SmartMeterReadings
                .Where(d => d.CodigoSuministro == supply)
                .SelectMany(d => d.Horas.Select((value, hour) => (Time: Day(d.Dia).AddHours(hour), Value: value)))
                .Where(h => h.Time >= from && h.Time <= to)
                .OrderBy(h => h.Time)
                .ToList();
        }

        static object Stamp(EsbCall call)
        {
            return new { desde = call.Str("fecha_inicial"), hasta = call.Str("fecha_final") };
        }

        /// <summary>The date of a yyyy-MM-dd text (the store's and the history request's form).</summary>
        static DateTime Day(string text)
        {
            return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
