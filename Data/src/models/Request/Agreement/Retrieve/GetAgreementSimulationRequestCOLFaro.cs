/*
 * Sends a GetAgreementSimulationBodyCOLFaro as the Body under the common Header.
 */
namespace Data.models.Request.Agreement.Retrieve
{
    public class GetAgreementSimulationRequestCOLFaro
    {
        public Header Header { get; set; }
        public GetAgreementSimulationBodyCOLFaro Body { get; set; }
    }
}
