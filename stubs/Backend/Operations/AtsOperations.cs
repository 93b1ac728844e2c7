// Stand-in for the company's backend API: the due-date extension (ATS) operations of the payment
// service (what PaymentServiceDelegate's GetValidateATS and CreateAts call) and the notification
// e-mail of the e-mail service (EmailServicesDelegate), which the extension sends when granted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The due-date extensions granted.</summary>
        public List<AtsRequest> AtsRequests { get; set; } = new List<AtsRequest>();

        /// <summary>The notification e-mails "sent" (printed on the console).</summary>
        public List<NotificationEmail> NotificationEmails { get; set; } = new List<NotificationEmail>();
    }

    /// <summary>A granted extension: the supply, its case, and the due date moved from FechaInicial to FechaFinal.</summary>
    public class AtsRequest
    {
        public string CuentaContrato { get; set; }
        public string NumeroCaso { get; set; }
        public string FechaInicial { get; set; }
        public string FechaFinal { get; set; }
    }

    public class NotificationEmail
    {
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string MailSubject { get; set; }
        public string MailBody { get; set; }
    }
}

namespace Backend.Operations
{
    static class AtsOperations
    {
        /// <summary>The most days a due date can be extended by.</summary>
        public const int MaxAtsDays = 10;

        /// <summary>
        /// Whether the supply (CuentaContrato) may have its due date extended: "0" with the due
        /// date (Fecha) of its open debts, or the refusal: ERR010 unknown supply, ERR011 another
        /// company, ERR002 nothing open, ERR003 an overdue debt, ERR008 an extension still running.
        /// </summary>
        [Esb("/payment/retrieve", "getValidateATS")]
        static JsonObject GetValidateAts(EsbCall call)
        {
            string account = call.Str("CuentaContrato");
            string code = Validate(call, account, out string dueDate);

            return Esb.Body(code, code == "0" ? "Cuenta habilitada para ampliación" : "Cuenta no habilitada para ampliación",
                new { CuentaContrato = account, Fecha = dueDate });
        }

        /// <summary>
        /// Grants the extension from FechaInicial (the due date) to FechaFinal, at most MaxAtsDays
        /// later, for case NumeroCaso: the open debts and the pending invoice due then fall due on
        /// FechaFinal (the invoice's second due date as many days later). A supply that may not have
        /// it answers the check's code; a date out of range ERR001.
        /// </summary>
        [Esb("/payment/create", "CreateATS")]
        static JsonObject CreateAts(EsbCall call)
        {
            string account = call.Str("CuentaContrato");
            string code = Validate(call, account, out string dueDate);
            if (code != "0")
            {
                return Esb.Body(code, "Cuenta no habilitada para ampliación");
            }

            bool datesRead = TryDate(call.Str("FechaInicial"), out DateTime from) & TryDate(call.Str("FechaFinal"), out DateTime to);
            int days = (to - from).Days;
            if (!datesRead || call.Str("FechaInicial") != dueDate || days < 1 || days > MaxAtsDays)
            {
                return Esb.Body("ERR001", "La nueva fecha debe estar entre 1 y " + MaxAtsDays + " días después del vencimiento");
            }

            string newDate = to.ToString("yyyy-MM-dd");
            var supply = call.Store.Supply(account);
            foreach (var debt in supply.CuentasContrato.Where(d => d["FechaVencimiento"]?.ToString() == dueDate))
            {
                debt["FechaVencimiento"] = newDate;
            }
            foreach (var invoice in supply.ListaFacturas.Where(i => i["FechaVencimiento"]?.ToString() == dueDate && i["EstadoFactura"]?.ToString() != "Pagada"))
            {
                invoice["FechaVencimiento"] = newDate;
                if (TryDate(invoice["FechaSegundoVencimiento"]?.ToString(), out DateTime second))
                {
                    invoice["FechaSegundoVencimiento"] = second.AddDays(days).ToString("yyyy-MM-dd");
                }
            }

            call.Store.AtsRequests.Add(new AtsRequest { CuentaContrato = account, NumeroCaso = call.Str("NumeroCaso"), FechaInicial = dueDate, FechaFinal = newDate });
            return Esb.Body("0", "Ampliación de fecha registrada");
        }

        /// <summary>Sends (prints and keeps) a notification e-mail; "200" when it has an address.</summary>
        [Esb("/email/retrieve", "email")]
        static JsonObject SendEmail(EsbCall call)
        {
            var email = new NotificationEmail
            {
                FromAddress = call.Str("FromAddress"),
                ToAddress = call.Str("ToAddress"),
                MailSubject = call.Str("MailSubject"),
                MailBody = call.Str("MailBody")
            };
            if (string.IsNullOrEmpty(email.ToAddress))
            {
                return Esb.Body("400", "Falta el destinatario", new { CodigoError = "400", MensajeError = "Falta el destinatario" });
            }

            call.Store.NotificationEmails.Add(email);
            Console.WriteLine("backend: e-mail to " + email.ToAddress + ": " + email.MailSubject);
            return Esb.Body("200", "Enviado", new { CodigoError = "0", MensajeError = "" });
        }

        static string Validate(EsbCall call, string account, out string dueDate)
        {
            dueDate = null;
            var supply = call.Store.Supply(account);
            if (supply == null)
            {
                return "ERR010";
            }
            if (call.Str("CodigoEmpresa") != "CO10")
            {
                return "ERR011";
            }

            var dates = supply.CuentasContrato.Select(d => d["FechaVencimiento"]?.ToString()).Where(d => d != null).OrderBy(d => d).ToList();
            if (dates.Count == 0)
            {
                return "ERR002";
            }

            string today = DateTime.Today.ToString("yyyy-MM-dd");
            if (string.CompareOrdinal(dates[0], today) < 0)
            {
                return "ERR003";
            }
            if (call.Store.AtsRequests.Any(a => a.CuentaContrato == account && string.CompareOrdinal(a.FechaFinal, today) >= 0))
            {
                return "ERR008";
            }

            dueDate = dates[0];
            return "0";
        }

        static bool TryDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
