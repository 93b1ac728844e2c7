/*
 * Reply to a new alternative address call, holding a Header and a body with a result code and
 * description.
 */
namespace Data.models.Response.Supply.Create
{
    public class NewAlternativeAddressBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }

    public class NewAlternativeAddressResponse
    {
        public NewAlternativeAddressBody Body { get; set; }

        public Header Header { get; set; }
    }
}
