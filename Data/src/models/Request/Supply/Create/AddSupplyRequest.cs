/*
 * Pairs Header with an AddSupplyBody that identifies the user, the supply and meter, the company
 * and UltimoNumeroFactura. CheckSuministroDigital is a string, not a bool, so its value is passed
 * as text.
 */
namespace Data.models.Request.Supply.Create
{
    public class AddSupplyRequest
    {
        public Header Header { get; set; }
        public AddSupplyBody Body { get; set; }
    }

    public class AddSupplyBody
    {
        public string Username { get; set; }
        public string UltimoNumeroFactura { get; set; }
        public string NumeroSuministro { get; set; }
        public string NumeroMedidor { get; set; }
        public string CodigoEmpresa { get; set; }
        public string CheckSuministroDigital { get; set; }
        public string evvanixID { get; set; }
    }
}
