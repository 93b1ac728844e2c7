// Stand-in for the company's backend API: the supply operations of the private home (what
// SupplyServiceDelegate and the home's loaders call for the user's supplies).
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend.Operations
{
    static class SupplyOperations
    {
        /// <summary>The supplies on the account (evvanixID, else Username), as the account lists them.</summary>
        [Esb("/supply/retrieve", "getSupplies")]
        static JsonObject GetSupplies(EsbCall call)
        {
            var user = call.Store.UserByEvvanixId(call.Str("evvanixID")) ?? call.Store.UserByLogin(call.Str("Username"));
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            var supplies = user.Supplies.Select(call.Store.Supply).Where(s => s != null).Select(s => new
            {
                s.CodigoSuministro,
                s.Alias,
                s.Direccion,
                s.NumeroMedidor,
                s.TipoMedidor,
                s.CodigoMunicipio,
                s.EstadoUltimaFactura,
                s.NombreCuenta,
                Username = user.Username,
                s.Tarifa
            });

            return Esb.Body("0", "OK", new { ListaSuministro = supplies.ToArray() });
        }
    }
}
