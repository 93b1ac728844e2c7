/*
 * Holds one supply's latest reading, billing and payment details as a Realm-persisted object.
 * Every date and amount is kept as the raw string received, not parsed, and the bills still due
 * are kept as a to-many list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Collections;
using Realms;
using PropertyChanged;


namespace Data.models.Response.Supply.Retrive
{
    public class ListaInformacionSuministroBRGoias : RealmObject
    {
        /// <summary>
        /// PreserveAttribute keeps each member from being stripped by the linker, and DoNotNotify
        /// leaves these scalar fields out of woven change notifications.
        /// </summary>
        [PreserveAttribute]
        [DoNotNotify]
        public string ConsumoUltimoPeriodo { get; set; }
          
        [PreserveAttribute]
        [DoNotNotify]
        public string FechaLectura { get; set; }
          
        [PreserveAttribute]
        [DoNotNotify]
        public string FechaCorte { get; set; }
          
        [PreserveAttribute]
        [DoNotNotify]
        public string FechaUltimoPago { get; set; }

        [PreserveAttribute]
        [DoNotNotify]
        public string FechaVencimiento { get; set; }
          
        [PreserveAttribute]
        [DoNotNotify]
        public string LugarUltimoPago { get; set; }
          
        [PreserveAttribute]
        [DoNotNotify]
        public string PeriodoFacturacion { get; set; }
          
        [PreserveAttribute]
        [DoNotNotify]
        public string TotalBalance { get; set; }

        [PreserveAttribute]
        [DoNotNotify]
        public string UltimoValorFacturado { get; set; }

        /// <summary>
        /// This list is getter-only, so it can be filled or cleared but never replaced, and it
        /// starts empty rather than null.
        /// </summary>
        [PreserveAttribute]
        public IList<ListaFacturasAPagar> ListaFacturasAPagar { get; } = new List<ListaFacturasAPagar>();

        [PreserveAttribute]
        public ListaInformacionSuministroBRGoias() { }
    }
}
