/*
 * Wraps a SetDebtsParcelOptionsBodyCOL_Faro under Body together with the common Header.
 */
namespace Data.models.Request.Debt.Create
{
    public class SetDebtsParcelOptionsRequestCOL_Faro
    {
        public Header Header { get; set; }
        public SetDebtsParcelOptionsBodyCOL_Faro Body { get; set; }
    }
}
