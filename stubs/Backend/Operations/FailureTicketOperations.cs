// Stand-in for the company's backend API: the power-failure-at-home tickets, what the failure
// follow-up (SupplyServiceDelegate's "getCorteEnergia": the open ticket of a supply and its steps)
// and the failure report (CaseServiceDelegate's "newRequestEmergencies") read and write. Used by the
// public zone's report and by the private zone's SOS, which share the failure-at-home screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>Failure-at-home tickets (seed.json's "FailureTickets").</summary>
        public List<FailureTicket> FailureTickets { get; set; } = new List<FailureTicket>();
    }

    /// <summary>
    /// A failure reported at a supply. Its steps (crew on its way, expected arrival, arrival,
    /// projected restoration) are kept as minutes after FechaCreacion, null until known.
    /// </summary>
    public class FailureTicket
    {
        public string NumeroTicket { get; set; }
        public string NumeroSuministro { get; set; }
        /// <summary>Abierto or Cerrado.</summary>
        public string EstadoTicket { get; set; }
        public string TipoSolicitud { get; set; }
        public string SolicitudSubTipo { get; set; }
        public string Nota { get; set; }
        public string Nombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string NumeroDocumento { get; set; }
        public string Email { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        public string Direccion { get; set; }
        public string PuntoReferencia { get; set; }
        public string Canal { get; set; }
        /// <summary>The attached photo as sent (base64), "" without one.</summary>
        public string ArchivoAdjunto { get; set; }
        /// <summary>yyyy-MM-dd or yyyy-MM-ddTHH:mm:ss.</summary>
        public string FechaCreacion { get; set; }
        public int? MinutosDesplazamiento { get; set; }
        public int? MinutosLlegadaPrevista { get; set; }
        public int? MinutosLlegada { get; set; }
        public int? MinutosRestablecimiento { get; set; }
    }
}

namespace Backend.Operations
{
    static class FailureTicketOperations
    {
        /// <summary>The failure types the report screen offers (request type MOTCO002).</summary>
        static readonly string[] SubTypes = { "SUBCO001", "SUBCO002", "SUBCO003" };

        /// <summary>A new ticket's projected restoration, in minutes after the report.</summary>
        const int RestorationMinutes = 240;

        static FailureTicket OpenTicket(Store store, string supply)
        {
            return store.FailureTickets.LastOrDefault(t => t.NumeroSuministro == supply && t.EstadoTicket == "Abierto");
        }

        /// <summary>
        /// The supply's (ContractNumber) open ticket: "0" with EstadoTicket, NumeroTicket and the
        /// steps reached; "0" without EstadoTicket when it has none.
        /// </summary>
        [Esb("/supply/retrieve", "getCorteEnergia")]
        static JsonObject GetCorteEnergia(EsbCall call)
        {
            var ticket = OpenTicket(call.Store, call.Str("ContractNumber"));
            if (ticket == null)
            {
                return Esb.Body("0", "Sin ticket abierto");
            }

            var created = DateTime.Parse(ticket.FechaCreacion, CultureInfo.InvariantCulture);
            string Step(int? minutes) => minutes == null ? null : created.AddMinutes(minutes.Value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

            return Esb.Body("0", "OK", new
            {
                ticket.EstadoTicket,
                ticket.NumeroTicket,
                InicioDesplazamiento = Step(ticket.MinutosDesplazamiento),
                PrevisonLlegada = Step(ticket.MinutosLlegadaPrevista),
                LlegadaSitio = Step(ticket.MinutosLlegada),
                ProjectedRestorationDate = Step(ticket.MinutosRestablecimiento)
            });
        }

        /// <summary>
        /// Opens a ticket for the supply: "0" with its NumeroCaso; "2" with the open one's when the
        /// supply has one already; "3" for an unknown supply, a failure type the screen doesn't
        /// offer or an empty observation.
        /// </summary>
        [Esb("/case/create", "newRequestEmergencies")]
        static JsonObject NewRequestEmergencies(EsbCall call)
        {
            string supply = call.Str("NumeroSuministro");
            if (call.Store.Supply(supply) == null || call.Str("TipoSolicitud") != "MOTCO002"
                || !SubTypes.Contains(call.Str("SolicitudSubTipo")) || string.IsNullOrWhiteSpace(call.Str("Nota")))
            {
                return Esb.Body("3", "No se pudo crear el caso");
            }

            var open = OpenTicket(call.Store, supply);
            if (open != null)
            {
                return Esb.Body("2", "Ya existe un caso abierto", new { NumeroCaso = open.NumeroTicket });
            }

            long last = call.Store.FailureTickets.Select(t => long.TryParse(t.NumeroTicket, out var n) ? n : 0).DefaultIfEmpty(0).Max();
            var ticket = new FailureTicket
            {
                NumeroTicket = (last + 1).ToString("D8", CultureInfo.InvariantCulture),
                NumeroSuministro = supply,
                EstadoTicket = "Abierto",
                TipoSolicitud = call.Str("TipoSolicitud"),
                SolicitudSubTipo = call.Str("SolicitudSubTipo"),
                Nota = call.Str("Nota"),
                Nombre = call.Str("Nombre"),
                ApellidoPaterno = call.Str("ApellidoPaterno"),
                NumeroDocumento = call.Body["InformacionContacto"]?["NumeroDocumento"]?.ToString(),
                Email = call.Str("Email"),
                TelefonoPrincipal = call.Str("TelefonoPrincipal"),
                TelefonoSecundario = call.Str("TelefonoSecundario"),
                Direccion = call.Str("Direccion"),
                PuntoReferencia = call.Body["InformacionDireccion"]?["PuntoReferencia"]?.ToString(),
                Canal = call.Str("Canal"),
                ArchivoAdjunto = (call.Body["ListaDocumento"] as JsonArray)?.FirstOrDefault()?["ArchivoAdjunto"]?.ToString() ?? "",
                FechaCreacion = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                MinutosRestablecimiento = RestorationMinutes
            };
            call.Store.FailureTickets.Add(ticket);
            Console.WriteLine("backend: failure ticket " + ticket.NumeroTicket + " opened for supply " + supply + " (" + ticket.SolicitudSubTipo
                + (ticket.ArchivoAdjunto.Length > 0 ? ", with a photo" : "") + ")");

            return Esb.Body("0", "OK", new { NumeroCaso = ticket.NumeroTicket });
        }
    }
}
