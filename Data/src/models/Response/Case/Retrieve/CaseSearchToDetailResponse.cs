namespace Data.models.Response.Case.Retrieve
{
    /// <summary>
    /// Outage case of a supply; the delegate keeps it only when Body has an EstadoTicket.
    /// </summary>
    public class CaseSearchToDetailResponse
    {
        public CaseSearchToDetailBody Body { get; set; }
    }
}
