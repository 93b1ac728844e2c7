// Stand-in for the company's backend API: the payment coupon (open invoice) operations of the debt
// and payment services (what DebtServiceDelegate's GetDebtsByServicesRequest and
// PaymentServiceDelegate's CreatePaymentReceipt call), and the coupon's PDF (under /files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The payment coupons issued.</summary>
        public List<PaymentReceipt> PaymentReceipts { get; set; } = new List<PaymentReceipt>();
    }

    /// <summary>A payment coupon: the charges chosen, their total and the GS1-128 barcode that pays them.</summary>
    public class PaymentReceipt
    {
        public string IDDoxee { get; set; }
        public string NumeroComprobante { get; set; }
        public string NumeroSuministro { get; set; }
        public string FechaEmision { get; set; }
        public string HoraEmision { get; set; }
        public string Total { get; set; }
        public string CodigoBarrasEAN { get; set; }
        /// <summary>DocumentoItemSubitem of the charges it pays.</summary>
        public List<string> Cargos { get; set; } = new List<string>();
    }
}

namespace Backend.Operations
{
    static class PaymentReceiptOperations
    {
        /// <summary>The collector's GLN in the coupons' barcode (AI 415).</summary>
        public const string CollectorGln = "7709998000017";

        static readonly int[] CheckDigitWeights = { 3, 7, 13, 17, 19, 23, 29, 37, 41, 43, 47, 53, 59, 67, 71 };

        /// <summary>
        /// The supply's open charges (CuentasContrato) with their age in months past due
        /// (AntiguedadDeuda); ERR001 for an unknown supply, ERR003 when nothing is open.
        /// </summary>
        [Esb("/debt/retrieve", "getDebtsByServices")]
        static JsonObject GetDebtsByServices(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("ERR001", "Cuenta no encontrada");
            }
            if (supply.CuentasContrato.Count == 0)
            {
                return Esb.Body("ERR003", "La cuenta no tiene deuda");
            }

            var charges = supply.CuentasContrato.Select(d =>
            {
                var charge = (JsonObject)d.DeepClone();
                charge["AntiguedadDeuda"] = MonthsPastDue(d["FechaVencimiento"]?.ToString()).ToString(CultureInfo.InvariantCulture);
                return charge;
            });

            return Esb.Body("0", "OK", new { CodigoEmpresa = call.Str("CodigoEmpresa"), CuentasContrato = charges.ToArray() });
        }

        /// <summary>
        /// Issues a coupon for the charges chosen (ListaCargosSeleccionados, each an open charge of
        /// the supply with its open amount): the barcode (415)GLN(8020)reference(3900)total, the
        /// reference being "02", the supply with its check digit, the coupon number and a check
        /// digit. ERRGDI001 when nothing is chosen, ERRGDI003 for a charge that is not open.
        /// </summary>
        [Esb("/payment/create", "createPaymentReceipt")]
        static JsonObject CreatePaymentReceipt(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            var chosen = (call.Body["ListaCargosSeleccionados"] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            if (supply == null || chosen.Count == 0)
            {
                return Esb.Body("ERRGDI001", "No hay cargos para el comprobante");
            }

            decimal total = 0;
            foreach (var charge in chosen)
            {
                var open = supply.CuentasContrato.FirstOrDefault(d => d["DocumentoItemSubitem"]?.ToString() == charge["DocumentoItemSubitem"]?.ToString());
                if (open == null || Amount(open["MontoAbierto"]) != Amount(charge["Monto"]))
                {
                    return Esb.Body("ERRGDI003", "El cargo " + charge["DocumentoItemSubitem"] + " no está abierto por ese valor");
                }
                total += Amount(charge["Monto"]);
            }

            var now = DateTime.Now;
            string number = (900001 + call.Store.PaymentReceipts.Count).ToString(CultureInfo.InvariantCulture);
            string reference = "02" + supply.CodigoSuministro.PadLeft(7, '0') + CheckDigit(supply.CodigoSuministro) + number;
            reference += CheckDigit(reference);
            var receipt = new PaymentReceipt
            {
                IDDoxee = "CP" + supply.CodigoSuministro + number,
                NumeroComprobante = number,
                NumeroSuministro = supply.CodigoSuministro,
                FechaEmision = now.ToString("yyyy-MM-dd"),
                HoraEmision = now.ToString("HH:mm:ss"),
                Total = total.ToString("0", CultureInfo.InvariantCulture),
                CodigoBarrasEAN = "(415)" + CollectorGln + "(8020)" + reference + "(3900)" + total.ToString("0", CultureInfo.InvariantCulture).PadLeft(10, '0'),
                Cargos = chosen.Select(c => c["DocumentoItemSubitem"]?.ToString()).ToList()
            };
            call.Store.PaymentReceipts.Add(receipt);
            string name = "cupon-" + receipt.IDDoxee + ".pdf";
            call.Store.Files[name] = InvoiceOperations.Pdf(new[]
            {
                "Cupón de pago " + receipt.NumeroComprobante,
                "Cuenta " + receipt.NumeroSuministro,
                "Emitido: " + receipt.FechaEmision + " " + receipt.HoraEmision,
                "Total a pagar: $ " + receipt.Total,
                "Código de barras: " + receipt.CodigoBarrasEAN
            });

            return Esb.Body("0", "Comprobante generado", new
            {
                receipt.CodigoBarrasEAN,
                receipt.FechaEmision,
                receipt.HoraEmision,
                receipt.IDDoxee,
                URL = call.BaseUrl + "/files/" + name
            });
        }

        static decimal Amount(JsonNode value)
        {
            decimal.TryParse(value?.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount);
            return amount;
        }

        static int MonthsPastDue(string dueDate)
        {
            if (!DateTime.TryParseExact(dueDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime due) || due >= DateTime.Today)
            {
                return 0;
            }

            var today = DateTime.Today;
            return Math.Max(1, (today.Year - due.Year) * 12 + today.Month - due.Month);
        }

        /// <summary>The weighted modulus-11 check digit of a number, as the app's ValidationUtility.AddCheckDigitCol computes it.</summary>
        static string CheckDigit(string number)
        {
            string digits = new string(number.Where(char.IsDigit).ToArray());
            int sum = 0;
            for (int i = 0; i < digits.Length && i < CheckDigitWeights.Length; i++)
            {
                sum += (digits[digits.Length - 1 - i] - '0') * CheckDigitWeights[i];
            }

            int remainder = sum % 11;
            return (remainder > 1 ? 11 - remainder : remainder).ToString(CultureInfo.InvariantCulture);
        }
    }
}
