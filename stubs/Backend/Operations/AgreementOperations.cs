// Stand-in for the company's backend API: the digital payment agreement (debt in instalments)
// operations of the debt and agreement services (what DebtServiceDelegate's
// GetDebtsParcelOptions and SetDebtsParcelOptions and AgreementServiceDelegate's
// GetAgreementSimulation and GetAgreementDocument call).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The payment agreements approved.</summary>
        public List<Agreement> Agreements { get; set; } = new List<Agreement>();
    }

    /// <summary>An approved agreement: the supply's debt paid as an initial fee and NumeroCuotas monthly instalments.</summary>
    public class Agreement
    {
        public string NumeroConvenio { get; set; }
        public string NumeroSuministro { get; set; }
        public string IDKEY { get; set; }
        public string FechaCreacion { get; set; }
        public string TotalDeuda { get; set; }
        public string CuotaInicial { get; set; }
        public string NumeroCuotas { get; set; }
        public string ValorCuota { get; set; }
        public string InteresConvenio { get; set; }
        /// <summary>The applicant's document (DatosPersona.NumeroDocumento) and name.</summary>
        public string NumeroDocumento { get; set; }
        public string Nombre { get; set; }
        public string Estado { get; set; }
    }
}

namespace Backend.Operations
{
    static class AgreementOperations
    {
        /// <summary>The instalment plans offered: 1 to MaxInstalments months.</summary>
        public const int MaxInstalments = 6;

        /// <summary>The monthly interest of the instalments.</summary>
        public const double MonthlyRate = 0.015;

        /// <summary>The least initial fee, as a share of the debt.</summary>
        public const double MinInitialShare = 0.10;

        /// <summary>
        /// The supply's debt that can go into an agreement: "0" with the total of its open debts
        /// when one of them is overdue and it has no agreement yet; else the refusal (Allowed).
        /// </summary>
        [Esb("/debt/retrieve", "getDebtsParcelOptions")]
        static JsonObject GetDebtsParcelOptions(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            string code = Allowed(call, supply, out string description);
            if (code != "0")
            {
                return Esb.Body(code, description);
            }

            return Esb.Body("0", description, new { NumeroSuministro = supply.CodigoSuministro, TotalDeuda = Total(supply).ToString(CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// The plans for the supply's debt, one per number of instalments, the two lists aligned:
        /// CuotaInicial [{Total, NumeroCuotas}] (the initial fee: the one asked, at least
        /// MinInitialShare of the debt) and PlanCuota [{ValorCuota, InteresConvenio, MontoTotal}]
        /// (the monthly instalment at MonthlyRate, its total interest, the debt).
        /// </summary>
        [Esb("/agreement/retrieve", "getAgreementSimulation")]
        static JsonObject GetAgreementSimulation(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            string code = Allowed(call, supply, out string description);
            if (code != "0")
            {
                return Esb.Body(code, description);
            }

            decimal.TryParse(call.Str("CuotaInicial"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal asked);
            var plans = Enumerable.Range(1, MaxInstalments).Select(n => Plan(supply, asked, n)).ToList();

            return Esb.Body("0", "Simulación generada", new
            {
                CuotaInicial = plans.Select(p => new { Total = p.CuotaInicial, p.NumeroCuotas }).ToArray(),
                PlanCuota = plans.Select(p => new { p.ValorCuota, p.InteresConvenio, MontoTotal = p.TotalDeuda }).ToArray()
            });
        }

        /// <summary>
        /// Approves the agreement of option NumeroOpcion (0 is the first plan, 1 instalment) for
        /// the supply's holder (DatosPersona.NumeroDocumento) and keeps it, the supply's open debts
        /// then being its initial fee alone; the reply carries its NumeroConvenio and IDKEY.
        /// ERR004 for an applicant who is not the holder, ERR005 for an option not offered.
        /// </summary>
        [Esb("/debt/update", "setDebtsParcelOption")]
        static JsonObject SetDebtsParcelOption(EsbCall call)
        {
            var supply = call.Store.Supply(call.Str("NumeroSuministro"));
            string code = Allowed(call, supply, out string description);
            if (code != "0")
            {
                return Esb.Body(code, description);
            }

            var person = call.Body["DatosPersona"] as JsonObject;
            string document = person?["NumeroDocumento"]?.ToString();
            if (document != supply.NumeroDocumentoTitular)
            {
                return Esb.Body("ERR004", "El solicitante no es el titular de la cuenta");
            }
            if (!int.TryParse(call.Str("NumeroOpcion"), out int option) || option < 0 || option >= MaxInstalments)
            {
                return Esb.Body("ERR005", "La opción de cuotas no existe");
            }

            decimal.TryParse(call.Str("ImportePagoInicial"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal asked);
            var agreement = Plan(supply, asked, option + 1);
            agreement.NumeroConvenio = "CD" + supply.CodigoSuministro + (call.Store.Agreements.Count + 1).ToString("D3");
            agreement.IDKEY = "IDKCD" + agreement.NumeroConvenio.Substring(2);
            agreement.FechaCreacion = DateTime.Today.ToString("yyyy-MM-dd");
            agreement.NumeroDocumento = document;
            agreement.Nombre = (person?["Nombre"] + " " + person?["ApellidoPaterno"]).Trim();
            agreement.Estado = "Aprobado";
            call.Store.Agreements.Add(agreement);

            // The debt goes into the agreement; what is left to pay now is its initial fee.
            var fee = (JsonObject)supply.CuentasContrato[0].DeepClone();
            fee["NumeroFactura"] = (800000 + call.Store.Agreements.Count).ToString(CultureInfo.InvariantCulture);
            fee["DocumentoItemSubitem"] = fee["NumeroFactura"] + "0001001";
            fee["DescripcionOperacionPrincipal"] = "Cuota inicial del convenio " + agreement.NumeroConvenio;
            fee["FechaVencimiento"] = agreement.FechaCreacion;
            fee["MontoAbierto"] = agreement.CuotaInicial;
            supply.CuentasContrato.Clear();
            supply.CuentasContrato.Add(fee);

            return Esb.Body("0", "Convenio aprobado", new
            {
                agreement.IDKEY,
                NumeroSuministro = supply.CodigoSuministro,
                URL = (string)null,
                DatosConvenio = new { agreement.NumeroConvenio }
            });
        }

        /// <summary>Sends the agreement's document to the e-mail of the account holding the supply: "OK", or ERR001 for an unknown agreement.</summary>
        [Esb("/agreement/retrieve", "getAgreementDocument")]
        static JsonObject GetAgreementDocument(EsbCall call)
        {
            var agreement = call.Store.Agreements.FirstOrDefault(a => a.NumeroConvenio == call.Str("NumeroConvenio") && a.NumeroSuministro == call.Str("NumeroSuministro"));
            var user = call.Store.Users.FirstOrDefault(u => u.Supplies.Contains(agreement?.NumeroSuministro));
            if (agreement == null || user == null)
            {
                return Esb.Body("ERR001", "Convenio no encontrado");
            }

            var email = new NotificationEmail
            {
                ToAddress = user.Email,
                MailSubject = "Convenio " + agreement.NumeroConvenio,
                MailBody = "Convenio " + agreement.NumeroConvenio + " de la cuenta " + agreement.NumeroSuministro + ": cuota inicial " + agreement.CuotaInicial
                    + ", " + agreement.NumeroCuotas + " cuotas de " + agreement.ValorCuota + "."
            };
            call.Store.NotificationEmails.Add(email);
            Console.WriteLine("backend: e-mail to " + email.ToAddress + ": " + email.MailSubject);
            return Esb.Body("OK", "Documento enviado");
        }

        /// <summary>"0" when the supply's debt may go into an agreement; ERR001 unknown supply, ERR002 nothing overdue, ERR003 an agreement already.</summary>
        static string Allowed(EsbCall call, Supply supply, out string description)
        {
            description = "Cuenta habilitada para convenio";
            if (supply == null || call.Str("CodigoEmpresa") != "CO10")
            {
                description = "Cuenta no encontrada";
                return "ERR001";
            }

            string today = DateTime.Today.ToString("yyyy-MM-dd");
            if (!supply.CuentasContrato.Any(d => string.CompareOrdinal(d["FechaVencimiento"]?.ToString(), today) < 0))
            {
                description = "La cuenta no tiene deuda vencida";
                return "ERR002";
            }
            if (call.Store.Agreements.Any(a => a.NumeroSuministro == supply.CodigoSuministro && a.Estado == "Aprobado"))
            {
                description = "La cuenta ya tiene un convenio vigente";
                return "ERR003";
            }

            return "0";
        }

        static decimal Total(Supply supply)
        {
            return supply.CuentasContrato.Sum(d => decimal.Parse(d["MontoAbierto"]?.ToString() ?? "0", CultureInfo.InvariantCulture));
        }

        /// <summary>The plan of n instalments: the initial fee, then the rest at MonthlyRate (amounts in whole pesos).</summary>
        static Agreement Plan(Supply supply, decimal asked, int n)
        {
            decimal debt = Total(supply);
            decimal initial = Math.Min(debt, Math.Max(asked, Math.Round(debt * (decimal)MinInitialShare)));
            double financed = (double)(debt - initial);
            double instalment = financed * MonthlyRate / (1 - Math.Pow(1 + MonthlyRate, -n));
            decimal value = Math.Round((decimal)instalment);

            return new Agreement
            {
                NumeroSuministro = supply.CodigoSuministro,
                TotalDeuda = debt.ToString(CultureInfo.InvariantCulture),
                CuotaInicial = initial.ToString(CultureInfo.InvariantCulture),
                NumeroCuotas = n.ToString(CultureInfo.InvariantCulture),
                ValorCuota = value.ToString(CultureInfo.InvariantCulture),
                InteresConvenio = (value * n - (debt - initial)).ToString(CultureInfo.InvariantCulture)
            };
        }
    }
}
