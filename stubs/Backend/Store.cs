// Stand-in for the company's backend API: the in-memory store behind the replacement server,
// loaded from seed.json. Property names are the wire names the app's response models read, so
// handlers can hand records back as they are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The consent catalogue, one entry per consent and language.</summary>
        public List<ConsentDefinition> Consents { get; set; } = new List<ConsentDefinition>();

        /// <summary>Registered users (accounts that can log in).</summary>
        public List<User> Users { get; set; } = new List<User>();

        /// <summary>The distributor's customer records, registered or not.</summary>
        public List<Client> Clients { get; set; } = new List<Client>();

        public List<Supply> Supplies { get; set; } = new List<Supply>();

        public User UserByEvvanixId(string evvanixId)
        {
            return Users.FirstOrDefault(u => u.EvvanixId == evvanixId);
        }

        /// <summary>The user whose username, e-mail, phone or identity document is the given login name.</summary>
        public User UserByLogin(string login)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Username, login, StringComparison.OrdinalIgnoreCase)
                || string.Equals(u.Email, login, StringComparison.OrdinalIgnoreCase)
                || u.TelefonoPrincipal == login) ?? UserByDocument(login);
        }

        public Supply Supply(string numeroSuministro)
        {
            return Supplies.FirstOrDefault(s => s.CodigoSuministro == numeroSuministro);
        }

        /// <summary>
        /// Reads a seed file. A string value written as "@-2M+5d" (any sequence of signed counts of
        /// d, M or y) is a date relative to today, stored as yyyy-MM-dd, so the history stays recent.
        /// </summary>
        public static Store Load(string path)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            var root = JsonNode.Parse(File.ReadAllText(path), null, options);
            ResolveDates(root, DateTime.Today);

            return root.Deserialize<Store>(Json.Options);
        }

        static readonly Regex RelativeDate = new Regex(@"^@(?:[+-]\d+[dMy])+$");
        static readonly Regex DatePart = new Regex(@"([+-]\d+)([dMy])");

        static void ResolveDates(JsonNode node, DateTime today)
        {
            if (node is JsonObject obj)
            {
                foreach (var name in obj.Select(p => p.Key).ToList())
                {
                    if (obj[name] is JsonValue value && value.TryGetValue(out string text) && RelativeDate.IsMatch(text))
                    {
                        obj[name] = ToDate(text, today);
                    }
                    else
                    {
                        ResolveDates(obj[name], today);
                    }
                }
            }
            else if (node is JsonArray array)
            {
                foreach (var item in array)
                {
                    ResolveDates(item, today);
                }
            }
        }

        static string ToDate(string text, DateTime today)
        {
            var date = today;
            foreach (Match part in DatePart.Matches(text))
            {
                int count = int.Parse(part.Groups[1].Value);
                switch (part.Groups[2].Value)
                {
                    case "d":
                        date = date.AddDays(count);
                        break;
                    case "M":
                        date = date.AddMonths(count);
                        break;
                    case "y":
                        date = date.AddYears(count);
                        break;
                }
            }

            return date.ToString("yyyy-MM-dd");
        }
    }

    public class ConsentDefinition
    {
        public string Id { get; set; }
        public string Group { get; set; }
        public string GroupDescription { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Language { get; set; }
        public bool Required { get; set; }
        /// <summary>The channels (e.g. EVVANIX_APP_COL) that offer this consent.</summary>
        public List<string> Channels { get; set; } = new List<string>();
    }

    /// <summary>A user's answer to one consent of the catalogue.</summary>
    public class UserConsent
    {
        public string Id { get; set; }
        public string Group { get; set; }
        public bool Given { get; set; }
    }

    public class User
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string EvvanixId { get; set; }
        public string Email { get; set; }
        /// <summary>With the dial code, as the app sends it (e.g. +573001234567).</summary>
        public string TelefonoPrincipal { get; set; }
        /// <summary>The home phone, as the profile edit sends it (a 7-digit number gets a leading 1).</summary>
        public string TelefonoSecundario { get; set; }
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string TipoDocumentoIdentidad { get; set; }
        public string NumeroDocumentoIdentidad { get; set; }
        public string TipoCliente { get; set; }
        public string IdCliente { get; set; }
        /// <summary>The social identity providers (the fidp of the authorize URL) linked to the account.</summary>
        public List<string> SocialProviders { get; set; } = new List<string>();
        public List<UserConsent> Consents { get; set; } = new List<UserConsent>();
        /// <summary>Numbers (CodigoSuministro) of the supplies added to the account.</summary>
        public List<string> Supplies { get; set; } = new List<string>();
    }

    /// <summary>A customer record as the client-info lookup reads it.</summary>
    public class Client
    {
        public string TipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string Nombre { get; set; }
        public string Apellidos { get; set; }
        public string Email { get; set; }
        public string Movil { get; set; }
    }

    /// <summary>
    /// A supply with its history. The lists hold records under the names the app's models read
    /// (CuentasContrato: open debts; ListaFacturas: invoices; ListaPagos: payments; ListaConsumos:
    /// consumptions); dates in them are yyyy-MM-dd and handlers write them in each operation's format.
    /// </summary>
    public class Supply
    {
        public string CodigoSuministro { get; set; }
        public string Alias { get; set; }
        public string Direccion { get; set; }
        public string NumeroMedidor { get; set; }
        public string TipoMedidor { get; set; }
        public string CodigoMunicipio { get; set; }
        public string EstadoUltimaFactura { get; set; }
        public string NombreCuenta { get; set; }
        public string Tarifa { get; set; }
        public string Estrato { get; set; }
        public string TipoDocumentoTitular { get; set; }
        public string NumeroDocumentoTitular { get; set; }
        public List<JsonObject> CuentasContrato { get; set; } = new List<JsonObject>();
        public List<JsonObject> ListaFacturas { get; set; } = new List<JsonObject>();
        public List<JsonObject> ListaPagos { get; set; } = new List<JsonObject>();
        public List<JsonObject> ListaConsumos { get; set; } = new List<JsonObject>();
    }
}
