/*
 * Holds one supply's reading, cut-off, billing and payment details as a Realm object, with the
 * same fields as the Goias shape, including its ListaFacturasAPagar item type. All values stay as
 * the strings received.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Collections;
using Realms;
using PropertyChanged;


namespace Data.models.Response.Supply.Retrive
{
	public class ListaInformacionSuministroBR_RIO : RealmObject
	{
        [PreserveAttribute]
        [DoNotNotify]
        public string ConsumoUltimoPeriodo { get; set; }

        [PreserveAttribute]
		[DoNotNotify]
        public string FechaLectura { get; set; }

        /// <summary>
        /// FechaCorte is stored as text like the other dates, so comparing or sorting it needs
        /// parsing first.
        /// </summary>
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
        /// This list starts empty and cannot be reassigned, so bills are added to this same list.
        /// </summary>
        [PreserveAttribute]
        public IList<ListaFacturasAPagar> ListaFacturasAPagar { get; } = new List<ListaFacturasAPagar>();

        [PreserveAttribute]
        public ListaInformacionSuministroBR_RIO() { }
	}
}
