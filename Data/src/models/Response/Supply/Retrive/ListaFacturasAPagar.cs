/*
 * Realm-persisted record of an invoice to pay, with its fields held as strings.
 */
using Realms;

namespace Data.models.Response.Supply.Retrive
{
    public class ListaFacturasAPagar: RealmObject
    {
        public string Cantidad { get; set; }

        /// <summary>
        /// Realm skips this property, so it is never stored in the database.
        /// </summary>
        [Ignored]
        public string CodigoFactura { get; set; }

        public string CodigoBarras { get; set; }

        public string FechaCaducidad { get; set; }

        public string FechaReferencia { get; set; }

        public string TipoFactura { get; set; }

    }
}
