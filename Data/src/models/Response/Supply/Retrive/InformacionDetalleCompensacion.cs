/*
 * Realm-persisted record of compensation details; all eleven properties are strings, so
 * quantities, times and costs keep whatever text format they arrive in.
 */
using Realms;


namespace Data.models.Response.Supply.Retrive
{
        public class InformacionDetalleCompensacion: RealmObject
    {
        /// <summary>
        /// Because this amount is a string, callers must parse it before any arithmetic or
        /// comparison.
        /// </summary>
        public string CantidadCompensar { get; set; }

        public string CompensacionSEC { get; set; }

        public string ConsumoMedio { get; set; }

        public string ConsumoReferencia { get; set; }

        public string CostoFalla { get; set; }

        public string EnergiaNoSuministrada { get; set; }

        public string GrupoConsumidores { get; set; }

        public string InterrupcionesTotalesNoAutorizadas { get; set; }

        public string TiempoCompensado { get; set; }

        public string TiempoInterrupcionSinAutorizacion { get; set; }

        public string TiempoTotalCompensar { get; set; }

    }
}
