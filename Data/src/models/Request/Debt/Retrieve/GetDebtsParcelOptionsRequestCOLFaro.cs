/*
 * Pairs the Header with a GetDebtsParcelOptionsBodyCOLFaro as its Body.
 */
namespace Data.models.Request.Debt.Retrieve
{
    public class GetDebtsParcelOptionsRequestCOLFaro
    {
        public Header Header { get; set; }
        public GetDebtsParcelOptionsBodyCOLFaro Body { get; set; }
    }
}
