/*
 * Stores one historical consumption row as a Realm object whose values are all strings. Each
 * property reads and writes its private backing field while IsManaged is false, raising its own
 * change notification. Once IsManaged is true, the property switches to the Realm's GetValue and
 * SetValue, keyed by name. The nested RealmHelper gives Realm blank instances and, in CopyToRealm,
 * sends the backing-field values through those same setters. The helper never supplies a primary
 * key.
 */
namespace Data.models.Response.Consumption.Retrieve
{
    /// <summary>
    /// PreserveAttribute(true, false) asks the linker to keep every member of the class
    /// unconditionally. WovenAttribute names the nested RealmHelper as the helper for this type.
    /// </summary>
    [Realms.PreserveAttribute(true, false)]
    [Realms.WovenAttribute(typeof(GetHistoricalConsumptionsListaBR_RIO.RealmHelper))]
    public class GetHistoricalConsumptionsListaBR_RIO : Realms.RealmObject
    {
        /// <summary>
        /// These backing fields hold the values of an unmanaged object. Once IsManaged is true, the
        /// getters stop reading them, but CopyToRealm still reads them to fill in the stored
        /// object. Every field starts as null, and CopyToRealm treats null as a default it may
        /// skip.
        /// </summary>
        private string numeroFactura;
        private string lecturaActual;
        private string tarifaBlanca;
        private string tarifa;
        private string fechaLectura;
        private string dia;
        private string mes;
        private string anio;
        private string tipoConsumo;
        private string consumoEnergia;
        private string consumoEnergiaForaPonta;
        private string consumoEnergiaPonta;
        private string consumoEnergiaHorarioReservado;
        private string lecturaForaPonta;
        private string consumoAtivo;
        private string consumoAtivoHP;
        private string consumoAtivoHR;
        private string consumoAtivoI;
        private string lecturaHoraPonta;
        private string lecturaHorarioReservado;
        private string lecturaIntermediaria;

        /// <summary>
        /// DoNotNotify keeps the PropertyChanged weaver from adding its own notifications, because
        /// the unmanaged setter path already raises one by hand.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string NumeroFactura
        {
            get
            {
                // IsManaged is checked on every access, not cached. After the object is added to a
                // Realm, the getter returns the stored value and no longer reads numeroFactura.
                if (IsManaged)
                    return ((string)(this.GetValue("NumeroFactura")));
                return this.numeroFactura;
            }
            set
            {
                // The managed branch writes through SetValue under the property's exact name and
                // raises nothing itself. The string must stay equal to the persisted property
                // name.
                if (IsManaged)
                    this.SetValue("NumeroFactura", value);
                else
                {
                    this.numeroFactura = value;
                    // The notification is raised after the field changes and without any equality
                    // check, so assigning the same value again still notifies listeners.
                    this.RaisePropertyChanged("NumeroFactura");
                }
            }
        }

        /// <summary>
        /// This follows the same pattern as NumeroFactura. A value set before the object is added
        /// lives only in lecturaActual until CopyToRealm writes it through this setter.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string LecturaActual
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("LecturaActual")));
                return this.lecturaActual;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("LecturaActual", value);
                else
                {
                    this.lecturaActual = value;
                    this.RaisePropertyChanged("LecturaActual");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string TarifaBlanca
        {
            get
            {
                // Example: on an unmanaged instance, setting TarifaBlanca = "x" and then reading
                // it returns "x" from tarifaBlanca. After the object becomes managed, the same
                // read goes to GetValue("TarifaBlanca") instead.
                if (IsManaged)
                    return ((string)(this.GetValue("TarifaBlanca")));
                return this.tarifaBlanca;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("TarifaBlanca", value);
                else
                {
                    this.tarifaBlanca = value;
                    this.RaisePropertyChanged("TarifaBlanca");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string Tarifa
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("Tarifa")));
                return this.tarifa;
            }
            set
            {
                // Null is accepted on both paths. When skipDefaults is true, CopyToRealm treats a
                // null tarifa as a default and skips it.
                if (IsManaged)
                    this.SetValue("Tarifa", value);
                else
                {
                    this.tarifa = value;
                    this.RaisePropertyChanged("Tarifa");
                }
            }
        }

        /// <summary>
        /// FechaLectura is held as a plain string, so no date parsing or format check happens on
        /// either path.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string FechaLectura
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("FechaLectura")));
                return this.fechaLectura;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("FechaLectura", value);
                else
                {
                    this.fechaLectura = value;
                    this.RaisePropertyChanged("FechaLectura");
                }
            }
        }

        /// <summary>
        /// Dia, Mes and Anio are separate strings, and nothing in this class keeps them consistent
        /// with one another or with FechaLectura.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string Dia
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("Dia")));
                return this.dia;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("Dia", value);
                else
                {
                    this.dia = value;
                    this.RaisePropertyChanged("Dia");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string Mes
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("Mes")));
                return this.mes;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("Mes", value);
                else
                {
                    this.mes = value;
                    this.RaisePropertyChanged("Mes");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string Anio
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("Anio")));
                return this.anio;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("Anio", value);
                else
                {
                    this.anio = value;
                    this.RaisePropertyChanged("Anio");
                }
            }
        }

        /// <summary>
        /// Any string is accepted, since the class defines no fixed set of values for this
        /// property.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string TipoConsumo
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("TipoConsumo")));
                return this.tipoConsumo;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("TipoConsumo", value);
                else
                {
                    this.tipoConsumo = value;
                    this.RaisePropertyChanged("TipoConsumo");
                }
            }
        }

        /// <summary>
        /// Amounts are kept as text, so any arithmetic needs parsing by the caller, and an empty
        /// string is stored as it is.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoEnergia
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoEnergia")));
                return this.consumoEnergia;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoEnergia", value);
                else
                {
                    this.consumoEnergia = value;
                    this.RaisePropertyChanged("ConsumoEnergia");
                }
            }
        }

        /// <summary>
        /// The split consumption properties are independent fields, and none is derived from
        /// ConsumoEnergia. A total and its parts may therefore disagree, and nothing here checks
        /// their sum.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoEnergiaForaPonta
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoEnergiaForaPonta")));
                return this.consumoEnergiaForaPonta;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoEnergiaForaPonta", value);
                else
                {
                    this.consumoEnergiaForaPonta = value;
                    this.RaisePropertyChanged("ConsumoEnergiaForaPonta");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoEnergiaPonta
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoEnergiaPonta")));
                return this.consumoEnergiaPonta;
            }
            set
            {
                // The managed branch skips the manual RaisePropertyChanged call that the unmanaged
                // branch makes.
                if (IsManaged)
                    this.SetValue("ConsumoEnergiaPonta", value);
                else
                {
                    this.consumoEnergiaPonta = value;
                    this.RaisePropertyChanged("ConsumoEnergiaPonta");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoEnergiaHorarioReservado
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoEnergiaHorarioReservado")));
                return this.consumoEnergiaHorarioReservado;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoEnergiaHorarioReservado", value);
                else
                {
                    this.consumoEnergiaHorarioReservado = value;
                    this.RaisePropertyChanged("ConsumoEnergiaHorarioReservado");
                }
            }
        }

        /// <summary>
        /// The reading properties use the same switch between the backing field and the Realm, with
        /// no link to the consumption values.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string LecturaForaPonta
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("LecturaForaPonta")));
                return this.lecturaForaPonta;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("LecturaForaPonta", value);
                else
                {
                    this.lecturaForaPonta = value;
                    this.RaisePropertyChanged("LecturaForaPonta");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoAtivo
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoAtivo")));
                return this.consumoAtivo;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoAtivo", value);
                else
                {
                    this.consumoAtivo = value;
                    this.RaisePropertyChanged("ConsumoAtivo");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoAtivoHP
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoAtivoHP")));
                return this.consumoAtivoHP;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoAtivoHP", value);
                else
                {
                    this.consumoAtivoHP = value;
                    this.RaisePropertyChanged("ConsumoAtivoHP");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoAtivoHR
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoAtivoHR")));
                return this.consumoAtivoHR;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoAtivoHR", value);
                else
                {
                    this.consumoAtivoHR = value;
                    this.RaisePropertyChanged("ConsumoAtivoHR");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string ConsumoAtivoI
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("ConsumoAtivoI")));
                return this.consumoAtivoI;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("ConsumoAtivoI", value);
                else
                {
                    this.consumoAtivoI = value;
                    this.RaisePropertyChanged("ConsumoAtivoI");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string LecturaHoraPonta
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("LecturaHoraPonta")));
                return this.lecturaHoraPonta;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("LecturaHoraPonta", value);
                else
                {
                    this.lecturaHoraPonta = value;
                    this.RaisePropertyChanged("LecturaHoraPonta");
                }
            }
        }

        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string LecturaHorarioReservado
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("LecturaHorarioReservado")));
                return this.lecturaHorarioReservado;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("LecturaHorarioReservado", value);
                else
                {
                    this.lecturaHorarioReservado = value;
                    this.RaisePropertyChanged("LecturaHorarioReservado");
                }
            }
        }

        /// <summary>
        /// This is the last persisted property, and CopyToRealm copies it last. Every property
        /// listed here also needs its own check in CopyToRealm.
        /// </summary>
        [PropertyChanged.DoNotNotify]
        [Realms.PreserveAttribute()]
        [Realms.WovenPropertyAttribute()]
        public string LecturaIntermediaria
        {
            get
            {
                if (IsManaged)
                    return ((string)(this.GetValue("LecturaIntermediaria")));
                return this.lecturaIntermediaria;
            }
            set
            {
                if (IsManaged)
                    this.SetValue("LecturaIntermediaria", value);
                else
                {
                    this.lecturaIntermediaria = value;
                    this.RaisePropertyChanged("LecturaIntermediaria");
                }
            }
        }

        /// <summary>
        /// The constructor is parameterless and empty, so a new instance starts unmanaged with
        /// every field null. RealmHelper.CreateInstance calls it.
        /// </summary>
        [Realms.PreserveAttribute()]
        public GetHistoricalConsumptionsListaBR_RIO()
        {
        }

        /// <summary>
        /// This is the helper named by WovenAttribute, and it holds the type-specific operations
        /// for creating, copying and keying this class.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            /// <summary>
            /// It returns a blank unmanaged instance built through the parameterless constructor,
            /// with every field null.
            /// </summary>
            public global::Realms.IRealmObjectBase CreateInstance()
            {
                return new GetHistoricalConsumptionsListaBR_RIO();
            }

            public Realms.ManagedAccessor CreateAccessor()
            {
                return null;
            }

            /// <summary>
            /// CopyToRealm assigns each property of the instance from that instance's own backing
            /// field. The setters write to the database only when IsManaged is already true.
            /// Otherwise, each assignment just stores the field again and raises a notification.
            /// </summary>
            [Realms.PreserveAttribute()]
            public void CopyToRealm(global::Realms.IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                var obj = ((GetHistoricalConsumptionsListaBR_RIO)(instance));
                // With skipDefaults false, every property is written, nulls included. With
                // skipDefaults true, a null field is skipped. Example: numeroFactura = null and
                // skipDefaults = true gives false || false, so NumeroFactura is not assigned and
                // keeps whatever value it already had.
                if (!skipDefaults || (obj.numeroFactura != null))
                    obj.NumeroFactura = obj.numeroFactura;
                if (!skipDefaults || (obj.lecturaActual != null))
                    obj.LecturaActual = obj.lecturaActual;
                if (!skipDefaults || (obj.tarifaBlanca != null))
                    obj.TarifaBlanca = obj.tarifaBlanca;
                if (!skipDefaults || (obj.tarifa != null))
                    obj.Tarifa = obj.tarifa;
                if (!skipDefaults || (obj.fechaLectura != null))
                    obj.FechaLectura = obj.fechaLectura;
                // Each block stands on its own, so the order in which properties are copied
                // carries no meaning.
                if (!skipDefaults || (obj.dia != null))
                    obj.Dia = obj.dia;
                if (!skipDefaults || (obj.mes != null))
                    obj.Mes = obj.mes;
                if (!skipDefaults || (obj.anio != null))
                    obj.Anio = obj.anio;
                if (!skipDefaults || (obj.tipoConsumo != null))
                    obj.TipoConsumo = obj.tipoConsumo;
                if (!skipDefaults || (obj.consumoEnergia != null))
                    obj.ConsumoEnergia = obj.consumoEnergia;
                if (!skipDefaults || (obj.consumoEnergiaForaPonta != null))
                    obj.ConsumoEnergiaForaPonta = obj.consumoEnergiaForaPonta;
                if (!skipDefaults || (obj.consumoEnergiaPonta != null))
                    obj.ConsumoEnergiaPonta = obj.consumoEnergiaPonta;
                if (!skipDefaults || (obj.consumoEnergiaHorarioReservado != null))
                    obj.ConsumoEnergiaHorarioReservado = obj.consumoEnergiaHorarioReservado;
                if (!skipDefaults || (obj.lecturaForaPonta != null))
                    obj.LecturaForaPonta = obj.lecturaForaPonta;
                if (!skipDefaults || (obj.consumoAtivo != null))
                    obj.ConsumoAtivo = obj.consumoAtivo;
                if (!skipDefaults || (obj.consumoAtivoHP != null))
                    obj.ConsumoAtivoHP = obj.consumoAtivoHP;
                if (!skipDefaults || (obj.consumoAtivoHR != null))
                    obj.ConsumoAtivoHR = obj.consumoAtivoHR;
                if (!skipDefaults || (obj.consumoAtivoI != null))
                    obj.ConsumoAtivoI = obj.consumoAtivoI;
                if (!skipDefaults || (obj.lecturaHoraPonta != null))
                    obj.LecturaHoraPonta = obj.lecturaHoraPonta;
                if (!skipDefaults || (obj.lecturaHorarioReservado != null))
                    obj.LecturaHorarioReservado = obj.lecturaHorarioReservado;
                // If a persisted property gets no matching check here, its unmanaged value is
                // never copied when the object is added.
                if (!skipDefaults || (obj.lecturaIntermediaria != null))
                    obj.LecturaIntermediaria = obj.lecturaIntermediaria;
            }

            /// <summary>
            /// It reports no primary key for any instance. The out parameter is set to
            /// RealmValue.Null because it must be assigned, and the method returns false.
            /// </summary>
            [Realms.PreserveAttribute()]
            public bool TryGetPrimaryKeyValue(global::Realms.IRealmObjectBase instance, out global::Realms.RealmValue value)
            {
                value = Realms.RealmValue.Null;
                return false;
            }

            /// <summary>
            /// Preserve keeps this parameterless helper constructor, even though no code here calls
            /// it.
            /// </summary>
            [Realms.PreserveAttribute()]
            public RealmHelper()
            {
            }
        }
    }
}
