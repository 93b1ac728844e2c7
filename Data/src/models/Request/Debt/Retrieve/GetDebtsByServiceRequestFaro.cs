/*
 * The envelope of a debts query: the Header plus a GetDebtsByServicesFaro as the Body.
 */
namespace Data.models.Request.Debt.Retrieve
{
    public class GetDebtsByServiceRequestFaro
    {
        public Header Header { get; set; }
        public GetDebtsByServicesFaro Body { get; set; }
    }
}
