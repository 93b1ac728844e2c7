/*
 * Body-only shape with the result code, description, barcode and URL, all as strings.
 */
namespace Data.models.Response.Invoice.Retrieve
{
    public class GetBoletaBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string CodBarras { get; set; }
        public string URL { get; set; }
    }
}
