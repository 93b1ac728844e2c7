// Stand-in for the company's backend API: the supply operations of the private home (what
// SupplyServiceDelegate and the home's loaders call for the user's supplies): the list, the
// general data the summary's debt panel reads, and adding or removing a supply on the account.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend.Operations
{
    static class SupplyOperations
    {
        /// <summary>The supplies on the account (evvanixID, else Username), as the account lists them.</summary>
        [Esb("/supply/retrieve", "getSupplies")]
        static JsonObject GetSupplies(EsbCall call)
        {
            var user = call.Account();
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            var supplies = user.Supplies.Select(call.Store.Supply).Where(s => s != null).Select(s => new
            {
                s.CodigoSuministro,
                s.Alias,
                s.Direccion,
                s.NumeroMedidor,
                s.TipoMedidor,
                s.CodigoMunicipio,
                s.EstadoUltimaFactura,
                s.NombreCuenta,
                Username = user.Username,
                s.Tarifa
            });

            // An account with no supplies is answered without the list: the app reads a missing
            // list as "no supplies" (-5) and shows its no-supply view.
            return supplies.Any()
                ? Esb.Body("0", "OK", new { ListaSuministro = supplies.ToArray() })
                : Esb.Body("0", "OK");
        }
    
        /// <summary>
        /// The supply's balance as the home's debt panel reads it, computed from its records: the
        /// open debts (TotalBalance, and SaldoTotalExigible for those already due), the newest
        /// invoice, payment and consumption.
        /// </summary>
        [Esb("/supply/retrieve", "getSupplyGeneralData")]
        static JsonObject GetSupplyGeneralData(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("04", "Suministro no encontrado");
            }

            string today = DateTime.Today.ToString("yyyy-MM-dd");
            var invoice = Newest(supply.ListaFacturas, "FechaExpedicion");
            var payment = Newest(supply.ListaPagos, "FechaPago");
            var consumptions = supply.ListaConsumos.OrderByDescending(c => Text(c, "FechaFin"), StringComparer.Ordinal).ToList();
            string periodEnd = consumptions.Count > 0 ? Text(consumptions[0], "FechaFin") : null;
            string periodStart = consumptions.Count > 1 ? NextDay(Text(consumptions[1], "FechaFin")) : null;

            return Esb.Body("0", "OK", new
            {
                ListaInformacionSuministro = new[]
                {
                    new
                    {
                        FechaCorte = Text(invoice, "FechaExpedicion"),
                        supply.Direccion,
                        FechaUltimoPago = Text(payment, "FechaPago"),
                        LugarUltimoPago = Text(payment, "LugarPago"),
                        TotalBalance = Sum(supply.CuentasContrato).ToString(CultureInfo.InvariantCulture),
                        SaldoTotalExigible = Sum(supply.CuentasContrato.Where(d => string.CompareOrdinal(Text(d, "FechaVencimiento"), today) < 0))
                            .ToString(CultureInfo.InvariantCulture),
                        ConsumoUltimoPeriodo = consumptions.Count > 0 ? Text(consumptions[0], "ConsumoEnergia") : null,
                        UltimoValorFacturado = Text(invoice, "TotalDocumento"),
                        supply.Estrato,
                        RutaLectura = call.Store.BillingCycles.FirstOrDefault(c => c.Suministros.Contains(supply.CodigoSuministro))?.Ciclo,
                        FechaInicialUltimoPeriodo = periodStart,
                        FechaFinalUltimoPeriodo = periodEnd,
                        FechaPrimerVencimiento = Text(invoice, "FechaVencimiento"),
                        FechaSegundoVencimiento = Text(invoice, "FechaSegundoVencimiento")
                    }
                }
            });
        }

        /// <summary>
        /// Adds a supply of the store to the account when its meter number matches: "04" for a
        /// number the store doesn't hold, "22" for a meter that isn't the supply's, "31" when the
        /// account already has it.
        /// </summary>
        [Esb("/supply/create", "addSupply")]
        static JsonObject AddSupply(EsbCall call)
        {
            var user = call.Account();
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("04", "El número de cliente no existe");
            }

            if (supply.NumeroMedidor != call.Str("NumeroMedidor")?.Trim())
            {
                return Esb.Body("22", "El número de medidor no corresponde al cliente");
            }

            if (user.Supplies.Contains(supply.CodigoSuministro))
            {
                return Esb.Body("31", "El suministro ya está asociado a la cuenta");
            }

            user.Supplies.Add(supply.CodigoSuministro);

            return Esb.Body("0", "OK", new { NumeroSuministro = supply.CodigoSuministro });
        }

        /// <summary>Takes a supply off the account; "04" when the account doesn't have it.</summary>
        [Esb("/supply/delete", "removeSupply")]
        static JsonObject RemoveSupply(EsbCall call)
        {
            var user = call.Account();
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            if (!user.Supplies.Remove(call.Str("NumeroSuministro") ?? string.Empty))
            {
                return Esb.Body("04", "El suministro no está asociado a la cuenta");
            }

            return Esb.Body("0", "OK", new { NumeroSuministro = call.Str("NumeroSuministro") });
        }

        /// <summary>The record with the latest date (yyyy-MM-dd) in the given field; null when none.</summary>
        static JsonObject Newest(List<JsonObject> records, string dateField)
        {
            return records.OrderByDescending(r => Text(r, dateField), StringComparer.Ordinal).FirstOrDefault();
        }

        static string Text(JsonObject record, string field)
        {
            return record?[field]?.ToString();
        }

        static long Sum(IEnumerable<JsonObject> debts)
        {
            return debts.Sum(d => long.Parse(Text(d, "MontoAbierto") ?? "0", CultureInfo.InvariantCulture));
        }

        static string NextDay(string date)
        {
            return DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(1).ToString("yyyy-MM-dd");
        }
    }
}
