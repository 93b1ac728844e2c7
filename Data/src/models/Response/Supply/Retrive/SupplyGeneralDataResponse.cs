/*
 * Pairs a Header with a SupplyGeneralDataBody for a general-data reply.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class SupplyGeneralDataResponse
    {
        public SupplyGeneralDataBody Body { get; set; }

        public Header Header { get; set; }
    }
}
