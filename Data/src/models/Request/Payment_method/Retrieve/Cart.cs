namespace Data.models.Request.Payment_method.Retrieve
{
    /// <summary>
    /// Request cart. Data.models.Response.Payment_method.Retrieve has a Cart of its own, so files importing
    /// both namespaces qualify the name.
    /// </summary>
    public class Cart
    {
        public string Idcart { get; set; }
        public string PaymentMethod { get; set; }
        public string TotalCart { get; set; }
    }
}
