using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api
{
    /// <summary>
    /// Reply of the maps geocoding service for an address text: the matching places with their
    /// full address and coordinates. Property names are the service's JSON names.
    /// </summary>
    public class ApiGeoCode
    {
        private const string GEOCODE_HOST = "https://maps.googleapis.com";
        private const string GEOCODE_URL = "/maps/api/geocode/json?components=country:CO&address={0}&key={1}";

        /// <summary>Suggestions are asked for once at least this many characters are typed.</summary>
        private const int MIN_SEARCH_LENGTH = 3;

        public List<GeoCodeResult> results { get; set; }
        public string status { get; set; }

        /// <summary>
        /// The addresses to suggest for a typed text; null for a text shorter than three characters
        /// or when nothing is found.
        /// </summary>
        public static async Task<string[]> Suggestions(string text, string apiKey)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length < MIN_SEARCH_LENGTH)
            {
                return null;
            }

            ApiGeoCode geoCode = await Find(text.Trim(), apiKey);
            return geoCode?.results != null && geoCode.results.Count > 0 ? geoCode.results.Select(x => x.formatted_address).ToArray() : null;
        }

        /// <summary>The reply for a chosen address when its first place has coordinates; null otherwise.</summary>
        public static async Task<ApiGeoCode> FindLocated(string text, string apiKey)
        {
            ApiGeoCode geoCode = await Find(text.Trim(), apiKey);
            return geoCode?.results != null && geoCode.results.Count > 0 && geoCode.results[0].geometry?.location != null ? geoCode : null;
        }

        /// <summary>
        /// Looks the address up; a failed call or an unreadable reply gives null.
        /// </summary>
        public static async Task<ApiGeoCode> Find(string address, string apiKey)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    string url = (Data.services.Properties.ServicesConstants.BackendUrl ?? GEOCODE_HOST) + string.Format(GEOCODE_URL, System.Uri.EscapeDataString(address), apiKey);
                    string json = await client.GetStringAsync(url);
                    return JsonConvert.DeserializeObject<ApiGeoCode>(json);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }

    public class GeoCodeResult
    {
        public string formatted_address { get; set; }
        public GeoCodeGeometry geometry { get; set; }
    }

    public class GeoCodeGeometry
    {
        public GeoCodeLocation location { get; set; }
    }

    public class GeoCodeLocation
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
