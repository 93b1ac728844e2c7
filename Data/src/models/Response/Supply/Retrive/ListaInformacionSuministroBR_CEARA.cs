/*
 * Holds one supply's reading, billing and payment details for storage in Realm, all as unparsed
 * strings. Unlike the Goias and Rio shapes, it has no FechaCorte, and its due-bills list uses its
 * own item type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Collections;
using Realms;
using PropertyChanged;


namespace Data.models.Response.Supply.Retrive
{
	public class ListaInformacionSuministroBR_CEARA : RealmObject
	{
        [PreserveAttribute]
        [DoNotNotify]
		public string ConsumoUltimoPeriodo { get; set; }

        [PreserveAttribute]
        [DoNotNotify]
        public string FechaLectura { get; set; }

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
        /// This list is getter-only, so callers change it in place, and it begins empty, so adding
        /// items needs no null check.
        /// </summary>
        [PreserveAttribute]
        public IList<ListaFacturasAPagarBR_CEARA> ListaFacturasAPagar { get; } = new List<ListaFacturasAPagarBR_CEARA>();

        /// <summary>
        /// Realm needs this public parameterless constructor to build instances when it reads
        /// stored objects.
        /// </summary>
        [PreserveAttribute]
        public ListaInformacionSuministroBR_CEARA() { }
	}
}
