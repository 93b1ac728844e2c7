/*
 * Holds a single entry of four date strings, and GetCalendarResponseBody.ListaFechas collects
 * these entries despite this class's List name.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetCalendarList
    {
        public string FechaLectura { get; set; }
        public string FechaReparto { get; set; }
        public string FechaLimitePago { get; set; }
        public string FechaSuspension { get; set; }    
    }
}
