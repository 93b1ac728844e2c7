/*
 * Envelope pairing a LocalityByMunicipalityBody with the general Header type as one response.
 */
namespace Data.models.Response.Client
{
    public class LocalityByMunicipalityResponse
    {
        public LocalityByMunicipalityBody Body { get; set; }

        public Header Header { get; set; }
    }
}
