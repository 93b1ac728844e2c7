/*
 * Pairs Header with a RemoveSupplyBody naming the user, supply and company, with evvanixID as one
 * more string.
 */
namespace Data.models.Request.Supply.Delete
{
    public class RemoveSupplyRequest
    {
        public Header Header { get; set; }
        public RemoveSupplyBody Body { get; set; }
    }

    public class RemoveSupplyBody
    {
        public string Username { get; set; }
        public string NumeroSuministro { get; set; }
        public string CodigoEmpresa { get; set; }
        public string evvanixID { get; set; }
    }
}
