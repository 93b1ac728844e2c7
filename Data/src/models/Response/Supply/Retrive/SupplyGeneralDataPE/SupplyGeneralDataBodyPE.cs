/*
 * Body of a general-data reply, stored as a Realm object with a result code, a description and one
 * related DatosGenerales object. Properties switch between private fields and the Realm store
 * depending on IsManaged. When the body is copied into a Realm, RealmHelper writes the two strings
 * first. It then adds the related object to the same Realm before linking it.
 */
using PropertyChanged;
using Realms;

namespace Data.models.Response.Supply.Retrive.SupplyGeneralDataPE
{
    [Preserve(AllMembers = true)]
    [Realms.Woven(typeof(SupplyGeneralDataBodyPE.RealmHelper))] public class SupplyGeneralDataBodyPE : Realms.RealmObject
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

        /// <summary>
        /// Holds the related object until the body is managed; CopyToRealm then adds it to the
        /// Realm and links it.
        /// </summary>
        private DatosGenerales datosGenerales;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public DatosGenerales DatosGenerales
        {
            // Once managed, the getter returns the object linked in the store rather than the
            // field.
            get => IsManaged ? (DatosGenerales)GetValue("DatosGenerales") : this.datosGenerales;
            set
            {
                if (!IsManaged)
                {
                    this.datosGenerales = value;
                    RaisePropertyChanged("DatosGenerales");
                }
                else
                {
                    SetValue("DatosGenerales", value);
                }
            }
        }

        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new SupplyGeneralDataBodyPE();

            public ManagedAccessor CreateAccessor() => default;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                var typedInstance = (SupplyGeneralDataBodyPE)instance;
                if (!skipDefaults || typedInstance.codigoResultado != default)
                {
                    typedInstance.CodigoResultado = typedInstance.codigoResultado;
                }

                if (!skipDefaults || typedInstance.descripcionResultado != default)
                {
                    typedInstance.DescripcionResultado = typedInstance.descripcionResultado;
                }

                // The related object is added before the link is set, so the assignment below
                // points at a managed object. Unlike the string fields, this step ignores
                // skipDefaults.
                if (typedInstance.datosGenerales != default)
                {
                    instance.Realm.Add(typedInstance.datosGenerales, update);
                }
                // Assigned even when null, so a null datosGenerales leaves the link empty whatever
                // skipDefaults says.
                typedInstance.DatosGenerales = typedInstance.datosGenerales;
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                value = RealmValue.Null;
                return false;
            }
        }
    }
}
