// Stand-in for the company's backend API: the branches and payment points that the contact tab's
// map shows (getPaymentPoints), from the store's PaymentPoints.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>Branches and payment points under the names the app reads (Ciudad, Tipo, Titulo, Direccion, Detalle, Latitud, Longitud, ...).</summary>
        public List<JsonObject> PaymentPoints { get; set; } = new List<JsonObject>();
    }
}

namespace Backend.Operations
{
    static class PaymentPointOperations
    {
        /// <summary>The points of the municipality, address and type asked for; an empty field matches all.</summary>
        [Esb("/payment/retrieve", "getPaymentPoints")]
        static JsonObject GetPaymentPoints(EsbCall call)
        {
            string municipio = call.Str("CodigoMunicipio") ?? "";
            string direccion = call.Str("Direccion") ?? "";
            string tipo = call.Str("Tipo") ?? "";

            var points = call.Store.PaymentPoints.Where(p => (municipio == "" || (string)p["CodigoMunicipio"] == municipio)
                && (direccion == "" || ((string)p["Direccion"] ?? "").Contains(direccion, System.StringComparison.OrdinalIgnoreCase))
                && (tipo == "" || (string)p["Tipo"] == tipo));

            return Esb.Body("0", "OK", new { ListaPuntosPago = points.ToArray() });
        }
    }
}
