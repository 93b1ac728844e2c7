namespace Data.models.Response.Order.Create
{
    /// <summary>
    /// Body of the order checkout reply, carrying the result code, the description and the IdCarro
    /// and NumeroPedido identifiers as strings.
    /// </summary>
    public class CheckoutOrderBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string IdCarro { get; set; }
        public string NumeroPedido { get; set; }
    }

    /// <summary>
    /// Pairs that body with a Header.
    /// </summary>
    public class CheckoutOrderResponse
    {
        public CheckoutOrderBody Body { get; set; }
        public Header Header { get; set; }
    }
}
