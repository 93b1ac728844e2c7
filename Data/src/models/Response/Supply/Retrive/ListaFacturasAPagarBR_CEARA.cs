/*
 * Realm-persisted object holding four string fields; dates and amounts stay raw text, so nothing
 * here parses or checks them.
 */
using Realms;
using PropertyChanged;
using System.Text.Json.Serialization;

namespace Data.models.Response.Supply.Retrive
{
    public class ListaFacturasAPagarBR_CEARA : RealmObject
    {
        /// <summary>
        /// Fody skips change-notification weaving for this setter.
        /// </summary>
        [DoNotNotify]
        public string Cantidad { get; set; }
        [DoNotNotify]
        public string CodigoBarras { get; set; }
        [DoNotNotify]
        public string FechaCaducidad { get; set; }
        [DoNotNotify]
        public string FechaReferencia { get; set; }
    }
}
