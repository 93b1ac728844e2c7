/*
 * Envelope pairing the general Header with a ResponseBodyClientInfo contact body as one response.
 */
namespace Data.models.Response.ClientInfo
{
    public class ResponseClientInfo
    {
        public Header Header { get; set; }

        public ResponseBodyClientInfo Body { get; set; }

    }
}
