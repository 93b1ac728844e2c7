/*
 * Envelope pairing a ClientNumberBody with the general Header type as one response.
 */
namespace Data.models.Response.Client
{
    public class ClientNumberResponse
    {
        public ClientNumberBody Body { get; set; }

        public Header Header { get; set; }

    }
}
