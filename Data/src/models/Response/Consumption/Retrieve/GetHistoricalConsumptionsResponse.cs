/*
 * Defines the historical-consumption envelope, a Header plus a body holding CodigoResultado,
 * DescripcionResultado and a list of readings. Four body variants share that layout and differ in
 * the list's element type. The response class wraps only GetHistoricalConsumptionsBody. The
 * BR_CEARA element is a Realm object, so deserialized rows can also be persisted locally, with
 * every reading kept as a string.
 */
using System.Collections.Generic;
using PropertyChanged;
using Realms;

namespace Data.models.Response.Consumption.Retrieve
{
    public class GetHistoricalConsumptionsResponse
    {
        public GetHistoricalConsumptionsBody Body { get; set; }
        public Header Header { get; set; }
    }

    public class GetHistoricalConsumptionsBody
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public List<ListaConsumo> ListaConsumo { get; set; }
    }

    public class GetHistoricalConsumptionsBodyFaro
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// The list here is named ListaConsumos, not ListaConsumo as in the other bodies, so code
        /// that reads these bodies by property name cannot treat them interchangeably.
        /// </summary>
        public List<ListaConsumoFaro> ListaConsumos { get; set; }
    }

    public class GetHistoricalConsumptionsBodyBR_CEARA
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }

        public List<GetHistoricalConsumptionsListaBR_CEARA> ListaConsumo { get; set; }
    }


    #region fazendo hitorico de consumo Ceará
    /// <summary>
    /// Preserve with AllMembers keeps every member from being stripped by the linker, so
    /// reflection-based mapping still finds them in trimmed builds. As a RealmObject, once an
    /// instance is added to a Realm its properties can only be changed inside a write transaction.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    public class GetHistoricalConsumptionsListaBR_CEARA : RealmObject
    {
        /// <summary>
        /// DoNotNotify keeps PropertyChanged weaving off this property, leaving change notification
        /// to RealmObject's own mechanism; the same pair of attributes repeats on every property
        /// below.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string NumeroFactura { get; set; }
        [DoNotNotify]
        [Preserve]
        public string LecturaActual { get; set; }
        [DoNotNotify]
        [Preserve]
        public string TarifaBlanca { get; set; }
        [DoNotNotify]
        [Preserve]
        public string Tarifa { get; set; }
        /// <summary>
        /// Nothing here keeps Dia, Mes and Anio consistent with FechaLectura; they are separate
        /// strings and are null until set.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string FechaLectura { get; set; }
        [DoNotNotify]
        [Preserve]
        public string Dia { get; set; }
        [DoNotNotify]
        [Preserve]
        public string Mes { get; set; }
        [DoNotNotify]
        [Preserve]
        public string Anio { get; set; }
        [DoNotNotify]
        [Preserve]
        public string TipoConsumo { get; set; }
        /// <summary>
        /// Consumption and reading values are strings, so any arithmetic on them needs parsing
        /// first, and a null or empty value has to be handled by the reader.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string ConsumoEnergia { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoEnergiaForaPonta { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoEnergiaPonta { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoEnergiaHorarioReservado { get; set; }
        [DoNotNotify]
        [Preserve]
        public string LecturaForaPonta { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoAtivo { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoAtivoHP { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoAtivoHR { get; set; }
        [DoNotNotify]
        [Preserve]
        public string ConsumoAtivoI { get; set; }
        [DoNotNotify]
        [Preserve]
        public string LecturaHoraPonta { get; set; }
        [DoNotNotify]
        [Preserve]
        public string LecturaHorarioReservado { get; set; }
        [DoNotNotify]
        [Preserve]
        public string LecturaIntermediaria { get; set; }
    }

    public class GetHistoricalConsumptionsBodyBR_RIO
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public List<GetHistoricalConsumptionsListaBR_RIO> ListaConsumo { get; set; }
    }
    #endregion
}
