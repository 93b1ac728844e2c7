namespace Data.models.Response.Case.Retrieve
{
    /// <summary>
    /// Ticket of an outage case. The times are date-time strings and are null until the step is
    /// reached.
    /// </summary>
    public class CaseSearchToDetailBody
    {
        public string NumeroTicket { get; set; }
        public string InicioDesplazamiento { get; set; }
        public string PrevisonLlegada { get; set; }
        public string LlegadaSitio { get; set; }
        public string ProjectedRestorationDate { get; set; }
    }
}
