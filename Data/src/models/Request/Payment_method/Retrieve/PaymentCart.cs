/*
 * Groups Channel, Company_id_collector, Url_response, one request Cart and an Item list, as
 * carried by GetPaymentMethodsResquest.
 */
using System.Collections.Generic;

namespace Data.models.Request.Payment_method.Retrieve
{
    public class PaymentCart
    {
        public string Channel { get; set; }
        public string Company_id_collector { get; set; }
        public string Url_response { get; set; }
        public Cart cart { get; set; }
        public List<Item> Item { get; set; }
    }
}
