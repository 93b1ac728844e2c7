// Stand-in for the company's backend API: the invoice operations (what InvoiceServiceDelegate
// calls): the invoice history of a supply, the invoice PDF (a link to the document server, which
// serves a small PDF made from the store's invoice), the billing calendar and the digital
// (e-mail) invoice subscription.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The digital-invoice subscriptions, one per supply subscribed at least once.</summary>
        public List<DigitalInvoice> DigitalInvoices { get; set; } = new List<DigitalInvoice>();

        /// <summary>The billing cycles: the day of each month of the cycle's reading, delivery, due date and suspension.</summary>
        public List<BillingCycle> BillingCycles { get; set; } = new List<BillingCycle>();

        /// <summary>Documents the operations made (invoice PDFs), served by name at /files/NAME.</summary>
        public Dictionary<string, byte[]> Files { get; set; } = new Dictionary<string, byte[]>();
    }

    public class DigitalInvoice
    {
        public string NumeroSuministro { get; set; }
        public string Username { get; set; }
        public string EmailPrincipal { get; set; }
        public bool EstadoSuscripcion { get; set; }
        public bool Consentimiento { get; set; }
    }

    public class BillingCycle
    {
        /// <summary>The reading route (RutaLectura) of the supplies in the cycle.</summary>
        public string Ciclo { get; set; }
        /// <summary>The branch: the municipality code of the supplies.</summary>
        public string Sucursal { get; set; }
        public int DiaLectura { get; set; }
        public int DiaReparto { get; set; }
        public int DiaLimitePago { get; set; }
        public int DiaSuspension { get; set; }
        /// <summary>The supplies (CodigoSuministro) read in this cycle.</summary>
        public List<string> Suministros { get; set; } = new List<string>();
    }
}

namespace Backend.Operations
{
    static class InvoiceOperations
    {
        /// <summary>
        /// The supply's invoices issued between FechaInicio and FechaFin (yyyy-MM-ddTHH:mm:ssZ),
        /// oldest first, with the dates as yyyy/MM/dd.
        /// </summary>
        [Esb("/invoice/retrieve", "getHistoricalInvoices")]
        static JsonObject GetHistoricalInvoices(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            if (supply == null)
            {
                return Esb.Body("001", "Suministro no encontrado");
            }

            var from = DateTime.Parse(call.Str("FechaInicio").Substring(0, 10), CultureInfo.InvariantCulture);
            var to = DateTime.Parse(call.Str("FechaFin").Substring(0, 10), CultureInfo.InvariantCulture);
            var invoices = supply.ListaFacturas
                .Where(f => Day(f, "FechaExpedicion") >= from && Day(f, "FechaExpedicion") <= to)
                .OrderBy(f => Day(f, "FechaExpedicion"))
                .Select(f => new
                {
                    IdKey = f["IdKey"]?.ToString(),
                    EstadoFactura = f["EstadoFactura"]?.ToString(),
                    FechaVencimiento = Day(f, "FechaVencimiento").ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                    NumeroFactura = f["NumeroFactura"]?.ToString(),
                    FechaExpedicion = Day(f, "FechaExpedicion").ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                    TotalDocumento = f["TotalDocumento"]?.ToString()
                });

            return Esb.Body("000", "OK", new { ListaFacturas = invoices.ToArray() });
        }

        /// <summary>
        /// The PDF of the supply's (SuministroDV) invoice issued on FechaCorte's day: the document
        /// is made and kept under /files, and its link returned.
        /// </summary>
        [Esb("/invoice/retrieve", "getBill")]
        static JsonObject GetBill(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("SuministroDV"));
            string cut = call.Str("FechaCorte");
            if (supply == null || cut == null || cut.Length < 10)
            {
                return Esb.Body("1", "Factura no encontrada");
            }

            var day = DateTime.Parse(cut.Substring(0, 10), CultureInfo.InvariantCulture);
            var invoice = supply.ListaFacturas.FirstOrDefault(f => Day(f, "FechaExpedicion") == day);
            if (invoice == null)
            {
                return Esb.Body("0", "Sin factura para la fecha", new { ListaFacturas = new object[0] });
            }

            string name = "factura-" + supply.CodigoSuministro + "-" + invoice["NumeroFactura"] + ".pdf";
            call.Store.Files[name] = Pdf(InvoiceLines(supply, invoice));
            string link = call.BaseUrl + "/files/" + name;

            return Esb.Body("0", "OK", new { ListaFacturas = new[] { new { EnlacePDF = link } } });
        }

        /// <summary>
        /// The digital-invoice state of the account's supplies (of Username, or evvanixID;
        /// NumeroSuministro "0" for all of them), unsubscribed where no subscription is stored.
        /// </summary>
        [Esb("/invoice/retrieve", "getDigitalInvoicesStatus")]
        static JsonObject GetDigitalInvoicesStatus(EsbCall call)
        {
            var user = call.Store.UserByLogin(call.Str("Username")) ?? call.Store.UserByEvvanixId(call.Str("evvanixID"));
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            string number = call.Str("NumeroSuministro");
            var rows = user.Supplies
                .Where(s => number == null || number == "0" || number == s)
                .Select(call.Store.Supply)
                .Where(s => s != null)
                .Select(s =>
                {
                    var subscription = call.Store.DigitalInvoices.FirstOrDefault(d => d.NumeroSuministro == s.CodigoSuministro);
                    return new
                    {
                        Username = user.Username,
                        CodigoEmpresa = call.Str("CodigoEmpresa"),
                        Consentimiento = subscription?.Consentimiento ?? false,
                        s.Direccion,
                        EmailPrincipal = subscription?.EmailPrincipal,
                        EstadoSuscripcion = subscription?.EstadoSuscripcion ?? false,
                        NumeroSuministro = s.CodigoSuministro,
                        Relacion = "Titular",
                        SegundoEmail = (string)null
                    };
                })
                .ToArray();

            return Esb.Body("0", "OK", new
            {
                AlguienYaSuscrito = rows.Any(r => r.EstadoSuscripcion) ? "true" : "false",
                ListaFacturaDigital = rows
            });
        }

        /// <summary>Subscribes the supply to the digital invoice at EmailPrincipal.</summary>
        [Esb("/invoice/create", "subscribeDigitalInvoice")]
        static JsonObject SubscribeDigitalInvoice(EsbCall call)
        {
            return Subscribe(call, "Suscripción realizada");
        }

        /// <summary>Changes the e-mail of the supply's digital invoice.</summary>
        [Esb("/invoice/update", "updateDigitalInvoice")]
        static JsonObject UpdateDigitalInvoice(EsbCall call)
        {
            return Subscribe(call, "Correo actualizado");
        }

        static JsonObject Subscribe(EsbCall call, string done)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            string email = call.Str("EmailPrincipal");
            if (supply == null)
            {
                return Esb.Body("1", "Suministro no encontrado");
            }

            if (string.IsNullOrWhiteSpace(email))
            {
                return Esb.Body("2", "Correo requerido");
            }

            var subscription = call.Store.DigitalInvoices.FirstOrDefault(d => d.NumeroSuministro == supply.CodigoSuministro);
            if (subscription == null)
            {
                subscription = new DigitalInvoice { NumeroSuministro = supply.CodigoSuministro };
                call.Store.DigitalInvoices.Add(subscription);
            }

            subscription.Username = call.Str("Username");
            subscription.EmailPrincipal = email.Trim();
            subscription.Consentimiento = string.Equals(call.Str("Consentimiento"), "true", StringComparison.OrdinalIgnoreCase);
            subscription.EstadoSuscripcion = true;

            return Esb.Body("0", done);
        }

        /// <summary>The dates of month Mes of Anio for the billing cycle Ciclo of branch Sucursal.</summary>
        [Esb("/invoice/retrieve", "getinvoiceCalendar")]
        static JsonObject GetInvoiceCalendar(EsbCall call)
        {
            var cycle = call.Store.BillingCycles.FirstOrDefault(c => c.Ciclo == call.Str("Ciclo") && c.Sucursal == call.Str("Sucursal"));
            if (!int.TryParse(call.Str("Mes"), out int month) || month < 1 || month > 12 || !int.TryParse(call.Str("Anio"), out int year))
            {
                return Esb.Body("002", "Mes o año no válido");
            }

            if (cycle == null)
            {
                return Esb.Body("000", "Sin calendario para el ciclo", new { ListaFechas = new object[0] });
            }

            string Date(int day) => new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month))).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            return Esb.Body("000", "OK", new
            {
                ListaFechas = new[]
                {
                    new
                    {
                        FechaLectura = Date(cycle.DiaLectura),
                        FechaReparto = Date(cycle.DiaReparto),
                        FechaLimitePago = Date(cycle.DiaLimitePago),
                        FechaSuspension = Date(cycle.DiaSuspension)
                    }
                }
            });
        }

        static DateTime Day(JsonObject record, string field)
        {
            return DateTime.ParseExact(record[field]?.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>The text of an invoice's PDF.</summary>
        static List<string> InvoiceLines(Supply supply, JsonObject invoice)
        {
            return new List<string>
            {
                "Factura de energia N. " + invoice["NumeroFactura"],
                "Cliente: " + supply.NombreCuenta,
                "Suministro: " + supply.CodigoSuministro,
                "Direccion: " + supply.Direccion,
                "Fecha de expedicion: " + invoice["FechaExpedicion"],
                "Fecha de vencimiento: " + invoice["FechaVencimiento"],
                "Total a pagar: $ " + invoice["TotalDocumento"],
                "Estado: " + invoice["EstadoFactura"]
            };
        }

        /// <summary>A one-page PDF 1.4 showing the lines in Helvetica (Latin-1 text).</summary>
        public static byte[] Pdf(IList<string> lines)
        {
            var text = new StringBuilder("BT /F1 12 Tf 50 790 Td 16 TL\n");
            foreach (var line in lines)
            {
                text.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            }
            text.Append("ET");

            var latin1 = Encoding.Latin1;
            string content = text.ToString();
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + latin1.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream"
            };

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(latin1.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }

            int xref = latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");

            return latin1.GetBytes(pdf.ToString());
        }
    }
}
