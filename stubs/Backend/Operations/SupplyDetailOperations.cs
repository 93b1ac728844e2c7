// Stand-in for the company's backend API: the supply detail lookup (SupplyServiceDelegate's
// GetDetailSuppy, "getSupplyDetail"), which the public zone's client-number steps call before
// paying or reporting a failure, and the municipality names it answers with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>Municipality names by CodigoMunicipio (seed.json's "Municipios").</summary>
        public Dictionary<string, string> Municipios { get; set; } = new Dictionary<string, string>();
    }
}

namespace Backend.Operations
{
    static class SupplyDetailOperations
    {
        /// <summary>
        /// The supply's address, municipality and balance: "0" with the detail, "1" for a number
        /// the store doesn't hold (the app shows it as a wrong client number).
        /// </summary>
        [Esb("/supply/retrieve", "getSupplyDetail")]
        static JsonObject GetSupplyDetail(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("1", "Suministro no encontrado");
            }

            var lastPayment = supply.ListaPagos.OrderByDescending(p => p["FechaPago"]?.ToString()).FirstOrDefault();
            var dueDates = supply.CuentasContrato.Select(c => c["FechaVencimiento"]?.ToString()).Where(d => d != null).OrderBy(d => d).ToList();
            call.Store.Municipios.TryGetValue(supply.CodigoMunicipio ?? "", out var municipio);

            return Esb.Body("0", "OK", new
            {
                NumeroSuministro = supply.CodigoSuministro,
                supply.Direccion,
                Municipio = municipio,
                supply.TipoMedidor,
                EstadoSuministro = "Conectado",
                BalanceSuministro = Total(supply.CuentasContrato).ToString(CultureInfo.InvariantCulture),
                FechaCaducidad = dueDates.FirstOrDefault(),
                FechaUltimoPago = lastPayment?["FechaPago"]?.ToString(),
                CantidadUltimoPago = lastPayment?["Monto"]?.ToString()
            });
        }

        /// <summary>The sum of the open amounts (MontoAbierto) of a supply's debts.</summary>
        internal static long Total(IEnumerable<JsonObject> debts)
        {
            return debts.Sum(d => long.Parse(d["MontoAbierto"]?.ToString() ?? "0", CultureInfo.InvariantCulture));
        }
    }
}
