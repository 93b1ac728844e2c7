/*
 * Selects a calendar by month, year, Ciclo and Sucursal, each passed as a string.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetCalendarRequestBody
    {
        public string Mes { get; set; }
        public string Anio { get; set; }
        public string Ciclo { get; set; }
        public string Sucursal { get; set; }
    }
}
