/*
 * General-data reply variant pairing a Header with a SupplyGeneralDataBodyBR_CEARA body.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class SupplyGeneralDataResponseBR_CEARA
    {
        public Header Header { get; set; }
        public SupplyGeneralDataBodyBR_CEARA Body { get; set; }
    }
}
