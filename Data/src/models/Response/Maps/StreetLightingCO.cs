/*
 * Models a named point with double latitude and longitude.
 */
namespace Data.models.Response.Maps
{
    public class StreetLightingCO
    {
        public string name { get; set; }

        public double latitud { get; set; }

        public double longitud { get; set; }
    }
}
