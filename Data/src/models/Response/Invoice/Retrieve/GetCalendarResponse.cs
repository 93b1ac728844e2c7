/*
 * Pairs the shared Header with a body carrying the result code pair and ListaFechas, a list of
 * GetCalendarList entries that starts null.
 */
using Data.MVP.ViewModels;
using System.Collections.Generic;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetCalendarResponse
    {
        public Header Header { get; set; }
        public GetCalendarResponseBody Body { get; set; }
    }

    public class GetCalendarResponseBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<GetCalendarList> ListaFechas { get; set; }
    }
}
