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
        private string cfv;
        private string cfw;
        private string cfx;
        private string cfy;
        private string cfz;
        private string cga;
        private string cgb;
        private string cgc;
        private string cgd;
        private string cge;
        private SupplyDetailBody cgf;
        private SupplyGeneralDataBody cgg;
        private SupplyGeneralDataBodyBRGoias cgh;
        private Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.SupplyGeneralDataBodyPE cgi;
        private SupplyGeneralDataBodyBR_RIO cgj;
        private SupplyGeneralDataBodyBR_CEARA cgk;
        private SupplyInfoBody cgl;
        private IList<Deuda> cgm;
        private DebtsResponse cgn;
        private IList<HistoricalInvoices> cgo;
        private IList<HistoricalInvoicesFaro> cgp;
        private IList<GetHistoricalInvoicesListaFactura> cgq;
        private IList<HistoricalPayments> cgr;
        private IList<HistoricalConsumptions> cgs;
        private IList<HistoricalConsumptionsFaro> cgt;
        private IList<ListaInformacionSuministroFaro> cgu;
        private IList<HistoricalConsumptionsBR_RIO> cgv;
        private IList<HistoricalConsumptionsBR_CEARA> cgw;

        /// <summary>
        /// Unmanaged writes raise change notification by hand because DoNotNotify keeps the Fody
        /// weaver from injecting its own; managed writes go through SetValue and Realm's own
        /// notification.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public string Alias
        {
            get => IsManaged ? (string)GetValue("Alias") : this.cfv;
            set
            {
                if (!IsManaged) { this.cfv = value; RaisePropertyChanged("Alias"); }
                else SetValue("Alias", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string CodigoMunicipio
        {
            get => IsManaged ? (string)GetValue("CodigoMunicipio") : this.cfw;
            set
            {
                if (!IsManaged) { this.cfw = value; RaisePropertyChanged("CodigoMunicipio"); }
                else SetValue("CodigoMunicipio", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string CodigoSuministro
        {
            get => IsManaged ? (string)GetValue("CodigoSuministro") : this.cfx;
            set
            {
                if (!IsManaged) { this.cfx = value; RaisePropertyChanged("CodigoSuministro"); }
                else SetValue("CodigoSuministro", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string Direccion
        {
            get => IsManaged ? (string)GetValue("Direccion") : this.cfy;
            set
            {
                if (!IsManaged) { this.cfy = value; RaisePropertyChanged("Direccion"); }
                else SetValue("Direccion", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string EstadoUltimaFactura
        {
            get => IsManaged ? (string)GetValue("EstadoUltimaFactura") : this.cfz;
            set
            {
                if (!IsManaged) { this.cfz = value; RaisePropertyChanged("EstadoUltimaFactura"); }
                else SetValue("EstadoUltimaFactura", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string NombreCuenta
        {
            get => IsManaged ? (string)GetValue("NombreCuenta") : this.cga;
            set
            {
                if (!IsManaged) { this.cga = value; RaisePropertyChanged("NombreCuenta"); }
                else SetValue("NombreCuenta", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string NumeroMedidor
        {
            get => IsManaged ? (string)GetValue("NumeroMedidor") : this.cgb;
            set
            {
                if (!IsManaged) { this.cgb = value; RaisePropertyChanged("NumeroMedidor"); }
                else SetValue("NumeroMedidor", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string TipoMedidor
        {
            get => IsManaged ? (string)GetValue("TipoMedidor") : this.cgc;
            set
            {
                if (!IsManaged) { this.cgc = value; RaisePropertyChanged("TipoMedidor"); }
                else SetValue("TipoMedidor", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string Username
        {
            get => IsManaged ? (string)GetValue("Username") : this.cgd;
            set
            {
                if (!IsManaged) { this.cgd = value; RaisePropertyChanged("Username"); }
                else SetValue("Username", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public string Tarifa
        {
            get => IsManaged ? (string)GetValue("Tarifa") : this.cge;
            set
            {
                if (!IsManaged) { this.cge = value; RaisePropertyChanged("Tarifa"); }
                else SetValue("Tarifa", value);
            }
        }
        /// <summary>
        /// Related objects follow the same managed and unmanaged split. Assigning an unmanaged
        /// object here keeps only the reference until the parent is copied into a Realm.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public SupplyDetailBody SupplyDetail
        {
            get => IsManaged ? (SupplyDetailBody)GetValue("SupplyDetail") : this.cgf;
            set
            {
                if (!IsManaged) { this.cgf = value; RaisePropertyChanged("SupplyDetail"); }
                else SetValue("SupplyDetail", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBody SupplyGeneralData
        {
            get => IsManaged ? (SupplyGeneralDataBody)GetValue("SupplyGeneralData") : this.cgg;
            set
            {
                if (!IsManaged) { this.cgg = value; RaisePropertyChanged("SupplyGeneralData"); }
                else SetValue("SupplyGeneralData", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBodyBRGoias SupplyGeneralDataBR
        {
            get => IsManaged ? (SupplyGeneralDataBodyBRGoias)GetValue("SupplyGeneralDataBR") : this.cgh;
            set
            {
                if (!IsManaged) { this.cgh = value; RaisePropertyChanged("SupplyGeneralDataBR"); }
                else SetValue("SupplyGeneralDataBR", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.SupplyGeneralDataBodyPE SupplyGeneralDataPE
        {
            get => IsManaged ? (Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.SupplyGeneralDataBodyPE)GetValue("SupplyGeneralDataPE") : this.cgi;
            set
            {
                if (!IsManaged) { this.cgi = value; RaisePropertyChanged("SupplyGeneralDataPE"); }
                else SetValue("SupplyGeneralDataPE", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBodyBR_RIO SupplyGeneralDataBR_RIO
        {
            get => IsManaged ? (SupplyGeneralDataBodyBR_RIO)GetValue("SupplyGeneralDataBR_RIO") : this.cgj;
            set
            {
                if (!IsManaged) { this.cgj = value; RaisePropertyChanged("SupplyGeneralDataBR_RIO"); }
                else SetValue("SupplyGeneralDataBR_RIO", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyGeneralDataBodyBR_CEARA SupplyGeneralDataBR_CEARA
        {
            get => IsManaged ? (SupplyGeneralDataBodyBR_CEARA)GetValue("SupplyGeneralDataBR_CEARA") : this.cgk;
            set
            {
                if (!IsManaged) { this.cgk = value; RaisePropertyChanged("SupplyGeneralDataBR_CEARA"); }
                else SetValue("SupplyGeneralDataBR_CEARA", value);
            }
        }
        [DoNotNotify,Preserve,WovenProperty] public SupplyInfoBody SupplyInfo
        {
            get => IsManaged ? (SupplyInfoBody)GetValue("SupplyInfo") : this.cgl;
            set
            {
                if (!IsManaged) { this.cgl = value; RaisePropertyChanged("SupplyInfo"); }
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
                if (this.cgm == null)
                {
                    this.cgm = this.GetListValue<Deuda>("Debts");
                }
                return this.cgm;
            }
        } 
        /// <summary>
        /// The lowercase name is the stored property name, so renaming it changes the schema key
        /// passed to GetValue and SetValue.
        /// </summary>
        [DoNotNotify,Preserve,WovenProperty] public DebtsResponse debtsResponse
        {
            get => IsManaged ? (DebtsResponse)GetValue("debtsResponse") : this.cgn;
            set
            {
                if (!IsManaged) { this.cgn = value; RaisePropertyChanged("debtsResponse"); }
                else SetValue("debtsResponse", value);
            }
        }
        [Preserve,WovenProperty]
        public IList<HistoricalInvoices> ListHistoricalInvoices 
        {
            get
            {
                if (this.cgo == null)
                {
                    this.cgo = this.GetListValue<HistoricalInvoices>("ListHistoricalInvoices");
                }
                return this.cgo;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalInvoicesFaro> ListHistoricalInvoicesFaro 
        {
            get
            {
                if (this.cgp == null)
                {
                    this.cgp = this.GetListValue<HistoricalInvoicesFaro>("ListHistoricalInvoicesFaro");
                }
                return this.cgp;
            }
        } 
        [Preserve,WovenProperty]
        public IList<GetHistoricalInvoicesListaFactura> ListInvoices 
        {
            get
            {
                if (this.cgq == null)
                {
                    this.cgq = this.GetListValue<GetHistoricalInvoicesListaFactura>("ListInvoices");
                }
                return this.cgq;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalPayments> ListHistoricalPayment 
        {
            get
            {
                if (this.cgr == null)
                {
                    this.cgr = this.GetListValue<HistoricalPayments>("ListHistoricalPayment");
                }
                return this.cgr;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptions> HistoricalConsumptions 
        {
            get
            {
                if (this.cgs == null)
                {
                    this.cgs = this.GetListValue<HistoricalConsumptions>("HistoricalConsumptions");
                }
                return this.cgs;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptionsFaro> HistoricalConsumptionsFaro 
        {
            get
            {
                if (this.cgt == null)
                {
                    this.cgt = this.GetListValue<HistoricalConsumptionsFaro>("HistoricalConsumptionsFaro");
                }
                return this.cgt;
            }
        } 
        [Preserve,WovenProperty]
        public IList<ListaInformacionSuministroFaro> SupplyGeneralDataFaro 
        {
            get
            {
                if (this.cgu == null)
                {
                    this.cgu = this.GetListValue<ListaInformacionSuministroFaro>("SupplyGeneralDataFaro");
                }
                return this.cgu;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptionsBR_RIO> HistoricalConsumptionsBR_RIO 
        {
            get
            {
                if (this.cgv == null)
                {
                    this.cgv = this.GetListValue<HistoricalConsumptionsBR_RIO>("HistoricalConsumptionsBR_RIO");
                }
                return this.cgv;
            }
        } 
        [Preserve,WovenProperty]
        public IList<HistoricalConsumptionsBR_CEARA> HistoricalConsumptionsBR_CEARA 
        {
            get
            {
                if (this.cgw == null)
                {
                    this.cgw = this.GetListValue<HistoricalConsumptionsBR_CEARA>("HistoricalConsumptionsBR_CEARA");
                }
                return this.cgw;
            }
        }
        [Preserve]
        public ListaSuministro() { }
        /// <summary>
        /// Helper that Realm uses to build instances and to copy an unmanaged object into a Realm.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new ListaSuministro();
            /// <summary>
            /// No specialised accessor is supplied, so the base accessor is used.
            /// </summary>
            public ManagedAccessor CreateAccessor() => null;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                var @this = (ListaSuministro)instance;
                // With skipDefaults set, null fields are skipped so existing stored values are not
                // overwritten with null; otherwise every field is written, nulls included.
                if (!skipDefaults || @this.cfv != null) @this.Alias = @this.cfv;
                if (!skipDefaults || @this.cfw != null) @this.CodigoMunicipio = @this.cfw;
                if (!skipDefaults || @this.cfx != null) @this.CodigoSuministro = @this.cfx;
                if (!skipDefaults || @this.cfy != null) @this.Direccion = @this.cfy;
                if (!skipDefaults || @this.cfz != null) @this.EstadoUltimaFactura = @this.cfz;
                if (!skipDefaults || @this.cga != null) @this.NombreCuenta = @this.cga;
                if (!skipDefaults || @this.cgb != null) @this.NumeroMedidor = @this.cgb;
                if (!skipDefaults || @this.cgc != null) @this.TipoMedidor = @this.cgc;
                if (!skipDefaults || @this.cgd != null) @this.Username = @this.cgd;
                if (!skipDefaults || @this.cge != null) @this.Tarifa = @this.cge;
                // A related object is added to the Realm first, honouring update, so the link
                // assigned next points at a managed object. The link is assigned even when null,
                // clearing any stored link.
                if (@this.cgf != null) @this.Realm.Add(@this.cgf, update);
                @this.SupplyDetail = @this.cgf;
                if (@this.cgg != null) @this.Realm.Add(@this.cgg, update);
                @this.SupplyGeneralData = @this.cgg;
                if (@this.cgh != null) @this.Realm.Add(@this.cgh, update);
                @this.SupplyGeneralDataBR = @this.cgh;
                if (@this.cgi != null) @this.Realm.Add(@this.cgi, update);
                @this.SupplyGeneralDataPE = @this.cgi;
                if (@this.cgj != null) @this.Realm.Add(@this.cgj, update);
                @this.SupplyGeneralDataBR_RIO = @this.cgj;
                if (@this.cgk != null) @this.Realm.Add(@this.cgk, update);
                @this.SupplyGeneralDataBR_CEARA = @this.cgk;
                if (@this.cgl != null) @this.Realm.Add(@this.cgl, update);
                @this.SupplyInfo = @this.cgl;
                if (@this.cgn != null) @this.Realm.Add(@this.cgn, update);
                @this.debtsResponse = @this.cgn;
                // The cached list is taken out and the field cleared before reading Debts, so the
                // getter fetches the managed list rather than returning the unmanaged one; the
                // saved items are then copied into it. Clearing after the read would make
                // PopulateCollection copy the list into itself.
                var cgm = @this.cgm;
                @this.cgm = null;
                cgm.PopulateCollection(@this.Debts, update, skipDefaults);
                // Same take, clear and populate order as Debts, for each remaining list.
                var cgo = @this.cgo;
                @this.cgo = null;
                cgo.PopulateCollection(@this.ListHistoricalInvoices, update, skipDefaults);
                var cgp = @this.cgp;
                @this.cgp = null;
                cgp.PopulateCollection(@this.ListHistoricalInvoicesFaro, update, skipDefaults);
                var cgq = @this.cgq;
                @this.cgq = null;
                cgq.PopulateCollection(@this.ListInvoices, update, skipDefaults);
                var cgr = @this.cgr;
                @this.cgr = null;
                cgr.PopulateCollection(@this.ListHistoricalPayment, update, skipDefaults);
                var cgs = @this.cgs;
                @this.cgs = null;
                cgs.PopulateCollection(@this.HistoricalConsumptions, update, skipDefaults);
                var cgt = @this.cgt;
                @this.cgt = null;
                cgt.PopulateCollection(@this.HistoricalConsumptionsFaro, update, skipDefaults);
                var cgu = @this.cgu;
                @this.cgu = null;
                cgu.PopulateCollection(@this.SupplyGeneralDataFaro, update, skipDefaults);
                var cgv = @this.cgv;
                @this.cgv = null;
                cgv.PopulateCollection(@this.HistoricalConsumptionsBR_RIO, update, skipDefaults);
                var cgw = @this.cgw;
                @this.cgw = null;
                cgw.PopulateCollection(@this.HistoricalConsumptionsBR_CEARA, update, skipDefaults);
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                value = RealmValue.Null;
                return false;
            }
            [Preserve]
            public RealmHelper() { }
        }
    }
}
