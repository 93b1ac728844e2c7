// Stand-in for the company's backend API: the payment history of a supply (what
// PaymentServiceDelegate.GetHistoricalPayment calls).
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend.Operations
{
    /// <summary>
    /// Returns deep copies of a supply's stored payments whose yyyy-MM-dd FechaPago falls within
    /// the requested dd/MM/yyyy range, with their dates rewritten as dd/MM/yyyy; an unknown supply
    /// gives 001.
    /// </summary>
    static class PaymentHistoryOperations
    {
        /// <summary>
        /// The supply's payments made between FechaInicio and FechaFin (dd/MM/yyyy), with their
        /// dates as dd/MM/yyyy.
        /// </summary>
        [Esb("/payment/retrieve", "getHistoricalPayments")]
        static JsonObject GetHistoricalPayments(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("001", "Suministro no encontrado");
            }

            var from = Date(call.Str("FechaInicio"), "dd/MM/yyyy");
            var to = Date(call.Str("FechaFin"), "dd/MM/yyyy");
            var payments = supply.ListaPagos
                .Where(p => Date(p["FechaPago"]?.ToString(), "yyyy-MM-dd") >= from && Date(p["FechaPago"]?.ToString(), "yyyy-MM-dd") <= to)
                .Select(p =>
                {
                    var payment = (JsonObject)p.DeepClone();
                    foreach (var field in new[] { "FechaPago", "FechaInicio", "FechaFin" })
                    {
                        if (payment[field] != null)
                        {
                            payment[field] = Date(payment[field].ToString(), "yyyy-MM-dd").ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }
                    }
                    return payment;
                });

            return Esb.Body("000", "OK", new { ListaPagos = payments.ToArray() });
        }

        static DateTime Date(string text, string format)
        {
            return DateTime.ParseExact(text, format, CultureInfo.InvariantCulture);
        }
    }
}
