/*
 * Wraps the shared Header and a GetBoletaBody into one response.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetBoletaResponse
    {
        public Header Header { get; set; }
        public GetBoletaBody Body { get; set; }
    }
}
