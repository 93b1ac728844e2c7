/*
 * Models the ATS validation reply: the result code and description, a contract account, and a
 * date.
 */
namespace Data.models.Response.Payment.Retrieve
{
    public class GetValidateATSBody
    {
        public string CodigoResultado { get; set; }
        public string CuentaContrato { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// The date is held as a string and is not parsed here.
        /// </summary>
        public string Fecha { get; set; }
    }
    public class GetValidateATSResponse
    {
        public Header Header { get; set; }
        public GetValidateATSBody Body { get; set; }
    }
}
