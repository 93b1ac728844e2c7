/*
 * Reply to a supply removal call: a Header plus a body carrying a result code and description.
 */
namespace Data.models.Response.Supply.Delete
{
    public class RemoveSupplyBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }

    public class RemoveSupplyResponse
    {
        public RemoveSupplyBody Body { get; set; }

        public Header Header { get; set; }
    }
}
