/*
 * Reply to a new-supply call: a Header plus a body with result code and description.
 */
namespace Data.models.Response.Supply.Create
{
    public class NewSupplyBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }

    public class NewSupplyResponse
    {
        public NewSupplyBody Body { get; set; }

        public Header Header { get; set; }
    }
}
