/*
 * Supply information body stored as a Realm object. It holds a result code, a description and four
 * related objects: DatosMedidor, DatosPropietario, DatosVelocidad and
 * InformacionDetalleCompensacion. Each property reads its private field until the object is
 * managed, and the Realm store afterwards. When the body is copied into a Realm, RealmHelper walks
 * the properties in declaration order. It writes the strings subject to skipDefaults, and adds
 * each non-null related object to the Realm before linking it. SupplyInfoResponse pairs this body
 * with a Header and is not stored itself.
 */
using PropertyChanged;
using Realms;

namespace Data.models.Response.Supply.Retrive
{
    [Preserve(AllMembers = true)]
    [Realms.Woven(typeof(SupplyInfoBody.RealmHelper))] public class SupplyInfoBody : Realms.RealmObject
    {
        private string codigoResultado;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string CodigoResultado
        {
            get => IsManaged ? (string)GetValue("CodigoResultado") : this.codigoResultado;
            set
            {
                if (!IsManaged)
                {
                    this.codigoResultado = value;
                    RaisePropertyChanged("CodigoResultado");
                }
                else
                {
                    SetValue("CodigoResultado", value);
                }
            }
        }

        /// <summary>
        /// Related objects stay in fields until CopyToRealm adds them to the Realm; changing one on
        /// a managed body goes through SetValue instead.
        /// </summary>
        private DatosMedidor datosMedidor;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public DatosMedidor DatosMedidor
        {
            get => IsManaged ? (DatosMedidor)GetValue("DatosMedidor") : this.datosMedidor;
            set
            {
                if (!IsManaged)
                {
                    this.datosMedidor = value;
                    RaisePropertyChanged("DatosMedidor");
                }
                else
                {
                    SetValue("DatosMedidor", value);
                }
            }
        }

        private DatosPropietario datosPropietario;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public DatosPropietario DatosPropietario
        {
            // On a managed body the getter returns the linked DatosPropietario from the store, not
            // the field.
            get => IsManaged ? (DatosPropietario)GetValue("DatosPropietario") : this.datosPropietario;
            set
            {
                if (!IsManaged)
                {
                    this.datosPropietario = value;
                    RaisePropertyChanged("DatosPropietario");
                }
                else
                {
                    SetValue("DatosPropietario", value);
                }
            }
        }

        private DatosVelocidad datosVelocidad;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public DatosVelocidad DatosVelocidad
        {
            get => IsManaged ? (DatosVelocidad)GetValue("DatosVelocidad") : this.datosVelocidad;
            set
            {
                if (!IsManaged)
                {
                    this.datosVelocidad = value;
                    RaisePropertyChanged("DatosVelocidad");
                }
                else
                {
                    SetValue("DatosVelocidad", value);
                }
            }
        }

        private string descripcionResultado;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string DescripcionResultado
        {
            get => IsManaged ? (string)GetValue("DescripcionResultado") : this.descripcionResultado;
            set
            {
                if (!IsManaged)
                {
                    this.descripcionResultado = value;
                    RaisePropertyChanged("DescripcionResultado");
                }
                else
                {
                    SetValue("DescripcionResultado", value);
                }
            }
        }

        private InformacionDetalleCompensacion informacionDetalleCompensacion;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public InformacionDetalleCompensacion InformacionDetalleCompensacion
        {
            get => IsManaged ? (InformacionDetalleCompensacion)GetValue("InformacionDetalleCompensacion") : this.informacionDetalleCompensacion;
            set
            {
                if (!IsManaged)
                {
                    this.informacionDetalleCompensacion = value;
                    RaisePropertyChanged("InformacionDetalleCompensacion");
                }
                else
                {
                    SetValue("InformacionDetalleCompensacion", value);
                }
            }
        }

        /// <summary>
        /// Bound to the class by the Woven attribute; supplies instances and the copy-into-Realm
        /// step.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new SupplyInfoBody();

            public ManagedAccessor CreateAccessor() => default;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                // Expects the instance to be managed already, so each assignment below reaches
                // SetValue rather than just rewriting the field.
                var typedInstance = (SupplyInfoBody)instance;
                if (!skipDefaults || typedInstance.codigoResultado != default)
                {
                    typedInstance.CodigoResultado = typedInstance.codigoResultado;
                }

                // Each related object is added to the same Realm as this body before the link is
                // set, with update passed through. A null one skips the Add but is still assigned.
                // Example: with skipDefaults true and datosVelocidad null, no Add runs and
                // DatosVelocidad is still set to null.
                if (typedInstance.datosMedidor != default)
                {
                    instance.Realm.Add(typedInstance.datosMedidor, update);
                }
                typedInstance.DatosMedidor = typedInstance.datosMedidor;

                if (typedInstance.datosPropietario != default)
                {
                    instance.Realm.Add(typedInstance.datosPropietario, update);
                }
                typedInstance.DatosPropietario = typedInstance.datosPropietario;

                if (typedInstance.datosVelocidad != default)
                {
                    instance.Realm.Add(typedInstance.datosVelocidad, update);
                }
                typedInstance.DatosVelocidad = typedInstance.datosVelocidad;

                // Only the string fields honour skipDefaults: with it true, a null
                // descripcionResultado is skipped and the stored value stays as it was.
                if (!skipDefaults || typedInstance.descripcionResultado != default)
                {
                    typedInstance.DescripcionResultado = typedInstance.descripcionResultado;
                }

                if (typedInstance.informacionDetalleCompensacion != default)
                {
                    instance.Realm.Add(typedInstance.informacionDetalleCompensacion, update);
                }
                // Last link written; once this returns, every related object that was set is
                // managed in the same Realm as the body.
                typedInstance.InformacionDetalleCompensacion = typedInstance.informacionDetalleCompensacion;
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                // No primary key is defined for this type, so none is reported.
                value = RealmValue.Null;
                return false;
            }
        }
    }
    /// <summary>
    /// Plain wrapper that pairs the stored body with a Header; it is not a Realm object.
    /// </summary>
    public class SupplyInfoResponse
    {
        public SupplyInfoBody Body { get; set; }

        public Header Header { get; set; }
    }
}
