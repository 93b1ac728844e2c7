/*
 * Body of a general-data reply, stored as a Realm object with a result code, a description and a
 * list of ListaInformacionSuministroBR_RIO items. A plain response class pairs it with a Header.
 * The two strings follow the usual field-or-store switch on IsManaged. The list has no setter:
 * callers fill the list the getter returns, and CopyToRealm later moves those items into the
 * Realm-backed list.
 */
using PropertyChanged;
using Realms;
using System.Collections.Generic;

namespace Data.models.Response.Supply.Retrive
{
    [Preserve(AllMembers = true)]
    [Realms.Woven(typeof(SupplyGeneralDataBodyBR_RIO.RealmHelper))] public class SupplyGeneralDataBodyBR_RIO : Realms.RealmObject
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

        [Preserve]
        [Realms.WovenProperty]
        public IList<ListaInformacionSuministroBR_RIO> ListaInformacionSuministro
        {
            get
            {
                // Fetched on first access and cached in the field. Before management, that is the
                // list callers add to; after CopyToRealm, it is the managed list.
                if (this.listaInformacionSuministro == null)
                {
                    this.listaInformacionSuministro = GetListValue<ListaInformacionSuministroBR_RIO>("ListaInformacionSuministro");
                }
                return this.listaInformacionSuministro;
            }
        }
        /// <summary>
        /// Cache for the list getter; CopyToRealm resets it so the next read fetches the managed
        /// list.
        /// </summary>
        private IList<ListaInformacionSuministroBR_RIO> listaInformacionSuministro;

        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new SupplyGeneralDataBodyBR_RIO();

            public ManagedAccessor CreateAccessor() => default;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                var typedInstance = (SupplyGeneralDataBodyBR_RIO)instance;
                if (!skipDefaults || typedInstance.codigoResultado != default)
                {
                    typedInstance.CodigoResultado = typedInstance.codigoResultado;
                }

                if (!skipDefaults || typedInstance.descripcionResultado != default)
                {
                    typedInstance.DescripcionResultado = typedInstance.descripcionResultado;
                }

                // The cached list is saved and the field cleared before the property is read.
                // Without the reset, the getter would return the same cached list and the items
                // would be copied into themselves. PopulateCollection then copies the saved items
                // into the newly fetched managed list, passing update and skipDefaults along.
                var backingListOfListaInformacionSuministro = typedInstance.listaInformacionSuministro;
                typedInstance.listaInformacionSuministro = default;
                Realms.CollectionExtensions.PopulateCollection(backingListOfListaInformacionSuministro, typedInstance.ListaInformacionSuministro, update, skipDefaults);
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                // No primary key, so none is reported.
                value = RealmValue.Null;
                return false;
            }
        }
    }

    public class SupplyGeneralDataResponseBR_RIO
    {
        public Header Header { get; set; }
        public SupplyGeneralDataBodyBR_RIO Body { get; set; }
    }
}
