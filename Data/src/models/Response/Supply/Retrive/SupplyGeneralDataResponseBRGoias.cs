/*
 * General-data reply variant pairing a Header with a SupplyGeneralDataBodyBRGoias body.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class SupplyGeneralDataResponseBRGoias
    {
        public Header Header { get; set; }
        public SupplyGeneralDataBodyBRGoias Body { get; set; }
    }
}
