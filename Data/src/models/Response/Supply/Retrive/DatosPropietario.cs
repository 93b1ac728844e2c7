/*
 * Realm-persisted record holding a client identification, supply number, address and supply state,
 * all kept as plain strings.
 */
using Realms;


namespace Data.models.Response.Supply.Retrive
{
        public class DatosPropietario : RealmObject
    {
        public string IdentificacionCliente { get; set; }

        public string NumeroSuministro { get; set; }

        public string Direccion { get; set; }

        public string EstadoSuministro { get; set; }

    }
}
