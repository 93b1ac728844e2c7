/*
 * Describes the JSON payloads of supply lookups so that Newtonsoft.Json can fill them. The
 * RealmObject subclasses can also be stored in Realm as the same instances. A detail response
 * pairs a Header with a SupplyDetailBody. The general-data bodies come in four shapes that differ
 * in whether ListaInformacionSuministro holds one item, a settable list or a get-only list.
 * Preserve attributes keep members that are reached only by reflection from being removed by the
 * linker.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;

namespace Data.models.Response.Supply.Retrive
{
    /// <summary>
    /// Every scalar value here, including dates, balances and amounts, is kept as the string
    /// received. Nothing in this class parses or checks them, so callers must handle empty or
    /// malformed text.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SupplyDetailBody: RealmObject
    {
        [Preserve]
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }
        [Preserve]
        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }
        [Preserve]
        [JsonProperty("TipoMedidor")]
        public string TipoMedidor { get; set; }
        [Preserve]
        [JsonProperty("Region")]
        public string Region { get; set; }
        [Preserve]
        [JsonProperty("Municipio")]
        public string Municipio { get; set; }
        [Preserve]
        [JsonProperty("BalanceSuministroPrevio")]
        public string BalanceSuministroPrevio { get; set; }
        [Preserve]
        [JsonProperty("BalanceSuministro")]
        public string BalanceSuministro { get; set; }
        [Preserve]
        [JsonProperty("FechaCaducidad")]
        public string FechaCaducidad { get; set; }
        [Preserve]
        [JsonProperty("FechaUltimoPago")]
        public string FechaUltimoPago { get; set; }
        [Preserve]
        [JsonProperty("CantidadUltimoPago")]
        public string CantidadUltimoPago { get; set; }
        [Preserve]
        [JsonProperty("FechaCorteSuministro")]
        public string FechaCorteSuministro { get; set; }
        [Preserve]
        [JsonProperty("EstadoSuministro")]
        public string EstadoSuministro { get; set; }
        [Preserve]
        [JsonProperty("Departamento")]
        public string Departamento { get; set; }
        [Preserve]
        [JsonProperty("Direccion")]
        public string Direccion { get; set; }
        [Preserve]
        [JsonProperty("NumeroSuministro")]
        public string NumeroSuministro { get; set; }
        [Preserve]
        [JsonProperty("URLUltimaLectura")]
        public string URLUltimaLectura { get; set; }
        [Preserve]
        [JsonProperty("deudaEncargoCobranza")]
        public string deudaEncargoCobranza { get; set; }
        [Preserve]
        [JsonProperty("FechaProximaLectura")]
        public string FechaProximaLectura { get; set; }
        [Preserve]
        [JsonProperty("DentroCicloRegLect")]
        public string DentroCicloRegLect { get; set; }
        /// <summary>
        /// Get-only because Realm maps to-many relations through getter-only IList properties.
        /// Newtonsoft.Json adds items to the existing list in place, and NullValueHandling.Ignore
        /// makes a JSON null leave the empty list untouched instead of trying to assign null.
        /// </summary>
        [Preserve]
        [JsonProperty("ListaFacturasAPagar", NullValueHandling = NullValueHandling.Ignore)]
        public IList<ListaFacturasAPagar> ListaFacturasAPagar { get; } = new List<ListaFacturasAPagar>();
        [Preserve]
        [JsonProperty("ConsumoActual")]
        public string ConsumoActual { get; set; }
    }

   

    /// <summary>
    /// Not a RealmObject, so the envelope itself cannot be stored in Realm; only Body can. Body and
    /// Header stay null when the JSON omits them.
    /// </summary>
    public class SupplyDetailResponse
    {
        [Preserve]
        [JsonProperty("Body")]
        public SupplyDetailBody Body { get; set; }
        [Preserve]
        [JsonProperty("Header")]
        public Header Header { get; set; }
    }






    [Preserve(AllMembers = true)]
    public class SupplyGeneralDataBody: RealmObject
    {
        [Preserve]
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }
        [Preserve]
        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// Holds one nested object, unlike the lists in the other bodies, so a JSON array at this
        /// key would make Newtonsoft.Json throw.
        /// </summary>
        [Preserve]
        [JsonProperty("ListaInformacionSuministro")]
        public ListaInformacionSuministro ListaInformacionSuministro { get; set; }
    }

    /// <summary>
    /// Plain class with a settable List, so it cannot be stored in Realm. The list stays null
    /// unless the JSON supplies it, and callers that iterate it must check for null first.
    /// </summary>
    public class SupplyGeneralDataBodyFaro
    {
        [Preserve]
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }
        [Preserve]
        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }
        [Preserve]
        [JsonProperty("ListaInformacionSuministro")]
        public List<ListaInformacionSuministroFaro> ListaInformacionSuministro { get; set; }
    }


    [Preserve(AllMembers = true)]
    public class SupplyGeneralDataBodyBRGoias : RealmObject
    {
        [Preserve]
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }
        [Preserve]
        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// Same get-only pattern as ListaFacturasAPagar: the list starts empty and items from the
        /// JSON are added to it. The BR_CEARA body below repeats this with its own item type.
        /// </summary>
        [Preserve]
        [JsonProperty("ListaInformacionSuministro")]
        public IList<ListaInformacionSuministroBRGoias> ListaInformacionSuministro { get; } = new List<ListaInformacionSuministroBRGoias>();
    }

    [Preserve(AllMembers = true)]
    public class SupplyGeneralDataBodyBR_CEARA : RealmObject
    {
        [Preserve]
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }
        [Preserve]
        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }
        [Preserve]
        [JsonProperty("ListaInformacionSuministro")]
        public IList<ListaInformacionSuministroBR_CEARA> ListaInformacionSuministro { get; } = new List<ListaInformacionSuministroBR_CEARA>();
    }
}
