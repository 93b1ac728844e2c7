// Stand-in for the company's backend API: the financing (credit-card) space of a supply (what
// SupplyServiceDelegate.GetCreditCard asks for the profile tab's "Cupo de crédito").
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The financing cards, each tied to a supply and its holder's document.</summary>
        public List<CreditCard> CreditCards { get; set; } = new List<CreditCard>();
    }

    public class CreditCard
    {
        public string CodigoSuministro { get; set; }
        public string TipoDocumento { get; set; }
        public string Titular { get; set; }
        public string NumeroIdentificacion { get; set; }
        public string CuotaAprobada { get; set; }
        public string CuotaDisponible { get; set; }
        public string Balance { get; set; }
    }
}

namespace Backend.Operations
{
    static class CreditCardOperations
    {
        /// <summary>The cards of the supply NumeroSuministro held by the document (TipoDocumento, NumeroDocumento).</summary>
        [Esb("/supply/retrieve", "getInfoCardsBySupply")]
        static JsonObject GetInfoCardsBySupply(EsbCall call)
        {
            var cards = call.Store.CreditCards.Where(c => c.CodigoSuministro == call.Str("NumeroSuministro")
                    && c.NumeroIdentificacion == call.Str("NumeroDocumento")
                    && c.TipoDocumento == call.Str("TipoDocumento"))
                .Select(c => new { c.Titular, c.NumeroIdentificacion, c.CuotaAprobada, c.CuotaDisponible, c.Balance });

            return Esb.Body("0", "OK", new { Tarjeta = cards.ToArray() });
        }
    }
}
