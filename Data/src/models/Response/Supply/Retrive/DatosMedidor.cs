/*
 * Realm-persisted record of meter details; every property is a string, so values are stored as
 * received, without parsing.
 */
using Realms;


namespace Data.models.Response.Supply.Retrive
{
    public class DatosMedidor : RealmObject
    {
        public string Constante { get; set; }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        public string NumeroEquipo { get; set; }

        public string Propiedad { get; set; }

        public string TipoMedidor { get; set; }
    }
}
