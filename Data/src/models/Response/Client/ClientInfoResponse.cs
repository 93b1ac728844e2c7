/*
 * Response envelope joining the general Header with a GetClientBody holding client records.
 */
namespace Data.models.Response.Client
{
    public class ClientInfoResponse
    {
        public Header Header { get; set; }

        public GetClientBody Body { get; set; }
    }
}
