/*
 * Models the order-cancel reply, which is a Header plus a body with only the result code and
 * description.
 */
namespace Data.models.Response.Order.Update
{
    public class CancelOrderBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }

    public class CancelOrderResponse
    {
        public CancelOrderBody Body { get; set; }
        public Header Header { get; set; }
    }
}
