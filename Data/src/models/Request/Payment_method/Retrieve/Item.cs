namespace Data.models.Request.Payment_method.Retrieve
{
    /// <summary>
    /// One line of a PaymentCart. Quantity, SinglePrice and TotalPrice are all strings, so this
    /// type does no arithmetic or consistency check between them.
    /// </summary>
    public class Item
    {
        public string Id { get; set; }
        public string Company_id_billing { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Quantity { get; set; }
        public string SinglePrice { get; set; }
        public string TotalPrice { get; set; }
    }
}
