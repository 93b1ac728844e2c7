// Stand-in for the company's backend API: the customer requests (cases) of CaseServiceDelegate:
// "newRequest" creates one (the contact form, the street light, the ATS case), "getRequests" lists
// the account's cases with the failure tickets of its supplies, and "newRequest" on the retrieve path
// looks one up by supply or case number.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>Requests filed by users (seed.json's "Cases").</summary>
        public List<Case> Cases { get; set; } = new List<Case>();

        /// <summary>Names by reason, sub-reason and channel code (seed.json's "CaseCatalogue").</summary>
        public Dictionary<string, string> CaseCatalogue { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>A request under the names the cases list reads (CaseRetrieveListaSolicitud), with who filed it.</summary>
    public class Case
    {
        public string NumeroProtocolo { get; set; }
        public string NumeroSuministro { get; set; }
        /// <summary>yyyy-MM-dd.</summary>
        public string FechaApertura { get; set; }
        public string Estado { get; set; }
        public string Detalle { get; set; }
        public string Direccion { get; set; }
        public string Notas { get; set; }
        public string Origen { get; set; }
        public string Referencia { get; set; }
        public string EvvanixId { get; set; }
        public string TipoAtencion { get; set; }
        public string TipoSolicitud { get; set; }
        public string SolicitudSubTipo { get; set; }
        public string NotificacionElectronica { get; set; }
        /// <summary>The attached photo as sent (base64), "" without one.</summary>
        public string ArchivoAdjunto { get; set; }
    }
}

namespace Backend.Operations
{
    static class CaseOperations
    {
        /// <summary>
        /// Files a request for a supply, or for a public place (no supply, e.g. the public-area
        /// emergency), with the catalogue's names of its reason, sub-reason and channel: "0" with
        /// its NumeroCaso; "1" for an unknown supply or an empty observation.
        /// </summary>
        [Esb("/case/create", "newRequest")]
        static JsonObject NewRequest(EsbCall call)
        {
            string supply = call.Str("NumeroSuministro");
            if ((!string.IsNullOrEmpty(supply) && call.Store.Supply(supply) == null) || string.IsNullOrWhiteSpace(call.Str("Nota")))
            {
                return Esb.Body("1", "No se pudo registrar la solicitud");
            }

            long last = call.Store.Cases.Select(c => long.TryParse(c.NumeroProtocolo, out var n) ? n : 0).DefaultIfEmpty(5000000).Max();
            var created = new Case
            {
                NumeroProtocolo = (last + 1).ToString(CultureInfo.InvariantCulture),
                NumeroSuministro = supply,
                FechaApertura = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                Estado = "Abierto",
                Detalle = string.Join(" - ", new[] { call.Str("TipoSolicitud"), call.Str("SolicitudSubTipo") }.Where(s => !string.IsNullOrEmpty(s)).Select(s => call.Store.CaseCatalogue.GetValueOrDefault(s, s))),
                Direccion = call.Str("Direccion"),
                Notas = call.Str("Nota"),
                // The contact form sends no channel: it is the app's.
                Origen = call.Store.CaseCatalogue.GetValueOrDefault(call.Str("Canal") ?? "CAN002", call.Str("Canal")),
                Referencia = call.Body["InformacionDireccion"]?["PuntoReferencia"]?.ToString(),
                EvvanixId = call.Str("evvanixID"),
                TipoAtencion = call.Str("TipoAtencion"),
                TipoSolicitud = call.Str("TipoSolicitud"),
                SolicitudSubTipo = call.Str("SolicitudSubTipo"),
                NotificacionElectronica = call.Str("NotificacionElectronica"),
                ArchivoAdjunto = (call.Body["ListaDocumento"] as JsonArray)?.FirstOrDefault()?["ArchivoAdjunto"]?.ToString() ?? ""
            };
            call.Store.Cases.Add(created);
            Console.WriteLine("backend: case " + created.NumeroProtocolo + " filed for supply " + supply + " (" + created.Detalle + ")");

            return Esb.Body("0", "OK", new { NumeroCaso = created.NumeroProtocolo });
        }

        /// <summary>The cases of the account (evvanixID), with the failure tickets of its supplies; "0" with an empty list for none.</summary>
        [Esb("/case/retrieve", "getRequests")]
        static JsonObject GetRequests(EsbCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Str("evvanixID"));
            var supplies = user?.Supplies ?? new List<string>();

            return Esb.Body("0", "OK", new { ListaSolicitud = Requests(call.Store, c => c.EvvanixId == user?.EvvanixId && user != null, t => supplies.Contains(t.NumeroSuministro)) });
        }

        /// <summary>The cases of a supply (NumeroSuministro) or the one case (NumeroProtocolo).</summary>
        [Esb("/case/retrieve", "newRequest")]
        static JsonObject RetrieveRequest(EsbCall call)
        {
            string supply = call.Str("NumeroSuministro");
            string number = call.Str("NumeroProtocolo");
            bool Matches(string caseSupply, string caseNumber) => (string.IsNullOrEmpty(number) || caseNumber == number) && (string.IsNullOrEmpty(supply) || caseSupply == supply);

            return Esb.Body("0", "OK", new { ListaSolicitud = Requests(call.Store, c => Matches(c.NumeroSuministro, c.NumeroProtocolo), t => Matches(t.NumeroSuministro, t.NumeroTicket)) });
        }

        static object[] Requests(Store store, Func<Case, bool> cases, Func<FailureTicket, bool> tickets)
        {
            var filed = store.Cases.Where(cases).Select(c => new
            {
                c.NumeroProtocolo,
                c.NumeroSuministro,
                c.FechaApertura,
                c.Estado,
                c.Detalle,
                c.Direccion,
                c.Notas,
                c.Origen,
                c.Referencia
            });
            var failures = store.FailureTickets.Where(tickets).Select(t => new
            {
                NumeroProtocolo = t.NumeroTicket,
                t.NumeroSuministro,
                FechaApertura = t.FechaCreacion.Substring(0, 10),
                Estado = t.EstadoTicket,
                Detalle = "Falla en el hogar",
                t.Direccion,
                Notas = t.Nota,
                Origen = t.Canal,
                Referencia = t.PuntoReferencia
            });

            return filed.Concat(failures).OrderByDescending(c => c.FechaApertura).ToArray<object>();
        }
    }
}
