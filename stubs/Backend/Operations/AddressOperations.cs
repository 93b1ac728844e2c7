// Stand-in for the company's backend API and two outside services it answers for, behind the
// same BACKEND_URL: the address service (AddressServiceDelegate's finddirectionByXY and
// findFreeString on /address/retrieve), the maps geocoding service (ApiGeoCode's
// /maps/api/geocode/json) and the scheduled-outages sheet (FindBlackoutScheduleCO's
// /v4/spreadsheets/{id}/values/{range}). All read the store's Addresses and ScheduledOutages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The addresses the address service and the geocoding know.</summary>
        public List<Address> Addresses { get; set; } = new List<Address>();

        /// <summary>The maintenance outages of the schedule sheet.</summary>
        public List<ScheduledOutage> ScheduledOutages { get; set; } = new List<ScheduledOutage>();
    }

    /// <summary>An address under the names DireccionXY reads; Locacion is "longitude,latitude".</summary>
    public class Address
    {
        public string Id { get; set; }
        public string Descripcion { get; set; }
        public string Calle { get; set; }
        public string NumeroMunicipal { get; set; }
        public string IdNombreCalle { get; set; }
        public string Comuna { get; set; }
        public string IdDivGeo { get; set; }
        public string IdPais { get; set; }
        public string IdNivel { get; set; }
        public string Locacion { get; set; }
        public string Provincia { get; set; }
        public string Region { get; set; }

        [JsonIgnore]
        public double Latitude => double.Parse(Locacion.Split(',')[1], CultureInfo.InvariantCulture);
        [JsonIgnore]
        public double Longitude => double.Parse(Locacion.Split(',')[0], CultureInfo.InvariantCulture);
    }

    /// <summary>A scheduled outage: one row of the sheet (city, sector, address, start, end, "lat lon").</summary>
    public class ScheduledOutage
    {
        public string Ciudad { get; set; }
        public string Sector { get; set; }
        public string Direccion { get; set; }
        /// <summary>yyyy-MM-dd, with the hour apart (HH:mm).</summary>
        public string FechaInicio { get; set; }
        public string HoraInicio { get; set; }
        public string FechaFin { get; set; }
        public string HoraFin { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
    }
}

namespace Backend.Operations
{
    static class AddressOperations
    {
        /// <summary>The addresses within the distance (metres) of the point, nearest first, at most cant.</summary>
        [Rest("GET", "/address/retrieve/finddirectionByXY")]
        static IResult FindDirectionByXY(RestCall call)
        {
            double lat = Number(call.Query("lat"));
            double lon = Number(call.Query("lon"));
            double distance = Number(call.Query("distance"));
            int count = int.TryParse(call.Query("cant"), out int cant) ? cant : 100;

            var found = call.Store.Addresses
                .Select(a => (Address: a, Metres: Metres(lat, lon, a.Latitude, a.Longitude)))
                .Where(a => a.Metres <= distance)
                .OrderBy(a => a.Metres)
                .Take(count)
                .Select(a => new { Direccion_XY = a.Address, Status = (object)null, Enriquecimiento = (object)null });

            return Results.Json(new { JSON = new { Codigo = "1", Descripcion = "OK" }, Resultados = found.ToArray() }, Json.Options);
        }

        /// <summary>The addresses whose street, number and municipality hold every word searched, at most cant.</summary>
        [Rest("GET", "/address/retrieve/findFreeString")]
        static IResult FindFreeString(RestCall call)
        {
            int count = int.TryParse(call.Query("cant"), out int cant) ? cant : 10;
            var found = Search(call.Store, call.Query("busqueda")).Take(count)
                .Select(a => new { a.Calle, Numero = a.NumeroMunicipal, a.Comuna, a.Locacion });

            return Results.Json(new { JSON = new { Codigo = "1", Descripcion = "OK" }, Resultados = found.ToArray() }, Json.Options);
        }

        /// <summary>The maps geocoding of an address text (no token, like the outside service).</summary>
        internal static IResult Geocode(Store store, HttpRequest request)
        {
            var found = Search(store, request.Query["address"].ToString()).Select(a => new
            {
                formatted_address = a.Descripcion,
                geometry = new { location = new { lat = a.Latitude, lng = a.Longitude } }
            }).ToArray();

            return Results.Json(new { results = found, status = found.Length > 0 ? "OK" : "ZERO_RESULTS" }, Json.Options);
        }

        /// <summary>The schedule sheet's rows: the outages that have not ended (no token, like the outside service).</summary>
        internal static IResult OutageSheet(Store store, HttpRequest request)
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            var rows = store.ScheduledOutages.Where(o => string.CompareOrdinal(o.FechaFin, today) >= 0).Select(o => new[]
            {
                o.Ciudad, o.Sector, o.Direccion, o.FechaInicio + " " + o.HoraInicio, o.FechaFin + " " + o.HoraFin,
                o.Latitud.ToString(CultureInfo.InvariantCulture) + " " + o.Longitud.ToString(CultureInfo.InvariantCulture)
            });

            string range = request.Path.Value.Split('/').Last();
            return Results.Json(new { range, majorDimension = "ROWS", values = rows.ToArray() }, Json.Options);
        }

        static IEnumerable<Address> Search(Store store, string text)
        {
            var words = Words(text);
            if (words.Length == 0)
            {
                return Enumerable.Empty<Address>();
            }

            return store.Addresses.Where(a =>
            {
                var known = Words(a.Calle + " " + a.NumeroMunicipal + " " + a.Comuna + " " + a.Descripcion);
                return words.All(known.Contains);
            });
        }

        /// <summary>Lower-case words without accents or punctuation ("Cl 26 # 68-35" gives cl, 26, 68, 35).</summary>
        static string[] Words(string text)
        {
            var plain = new StringBuilder();
            foreach (char c in (text ?? "").Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    plain.Append(char.IsLetterOrDigit(c) ? char.ToLowerInvariant(c) : ' ');
                }
            }

            return plain.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        }

        static double Number(string text)
        {
            return double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
        }

        static double Metres(double lat1, double lon1, double lat2, double lon2)
        {
            double rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2)
                + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lon2 - lon1) * rad / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }
    }
}
