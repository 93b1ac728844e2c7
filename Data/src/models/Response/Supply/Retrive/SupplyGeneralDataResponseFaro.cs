/*
 * Pairs a Header with a SupplyGeneralDataBodyFaro body for this reply variant.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class SupplyGeneralDataResponseFaro
    {
        public SupplyGeneralDataBodyFaro Body { get; set; }

        public Header Header { get; set; }
    }
}
