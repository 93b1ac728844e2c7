/*
 * Holds a supply's general data as a Realm object with eight string properties. Each property
 * works in two modes. Before the object is managed, it reads and writes a private field and raises
 * a change notification. After that, it goes through GetValue and SetValue on the Realm store. The
 * nested RealmHelper builds instances and, once the object is managed, copies the fields into the
 * store. SupplyGeneralDataBodyPE links to this type, and its own copy step adds the object to the
 * Realm before linking it.
 */
using PropertyChanged;
using Realms;

namespace Data.models.Response.Supply.Retrive.SupplyGeneralDataPE
{
    [Preserve(AllMembers = true)]
    [Realms.Woven(typeof(DatosGenerales.RealmHelper))] public class DatosGenerales : Realms.RealmObject
    {
        /// <summary>
        /// Backing store used only while the object is unmanaged. After that the getter ignores it,
        /// and CopyToRealm reads it once to seed the stored value.
        /// </summary>
        private string consumoActual;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string ConsumoActual
        {
            // IsManaged picks the source: the Realm store under the name ConsumoActual, or the
            // private field.
            get => IsManaged ? (string)GetValue("ConsumoActual") : this.consumoActual;
            set
            {
                // Unmanaged writes raise PropertyChanged by hand because DoNotNotify turns off
                // automatic notification; managed writes raise nothing here.
                if (!IsManaged)
                {
                    this.consumoActual = value;
                    RaisePropertyChanged("ConsumoActual");
                }
                else
                {
                    SetValue("ConsumoActual", value);
                }
            }
        }

        private string fechaCorteSuministro;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string FechaCorteSuministro
        {
            // Values are kept as the strings received, so nothing is parsed or validated on read
            // or write.
            get => IsManaged ? (string)GetValue("FechaCorteSuministro") : this.fechaCorteSuministro;
            set
            {
                if (!IsManaged)
                {
                    this.fechaCorteSuministro = value;
                    RaisePropertyChanged("FechaCorteSuministro");
                }
                else
                {
                    SetValue("FechaCorteSuministro", value);
                }
            }
        }

        private string fechaProximaLectura;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string FechaProximaLectura
        {
            get => IsManaged ? (string)GetValue("FechaProximaLectura") : this.fechaProximaLectura;
            set
            {
                if (!IsManaged)
                {
                    this.fechaProximaLectura = value;
                    RaisePropertyChanged("FechaProximaLectura");
                }
                else
                {
                    SetValue("FechaProximaLectura", value);
                }
            }
        }

        private string fechaUltimoPago;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string FechaUltimoPago
        {
            get => IsManaged ? (string)GetValue("FechaUltimoPago") : this.fechaUltimoPago;
            set
            {
                if (!IsManaged)
                {
                    this.fechaUltimoPago = value;
                    RaisePropertyChanged("FechaUltimoPago");
                }
                else
                {
                    SetValue("FechaUltimoPago", value);
                }
            }
        }

        private string lugarPago;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string LugarPago
        {
            get => IsManaged ? (string)GetValue("LugarPago") : this.lugarPago;
            set
            {
                if (!IsManaged)
                {
                    this.lugarPago = value;
                    RaisePropertyChanged("LugarPago");
                }
                else
                {
                    SetValue("LugarPago", value);
                }
            }
        }

        private string periodoFin;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string PeriodoFin
        {
            get => IsManaged ? (string)GetValue("PeriodoFin") : this.periodoFin;
            set
            {
                if (!IsManaged)
                {
                    this.periodoFin = value;
                    RaisePropertyChanged("PeriodoFin");
                }
                else
                {
                    SetValue("PeriodoFin", value);
                }
            }
        }

        private string periodoInicio;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string PeriodoInicio
        {
            // PeriodoInicio and PeriodoFin are stored independently; nothing here checks how they
            // relate.
            get => IsManaged ? (string)GetValue("PeriodoInicio") : this.periodoInicio;
            set
            {
                if (!IsManaged)
                {
                    this.periodoInicio = value;
                    RaisePropertyChanged("PeriodoInicio");
                }
                else
                {
                    SetValue("PeriodoInicio", value);
                }
            }
        }

        private string urlUltimaLectura;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string URLUltimaLectura
        {
            // GetValue and SetValue use the property's spelling, URLUltimaLectura, not the field's
            // lowercase one.
            get => IsManaged ? (string)GetValue("URLUltimaLectura") : this.urlUltimaLectura;
            set
            {
                if (!IsManaged)
                {
                    this.urlUltimaLectura = value;
                    RaisePropertyChanged("URLUltimaLectura");
                }
                else
                {
                    SetValue("URLUltimaLectura", value);
                }
            }
        }

        /// <summary>
        /// Helper bound by the Woven attribute on the class; Realm uses it to create instances and
        /// move field values into the store.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new DatosGenerales();

            /// <summary>
            /// Returns default, so no accessor is supplied from here.
            /// </summary>
            public ManagedAccessor CreateAccessor() => default;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                // Expects the instance to be managed already, since each property assignment below
                // reaches SetValue only when IsManaged is true. With skipDefaults false every
                // field is written, nulls included. With it true, null fields are skipped, so a
                // null fechaUltimoPago leaves any stored FechaUltimoPago as it was.
                var typedInstance = (DatosGenerales)instance;
                if (!skipDefaults || typedInstance.consumoActual != default)
                {
                    typedInstance.ConsumoActual = typedInstance.consumoActual;
                }

                if (!skipDefaults || typedInstance.fechaCorteSuministro != default)
                {
                    typedInstance.FechaCorteSuministro = typedInstance.fechaCorteSuministro;
                }

                if (!skipDefaults || typedInstance.fechaProximaLectura != default)
                {
                    typedInstance.FechaProximaLectura = typedInstance.fechaProximaLectura;
                }

                if (!skipDefaults || typedInstance.fechaUltimoPago != default)
                {
                    typedInstance.FechaUltimoPago = typedInstance.fechaUltimoPago;
                }

                if (!skipDefaults || typedInstance.lugarPago != default)
                {
                    typedInstance.LugarPago = typedInstance.lugarPago;
                }

                if (!skipDefaults || typedInstance.periodoFin != default)
                {
                    typedInstance.PeriodoFin = typedInstance.periodoFin;
                }

                if (!skipDefaults || typedInstance.periodoInicio != default)
                {
                    typedInstance.PeriodoInicio = typedInstance.periodoInicio;
                }

                if (!skipDefaults || typedInstance.urlUltimaLectura != default)
                {
                    typedInstance.URLUltimaLectura = typedInstance.urlUltimaLectura;
                }
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                // No primary key is defined, so this yields Null and false.
                value = RealmValue.Null;
                return false;
            }
        }
    }
}
