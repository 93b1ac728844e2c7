/*
 * Pairs Header with a SuppliesBody that carries only evvanixID and Username, with no supply
 * number.
 */
namespace Data.models.Request.Supply.Retrieve
{
    public class SuppliesRequest
    {
        public Header Header { get; set; }
        public SuppliesBody Body { get; set; }
    }

    public class SuppliesBody
    {
        public string evvanixID { get; set; }
        public string Username { get; set; }
    }
}
