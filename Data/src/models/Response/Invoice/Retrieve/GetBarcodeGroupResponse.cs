/*
 * Models the barcode-group reply, which is a Header plus a body holding the result code and
 * description, a barcode group string and a PDF link string.
 */
namespace Data.models.Response.Invoice.Retrieve
{
    public class GetBarcodeGroupBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string GrupoCodigoBarras { get; set; }
        public string GrupoEnlacePdf { get; set; }
    }

    public class GetBarcodeGroupResponse
    {
        public Header Header { get; set; }
        public GetBarcodeGroupBody Body { get; set; }
    }
}
