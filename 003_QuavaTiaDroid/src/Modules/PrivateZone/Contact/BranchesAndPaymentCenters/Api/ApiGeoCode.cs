using System.Collections.Generic;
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

        public List<GeoCodeResult> results { get; set; }
        public string status { get; set; }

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
