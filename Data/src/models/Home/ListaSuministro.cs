/*
 * Defines a Realm-stored record for one service connection. It holds ten strings, links to several
 * region-specific detail objects, and lists of debts, invoices, payments and consumptions. Every
 * property checks IsManaged on each access: it uses a private backing field before the object is
 * stored and the Realm store afterwards. List properties fetch their list once and cache it in the
 * field. The nested helper lets Realm build instances and, when the object is added, copies the
 * field values into the store: strings first, then linked objects (each added before it is
 * linked), then each list refilled after its field is cleared.
 */
using System.Collections.Generic;
using Data.models.Response.Invoice.Retrieve;
using Data.models.Response.Supply.Retrive;
using Data.models.Response.Supply.Retrive.Suministro;
using Data.models.Response.Payment_method.Retrieve;
using PropertyChanged;
using Realms;
using Realms.Weaving;

namespace Data.models.Home
{
    /// <summary>
    /// Realm object that caches one service connection offline, with its regional supply details,
    /// debts and invoice, payment and consumption histories. Backing fields hold values only while
    /// the object is unmanaged; once added to a Realm every accessor reads and writes the store
    /// instead.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))] public class ListaSuministro : RealmObject
    {
        /// <summary>
        /// The ten string fields are read by the getters only while unmanaged. After CopyToRealm
        /// they still hold their earlier contents, but every getter reads the store instead,
        /// because IsManaged is then true.
        /// </summary>
        private string alias;
        private string codigoMunicipio;
        private string codigoSuministro;
        private string direccion;
        private string estadoUltimaFactura;
        private string nombreCuenta;
        private string numeroMedidor;
        private string tipoMedidor;
        private string username;
        private string tarifa;
        /// <summary>
        /// These link fields hold related objects while unmanaged. CopyToRealm adds each non-null
        /// one to the same Realm as this object before assigning the link.
        /// </summary>
        private SupplyDetailBody supplyDetail;
        private SupplyGeneralDataBody supplyGeneralData;
        private SupplyGeneralDataBodyBRGoias supplyGeneralDataBR;
        /// <summary>
        /// The type is written in full because its namespace is not among the using directives
        /// above.
        /// </summary>
        private Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.SupplyGeneralDataBodyPE supplyGeneralDataPE;
        private SupplyGeneralDataBodyBR_RIO supplyGeneralDataBR_RIO;
        private SupplyGeneralDataBodyBR_CEARA supplyGeneralDataBR_CEARA;
        private SupplyInfoBody supplyInfo;
        /// <summary>
        /// List fields start null. The first getter read stores the list returned by GetListValue,
        /// and callers fill that list by adding items to it. CopyToRealm later takes each field's
        /// list and sets the field back to null.
        /// </summary>
        private IList<Deuda> debts;
        /// <summary>
        /// The field cannot share the debtsResponse property's name, because C# does not allow a
        /// field and a property of the same name in one class.
        /// </summary>
        private DebtsResponse debtsResponseValue;
        private IList<HistoricalInvoices> listHistoricalInvoices;
        private IList<HistoricalInvoicesFaro> listHistoricalInvoicesFaro;
        private IList<GetHistoricalInvoicesListaFactura> listInvoices;
        private IList<HistoricalPayments> listHistoricalPayment;
        private IList<HistoricalConsumptions> historicalConsumptions;
        private IList<HistoricalConsumptionsFaro> historicalConsumptionsFaro;
        private IList<ListaInformacionSuministroFaro> supplyGeneralDataFaro;
        private IList<HistoricalConsumptionsBR_RIO> historicalConsumptionsBR_RIO;
        private IList<HistoricalConsumptionsBR_CEARA> historicalConsumptionsBR_CEARA;

        /// <summary>
        /// Unmanaged writes raise change notification by hand because DoNotNotify keeps the Fody
        /// weaver from injecting its own; managed writes go through SetValue and Realm's own
        /// notification.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string Alias
        {
            // The key string must equal the stored property name. The same literal appears in the
            // getter, the setter and RaisePropertyChanged, so a rename must change all three
            // together.
            get => IsManaged ? (string)GetValue("Alias") : this.alias;
            set
            {
                // No comparison is made, so assigning the same value again while unmanaged still
                // raises PropertyChanged.
                if (!IsManaged) { this.alias = value; RaisePropertyChanged("Alias"); }
                else SetValue("Alias", value);
            }
        }
        /// <summary>
        /// On a freshly constructed object this returns the backing field's null until something is
        /// assigned.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string CodigoMunicipio
        {
            get => IsManaged ? (string)GetValue("CodigoMunicipio") : this.codigoMunicipio;
            set
            {
                if (!IsManaged) { this.codigoMunicipio = value; RaisePropertyChanged("CodigoMunicipio"); }
                else SetValue("CodigoMunicipio", value);
            }
        }
        /// <summary>
        /// Any string is accepted as given, including null or empty. Nothing here checks format or
        /// uniqueness.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string CodigoSuministro
        {
            get => IsManaged ? (string)GetValue("CodigoSuministro") : this.codigoSuministro;
            set
            {
                if (!IsManaged) { this.codigoSuministro = value; RaisePropertyChanged("CodigoSuministro"); }
                else SetValue("CodigoSuministro", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string Direccion
        {
            get => IsManaged ? (string)GetValue("Direccion") : this.direccion;
            set
            {
                if (!IsManaged) { this.direccion = value; RaisePropertyChanged("Direccion"); }
                else SetValue("Direccion", value);
            }
        }
        /// <summary>
        /// While unmanaged, setting this updates only the field and notifies listeners. The store
        /// sees the value only when CopyToRealm runs with this field non-null, or with skipDefaults
        /// false.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string EstadoUltimaFactura
        {
            get => IsManaged ? (string)GetValue("EstadoUltimaFactura") : this.estadoUltimaFactura;
            set
            {
                if (!IsManaged) { this.estadoUltimaFactura = value; RaisePropertyChanged("EstadoUltimaFactura"); }
                else SetValue("EstadoUltimaFactura", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string NombreCuenta
        {
            get => IsManaged ? (string)GetValue("NombreCuenta") : this.nombreCuenta;
            set
            {
                if (!IsManaged) { this.nombreCuenta = value; RaisePropertyChanged("NombreCuenta"); }
                else SetValue("NombreCuenta", value);
            }
        }
        /// <summary>
        /// Same split as the other strings; the meter number is kept as text, so leading zeros
        /// survive.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string NumeroMedidor
        {
            get => IsManaged ? (string)GetValue("NumeroMedidor") : this.numeroMedidor;
            set
            {
                if (!IsManaged) { this.numeroMedidor = value; RaisePropertyChanged("NumeroMedidor"); }
                else SetValue("NumeroMedidor", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string TipoMedidor
        {
            get => IsManaged ? (string)GetValue("TipoMedidor") : this.tipoMedidor;
            set
            {
                if (!IsManaged) { this.tipoMedidor = value; RaisePropertyChanged("TipoMedidor"); }
                else SetValue("TipoMedidor", value);
            }
        }
        /// <summary>
        /// Same split; no relation between Username and any other property is enforced here.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string Username
        {
            get => IsManaged ? (string)GetValue("Username") : this.username;
            set
            {
                if (!IsManaged) { this.username = value; RaisePropertyChanged("Username"); }
                else SetValue("Username", value);
            }
        }
        /// <summary>
        /// The tariff is kept as a plain string with no parsing or validation.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string Tarifa
        {
            get => IsManaged ? (string)GetValue("Tarifa") : this.tarifa;
            set
            {
                if (!IsManaged) { this.tarifa = value; RaisePropertyChanged("Tarifa"); }
                else SetValue("Tarifa", value);
            }
        }
        /// <summary>
        /// Related objects follow the same managed and unmanaged split. Assigning an unmanaged
        /// object here keeps only the reference until the parent is copied into a Realm.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public SupplyDetailBody SupplyDetail
        {
            // When managed, this reads whatever the store links to under "SupplyDetail", so a
            // change made through the setter is seen by every later read of this managed object.
            get => IsManaged ? (SupplyDetailBody)GetValue("SupplyDetail") : this.supplyDetail;
            set
            {
                if (!IsManaged) { this.supplyDetail = value; RaisePropertyChanged("SupplyDetail"); }
                else SetValue("SupplyDetail", value);
            }
        }
        /// <summary>
        /// The general-data variants are independent properties. Any combination may be set or
        /// null, and CopyToRealm handles each one separately.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBody SupplyGeneralData
        {
            get => IsManaged ? (SupplyGeneralDataBody)GetValue("SupplyGeneralData") : this.supplyGeneralData;
            set
            {
                if (!IsManaged) { this.supplyGeneralData = value; RaisePropertyChanged("SupplyGeneralData"); }
                else SetValue("SupplyGeneralData", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBodyBRGoias SupplyGeneralDataBR
        {
            get => IsManaged ? (SupplyGeneralDataBodyBRGoias)GetValue("SupplyGeneralDataBR") : this.supplyGeneralDataBR;
            set
            {
                if (!IsManaged) { this.supplyGeneralDataBR = value; RaisePropertyChanged("SupplyGeneralDataBR"); }
                else SetValue("SupplyGeneralDataBR", value);
            }
        }
        /// <summary>
        /// The long type name repeats in the cast. Changing the type means editing the field, the
        /// property type and this cast together.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.SupplyGeneralDataBodyPE SupplyGeneralDataPE
        {
            get => IsManaged ? (Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.SupplyGeneralDataBodyPE)GetValue("SupplyGeneralDataPE") : this.supplyGeneralDataPE;
            set
            {
                if (!IsManaged) { this.supplyGeneralDataPE = value; RaisePropertyChanged("SupplyGeneralDataPE"); }
                else SetValue("SupplyGeneralDataPE", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBodyBR_RIO SupplyGeneralDataBR_RIO
        {
            get => IsManaged ? (SupplyGeneralDataBodyBR_RIO)GetValue("SupplyGeneralDataBR_RIO") : this.supplyGeneralDataBR_RIO;
            set
            {
                if (!IsManaged) { this.supplyGeneralDataBR_RIO = value; RaisePropertyChanged("SupplyGeneralDataBR_RIO"); }
                else SetValue("SupplyGeneralDataBR_RIO", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBodyBR_CEARA SupplyGeneralDataBR_CEARA
        {
            get => IsManaged ? (SupplyGeneralDataBodyBR_CEARA)GetValue("SupplyGeneralDataBR_CEARA") : this.supplyGeneralDataBR_CEARA;
            set
            {
                if (!IsManaged) { this.supplyGeneralDataBR_CEARA = value; RaisePropertyChanged("SupplyGeneralDataBR_CEARA"); }
                else SetValue("SupplyGeneralDataBR_CEARA", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyInfoBody SupplyInfo
        {
            // SupplyInfo follows the same add-then-link handling in CopyToRealm as the other
            // linked objects.
            get => IsManaged ? (SupplyInfoBody)GetValue("SupplyInfo") : this.supplyInfo;
            set
            {
                if (!IsManaged) { this.supplyInfo = value; RaisePropertyChanged("SupplyInfo"); }
                else SetValue("SupplyInfo", value);
            }
        }
        /// <summary>
        /// List properties have no setter: the list is obtained once and cached in the backing
        /// field. Before the object is managed the field is whatever list the caller placed there;
        /// after the copy it is cleared so the next read binds to the Realm-backed list.
        /// </summary>
        [Preserve,WovenProperty]
        public IList<Deuda> Debts 
        {
            get
            {
                if (this.debts == null)
                {
                    // The first read asks GetListValue for the list and caches it. Later reads
                    // return that same instance without another call, until CopyToRealm sets the
                    // field to null.
                    this.debts = this.GetListValue<Deuda>("Debts");
                }
                // Callers modify debts by adding to or removing from the returned list, since the
                // property has no setter.
                return this.debts;
            }
        } 
        /// <summary>
        /// The lowercase name is the stored property name, so renaming it changes the schema key
        /// passed to GetValue and SetValue.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public DebtsResponse debtsResponse
        {
            // Reads the store under the lowercase key "debtsResponse" when managed, and the
            // debtsResponseValue field otherwise.
            get => IsManaged ? (DebtsResponse)GetValue("debtsResponse") : this.debtsResponseValue;
            set
            {
                // The notification name is the lowercase property name, so bindings must use that
                // exact spelling.
                if (!IsManaged) { this.debtsResponseValue = value; RaisePropertyChanged("debtsResponse"); }
                else SetValue("debtsResponse", value);
            }
        }
        [Preserve,WovenProperty]
        public IList<HistoricalInvoices> ListHistoricalInvoices 
        {
            get
            {
                if (this.listHistoricalInvoices == null)
                {
                    // Same lazy fetch and caching as Debts, keyed by "ListHistoricalInvoices".
                    this.listHistoricalInvoices = this.GetListValue<HistoricalInvoices>("ListHistoricalInvoices");
                }
                return this.listHistoricalInvoices;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalInvoicesFaro> ListHistoricalInvoicesFaro 
        {
            get
            {
                if (this.listHistoricalInvoicesFaro == null)
                {
                    // The key string and the generic type must both match this property's
                    // declaration for the stored list to be found.
                    this.listHistoricalInvoicesFaro = this.GetListValue<HistoricalInvoicesFaro>("ListHistoricalInvoicesFaro");
                }
                return this.listHistoricalInvoicesFaro;
            }
        } 
        [Preserve,WovenProperty]
        public IList<GetHistoricalInvoicesListaFactura> ListInvoices 
        {
            get
            {
                if (this.listInvoices == null)
                {
                    // Same lazy fetch; the element type is the invoice list entry type, unlike the
                    // two invoice history lists above.
                    this.listInvoices = this.GetListValue<GetHistoricalInvoicesListaFactura>("ListInvoices");
                }
                return this.listInvoices;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalPayments> ListHistoricalPayment 
        {
            get
            {
                if (this.listHistoricalPayment == null)
                {
                    // Cached after the first read, like the other lists, so repeated reads are
                    // cheap and return one instance.
                    this.listHistoricalPayment = this.GetListValue<HistoricalPayments>("ListHistoricalPayment");
                }
                return this.listHistoricalPayment;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptions> HistoricalConsumptions 
        {
            get
            {
                if (this.historicalConsumptions == null)
                {
                    // The property and its element type share a name, so the generic argument
                    // refers to the type while the getter refers to the property.
                    this.historicalConsumptions = this.GetListValue<HistoricalConsumptions>("HistoricalConsumptions");
                }
                return this.historicalConsumptions;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptionsFaro> HistoricalConsumptionsFaro 
        {
            get
            {
                if (this.historicalConsumptionsFaro == null)
                {
                    // Same lazy fetch, keyed by "HistoricalConsumptionsFaro".
                    this.historicalConsumptionsFaro = this.GetListValue<HistoricalConsumptionsFaro>("HistoricalConsumptionsFaro");
                }
                return this.historicalConsumptionsFaro;
            }
        } 
        [Preserve,WovenProperty]
        public IList<ListaInformacionSuministroFaro> SupplyGeneralDataFaro 
        {
            get
            {
                if (this.supplyGeneralDataFaro == null)
                {
                    // This list is named as general data but stores entries of
                    // ListaInformacionSuministroFaro; the key remains "SupplyGeneralDataFaro".
                    this.supplyGeneralDataFaro = this.GetListValue<ListaInformacionSuministroFaro>("SupplyGeneralDataFaro");
                }
                return this.supplyGeneralDataFaro;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptionsBR_RIO> HistoricalConsumptionsBR_RIO 
        {
            get
            {
                if (this.historicalConsumptionsBR_RIO == null)
                {
                    // Same lazy fetch, keyed by "HistoricalConsumptionsBR_RIO".
                    this.historicalConsumptionsBR_RIO = this.GetListValue<HistoricalConsumptionsBR_RIO>("HistoricalConsumptionsBR_RIO");
                }
                return this.historicalConsumptionsBR_RIO;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptionsBR_CEARA> HistoricalConsumptionsBR_CEARA 
        {
            get
            {
                if (this.historicalConsumptionsBR_CEARA == null)
                {
                    // Same lazy fetch, keyed by "HistoricalConsumptionsBR_CEARA". It is the last
                    // list handled in CopyToRealm.
                    this.historicalConsumptionsBR_CEARA = this.GetListValue<HistoricalConsumptionsBR_CEARA>("HistoricalConsumptionsBR_CEARA");
                }
                return this.historicalConsumptionsBR_CEARA;
            }
        }
        /// <summary>
        /// Realm creates instances through CreateInstance below, which calls this constructor.
        /// Preserve keeps it from being removed by the linker although nothing else calls it
        /// directly.
        /// </summary>
        [Preserve]
        public ListaSuministro() { }
        /// <summary>
        /// Helper that Realm uses to build instances and to copy an unmanaged object into a Realm.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            /// <summary>
            /// Returns a new unmanaged instance with every backing field null.
            /// </summary>
            public IRealmObjectBase CreateInstance() => new ListaSuministro();
            /// <summary>
            /// No specialised accessor is supplied, so the base accessor is used.
            /// </summary>
            public ManagedAccessor CreateAccessor() => null;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                // Casting to ListaSuministro throws InvalidCastException if Realm passes an object
                // of another type.
                var @this = (ListaSuministro)instance;
                // With skipDefaults set, null fields are skipped so existing stored values are not
                // overwritten with null; otherwise every field is written, nulls included.
                if (!skipDefaults || @this.alias != null) @this.Alias = @this.alias;
                // For example, with skipDefaults true, alias null and codigoMunicipio set, Alias
                // is skipped and CodigoMunicipio is written. With skipDefaults false, both are
                // written and Alias is stored as null.
                if (!skipDefaults || @this.codigoMunicipio != null) @this.CodigoMunicipio = @this.codigoMunicipio;
                if (!skipDefaults || @this.codigoSuministro != null) @this.CodigoSuministro = @this.codigoSuministro;
                if (!skipDefaults || @this.direccion != null) @this.Direccion = @this.direccion;
                if (!skipDefaults || @this.estadoUltimaFactura != null) @this.EstadoUltimaFactura = @this.estadoUltimaFactura;
                if (!skipDefaults || @this.nombreCuenta != null) @this.NombreCuenta = @this.nombreCuenta;
                if (!skipDefaults || @this.numeroMedidor != null) @this.NumeroMedidor = @this.numeroMedidor;
                if (!skipDefaults || @this.tipoMedidor != null) @this.TipoMedidor = @this.tipoMedidor;
                if (!skipDefaults || @this.username != null) @this.Username = @this.username;
                if (!skipDefaults || @this.tarifa != null) @this.Tarifa = @this.tarifa;
                // A related object is added to the Realm first, honouring update, so the link
                // assigned next points at a managed object. The link is assigned even when null,
                // clearing any stored link.
                if (@this.supplyDetail != null) @this.Realm.Add(@this.supplyDetail, update);
                // For example, if supplyDetail is null, nothing is added and SupplyDetail is set
                // to null. The next line does the same check for supplyGeneralData independently.
                @this.SupplyDetail = @this.supplyDetail;
                if (@this.supplyGeneralData != null) @this.Realm.Add(@this.supplyGeneralData, update);
                @this.SupplyGeneralData = @this.supplyGeneralData;
                if (@this.supplyGeneralDataBR != null) @this.Realm.Add(@this.supplyGeneralDataBR, update);
                @this.SupplyGeneralDataBR = @this.supplyGeneralDataBR;
                if (@this.supplyGeneralDataPE != null) @this.Realm.Add(@this.supplyGeneralDataPE, update);
                // The PE object goes through the same add-then-link step under the key
                // "SupplyGeneralDataPE".
                @this.SupplyGeneralDataPE = @this.supplyGeneralDataPE;
                if (@this.supplyGeneralDataBR_RIO != null) @this.Realm.Add(@this.supplyGeneralDataBR_RIO, update);
                @this.SupplyGeneralDataBR_RIO = @this.supplyGeneralDataBR_RIO;
                if (@this.supplyGeneralDataBR_CEARA != null) @this.Realm.Add(@this.supplyGeneralDataBR_CEARA, update);
                @this.SupplyGeneralDataBR_CEARA = @this.supplyGeneralDataBR_CEARA;
                if (@this.supplyInfo != null) @this.Realm.Add(@this.supplyInfo, update);
                @this.SupplyInfo = @this.supplyInfo;
                // The debts response object is added, then linked through the lowercase
                // debtsResponse property.
                if (@this.debtsResponseValue != null) @this.Realm.Add(@this.debtsResponseValue, update);
                @this.debtsResponse = @this.debtsResponseValue;
                // The cached list is taken out and the field cleared before reading Debts, so the
                // getter fetches the managed list rather than returning the unmanaged one; the
                // saved items are then copied into it. Clearing after the read would make
                // PopulateCollection copy the list into itself.
                var debts = @this.debts;
                @this.debts = null;
                // The update and skipDefaults flags are passed on, so items inside the list follow
                // the same overwrite rules as this object.
                debts.PopulateCollection(@this.Debts, update, skipDefaults);
                // Same take, clear and populate order as Debts, for each remaining list.
                var listHistoricalInvoices = @this.listHistoricalInvoices;
                @this.listHistoricalInvoices = null;
                // Each list uses its own local variable, so one list's items never go into
                // another's managed list.
                listHistoricalInvoices.PopulateCollection(@this.ListHistoricalInvoices, update, skipDefaults);
                var listHistoricalInvoicesFaro = @this.listHistoricalInvoicesFaro;
                @this.listHistoricalInvoicesFaro = null;
                listHistoricalInvoicesFaro.PopulateCollection(@this.ListHistoricalInvoicesFaro, update, skipDefaults);
                var listInvoices = @this.listInvoices;
                @this.listInvoices = null;
                // The invoice entries are copied into the managed ListInvoices obtained by the
                // getter after the field was set to null.
                listInvoices.PopulateCollection(@this.ListInvoices, update, skipDefaults);
                var listHistoricalPayment = @this.listHistoricalPayment;
                @this.listHistoricalPayment = null;
                listHistoricalPayment.PopulateCollection(@this.ListHistoricalPayment, update, skipDefaults);
                var historicalConsumptions = @this.historicalConsumptions;
                @this.historicalConsumptions = null;
                // The order of the lists does not matter: each take, clear and populate step
                // touches only its own field.
                historicalConsumptions.PopulateCollection(@this.HistoricalConsumptions, update, skipDefaults);
                var historicalConsumptionsFaro = @this.historicalConsumptionsFaro;
                @this.historicalConsumptionsFaro = null;
                historicalConsumptionsFaro.PopulateCollection(@this.HistoricalConsumptionsFaro, update, skipDefaults);
                var supplyGeneralDataFaro = @this.supplyGeneralDataFaro;
                @this.supplyGeneralDataFaro = null;
                // The Faro general-data entries go into the managed list bound under
                // "SupplyGeneralDataFaro".
                supplyGeneralDataFaro.PopulateCollection(@this.SupplyGeneralDataFaro, update, skipDefaults);
                var historicalConsumptionsBR_RIO = @this.historicalConsumptionsBR_RIO;
                @this.historicalConsumptionsBR_RIO = null;
                historicalConsumptionsBR_RIO.PopulateCollection(@this.HistoricalConsumptionsBR_RIO, update, skipDefaults);
                var historicalConsumptionsBR_CEARA = @this.historicalConsumptionsBR_CEARA;
                @this.historicalConsumptionsBR_CEARA = null;
                // After this line every list field has been reset, so each getter's next read
                // binds to the stored list.
                historicalConsumptionsBR_CEARA.PopulateCollection(@this.HistoricalConsumptionsBR_CEARA, update, skipDefaults);
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                // Every instance is reported as having no primary key: value is set to
                // RealmValue.Null and false is returned.
                value = RealmValue.Null;
                return false;
            }
            /// <summary>
            /// Realm creates the helper through the Woven attribute, so the constructor is
            /// preserved from linker removal.
            /// </summary>
            [Preserve]
            public RealmHelper() { }
        }
    }
}
