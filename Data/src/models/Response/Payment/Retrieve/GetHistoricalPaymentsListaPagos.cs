/*
 * Represents one historical payment as a Realm-persisted object. Every field, including the amount
 * and the dates, is a string, so numeric or date use needs parsing first.
 */
using Realms;

namespace Data.models.Response.Payment.Retrieve
{
    /// <summary>
    /// Realm needs a parameterless constructor, which the implicit one provides, and [Preserve]
    /// stops the linker from removing each property.
    /// </summary>
    public class GetHistoricalPaymentsListaPagos: RealmObject
    {
        [PreserveAttribute]
        public string IdPago { get; set; }

        //Monto
        [PreserveAttribute]
        public string Monto { get; set; }

        //FechaPago
        [PreserveAttribute]
        public string FechaPago { get; set; }

        //LugarPago
        [PreserveAttribute]
        public string LugarPago { get; set; }

        //FechaInicio
        [PreserveAttribute]
        public string FechaInicio { get; set; }

        //FechaFin
        [PreserveAttribute]
        public string FechaFin { get; set; }

        //Descripcion
        [PreserveAttribute]
        public string Descripcion { get; set; }

        //EntidadRecaudadora
        [PreserveAttribute]
        public string EntidadRecaudadora { get; set; }

        //NumeroFactura
        [PreserveAttribute]
        public string NumeroFactura { get; set; }

        //ClaseDocumento
        [PreserveAttribute]
        public string ClaseDocumento { get; set; }
    }
            
}
