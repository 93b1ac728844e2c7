/*
 * Pairs a Header with an AlternativeAddressesBody, and that body holds the address list.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class AlternativeAddressesRequest
    {
        public AlternativeAddressesBody Body { get; set; }
        public Header Header { get; set; }
    }
}
