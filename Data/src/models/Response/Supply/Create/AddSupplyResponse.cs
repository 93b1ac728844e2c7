/*
 * Reply to an add-supply call: a Header and a body with a result code and its description, both
 * strings.
 */
namespace Data.models.Response.Supply.Create
{
    public class AddSupplyBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }

    public class AddSupplyResponse
    {
        public AddSupplyBody Body { get; set; }

        public Header Header { get; set; }
    }
}
