/*
 * Models the lead checkout reply: a Header plus a body with the result code, description and the
 * NumeroClientePotencial string.
 */
namespace Data.models.Response.Order.Create
{
    public class CheckoutLeadBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string NumeroClientePotencial { get; set; }
    }

    public class CheckoutLeadResponse
    {
        public CheckoutLeadBody Body { get; set; }
        public Header Header { get; set; }
    }
}
