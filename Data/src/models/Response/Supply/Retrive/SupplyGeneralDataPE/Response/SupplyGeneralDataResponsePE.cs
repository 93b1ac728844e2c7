/*
 * Wraps a Header with the Realm-backed SupplyGeneralDataBodyPE body.
 */
namespace Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.Response
{
    public class SupplyGeneralDataResponsePE
    {
        public SupplyGeneralDataBodyPE Body { get; set; }

        public Header Header { get; set; }
    }
}
