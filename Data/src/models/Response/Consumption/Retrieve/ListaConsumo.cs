/*
 * Defines two Realm-stored consumption record types, one object per row of readings and billing
 * data. ListaConsumo and ListaConsumoFaro have different field sets; the second splits readings
 * into active and reactive values with HP and FP variants. Every value is a string, so any numeric
 * or date handling has to parse it. Neither class declares a primary key, so saving the same row
 * twice stores two separate objects.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    using Realms;
    using PropertyChanged;

    /// <summary>
    /// Preserve(AllMembers = true) tells the linker to keep every member, so properties reached
    /// only through Realm or reflection are not stripped.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ListaConsumo: RealmObject
    {
        /// <summary>
        /// DoNotNotify stops the PropertyChanged weaver from adding change notifications here;
        /// every property below repeats this attribute pair.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string FechaLectura { get; set; }


        [DoNotNotify]
        [Preserve]
        public string ConsumoEnergia { get; set; }


        [DoNotNotify]
        [Preserve]
        public string ConsumoAdicionalInvierno { get; set; }


        [DoNotNotify]
        [Preserve]
        public string FechaFactura { get; set; }


        /// <summary>
        /// Anio, Dia, Mes and Semana store date parts separately from the full FechaLectura and
        /// FechaFactura strings.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string Anio { get; set; }


        [DoNotNotify]
        [Preserve]
        public string Dia { get; set; }


        /// <summary>
        /// Current and previous readings are strings, so any difference must be worked out after
        /// parsing.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string LecturaActual { get; set; }


        [DoNotNotify]
        [Preserve]
        public string LecturaPrevia { get; set; }


        [DoNotNotify]
        [Preserve]
        public string Mes { get; set; }


        [DoNotNotify]
        [Preserve]
        public string Semana { get; set; }


        [DoNotNotify]
        [Preserve]
        public string DemandaEnergia { get; set; }


        [DoNotNotify]
        [Preserve]
        public string Factura { get; set; }


        [DoNotNotify]
        [Preserve]
        public string LecturaMes { get; set; }


        [DoNotNotify]
        [Preserve]
        public string ValorFactura { get; set; }
    }

    /// <summary>
    /// Second Realm type for another consumption format, with the same Preserve and DoNotNotify
    /// handling as ListaConsumo.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ListaConsumoFaro : RealmObject
    {
        [DoNotNotify]
        [Preserve]
        public string ConsumoEnergia { get; set; }

        /// <summary>
        /// Billed consumption is kept only for the HP variant, split into active and reactive
        /// values.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string ConsumoFacturadoActivaHP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string ConsumoFacturadoReactivaHP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string ConsumoServicioDirecto { get; set; }

        [DoNotNotify]
        [Preserve]
        public string Dia { get; set; }

        [DoNotNotify]
        [Preserve]
        public string Factura { get; set; }

        [DoNotNotify]
        [Preserve]
        public string FechaFin { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaActivaFP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaActivaHP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaMes { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaReactivaFP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaReactivaHP { get; set; }

        /// <summary>
        /// The LecturaTerreno fields cover active HP, reactive FP and reactive HP, with no active
        /// FP field.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string LecturaTerrenoActivaHP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaTerrenoReactivaFP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string LecturaTerrenoReactivaHP { get; set; }

        [DoNotNotify]
        [Preserve]
        public string ValorFactura { get; set; }


    }
}
