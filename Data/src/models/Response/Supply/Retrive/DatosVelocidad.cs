/*
 * Realm-persisted record of a calculation year, winter limit and tariff, each stored as text.
 */
using Realms;


namespace Data.models.Response.Supply.Retrive
{
        public class DatosVelocidad: RealmObject
    {
        public string AnioCalculo { get; set; }

        public string LimiteInvierno { get; set; }

        public string Tarifa { get; set; }
    }
}
