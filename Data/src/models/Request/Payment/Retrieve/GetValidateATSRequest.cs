/*
 * Pairs Header with a GetValidateATSBody holding only the CuentaContrato and CodigoEmpresa
 * strings.
 */
namespace Data.models.Request.Payment.Retrieve
{
    public class GetValidateATSRequest
    {
        public Header Header { get; set; }
        public GetValidateATSBody Body { get; set; }
    }

    public class GetValidateATSBody
    {
        public string CuentaContrato { get; set; }
        public string CodigoEmpresa { get; set; }
    }
}
