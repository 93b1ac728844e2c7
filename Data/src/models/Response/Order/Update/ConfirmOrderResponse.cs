/*
 * Models the order-confirm reply, which is a Header plus a body with only the result code and
 * description.
 */
namespace Data.models.Response.Order.Update
{
    public class ConfirmOrderBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }

    public class ConfirmOrderResponse
    {
        public ConfirmOrderBody Body { get; set; }
        public Header Header { get; set; }
    }
}
