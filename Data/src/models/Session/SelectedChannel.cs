/*
 * Groups a Cart and a Url from the Payment_method.Retrieve models with a return code and its
 * description.
 */
using Data.models.Response.Payment_method.Retrieve;


namespace Data.models.Session
{
    public class SelectedChannel
    {
        public Cart Cart { get; set; }

        public string Cod_retorno { get; set; }

        public string Des_retorno { get; set; }

        public Url Url { get; set; }
    }
}
