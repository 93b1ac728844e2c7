/*
 * Shapes a weekly consumption reply whose body holds a result code, a description and a list of
 * Day entries. Day is a Realm object: each property uses its own backing field until the object is
 * managed, and the Realm store after that. Its nested RealmHelper creates instances, and
 * CopyToRealm pushes the field values into the store once the object is managed. The body and
 * outer response are plain classes and are not stored themselves.
 */
using System.Collections.Generic;
using PropertyChanged;
using Realms;

namespace Data.models.Response.SmartMeter.WeeklyConsumption
{
    /// <summary>
    /// Preserve with AllMembers keeps the linker from stripping members, since the properties are
    /// reached by name strings at run time.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Realms.Woven(typeof(Day.RealmHelper))] public class Day : Realms.RealmObject
    {
        private float consumo;
        /// <summary>
        /// DoNotNotify tells the PropertyChanged library not to add its own notification; the
        /// setter raises one itself, on the unmanaged path only.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public float Consumo
        {
            get => IsManaged ? (float)GetValue("Consumo") : this.consumo;
            set
            {
                // An unmanaged object keeps the value in the field and notifies listeners; a
                // managed one hands it to SetValue under the same name the getter reads.
                if (!IsManaged)
                {
                    this.consumo = value;
                    RaisePropertyChanged("Consumo");
                }
                else
                {
                    SetValue("Consumo", value);
                }
            }
        }

        private string dia;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string Dia
        {
            get => IsManaged ? (string)GetValue("Dia") : this.dia;
            set
            {
                if (!IsManaged)
                {
                    this.dia = value;
                    RaisePropertyChanged("Dia");
                }
                else
                {
                    SetValue("Dia", value);
                }
            }
        }

        private string nombreDia;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string NombreDia
        {
            get => IsManaged ? (string)GetValue("NombreDia") : this.nombreDia;
            set
            {
                if (!IsManaged)
                {
                    this.nombreDia = value;
                    RaisePropertyChanged("NombreDia");
                }
                else
                {
                    SetValue("NombreDia", value);
                }
            }
        }

        private string pedido;
        [DoNotNotify]
        [Preserve]
        [Realms.WovenProperty]
        public string Pedido
        {
            get => IsManaged ? (string)GetValue("Pedido") : this.pedido;
            set
            {
                if (!IsManaged)
                {
                    this.pedido = value;
                    RaisePropertyChanged("Pedido");
                }
                else
                {
                    SetValue("Pedido", value);
                }
            }
        }

        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new Day();

            public ManagedAccessor CreateAccessor() => default;
            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                var typedInstance = (Day)instance;
                // When skipDefaults is true, fields still at their default are not written: a
                // consumo of 0 or a null dia leaves the stored value untouched. Each assignment
                // goes through the property, so it reaches the store only because IsManaged is
                // already true here.
                if (!skipDefaults || typedInstance.consumo != default)
                {
                    typedInstance.Consumo = typedInstance.consumo;
                }

                if (!skipDefaults || typedInstance.dia != default)
                {
                    typedInstance.Dia = typedInstance.dia;
                }

                if (!skipDefaults || typedInstance.nombreDia != default)
                {
                    typedInstance.NombreDia = typedInstance.nombreDia;
                }

                if (!skipDefaults || typedInstance.pedido != default)
                {
                    typedInstance.Pedido = typedInstance.pedido;
                }
            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                // Day has no primary key, so this reports Null and returns false.
                value = RealmValue.Null;
                return false;
            }
        }
    }
    public class GetWeeklyConsumptionsBodyResponse
    {
        public string CodigoResultado { get; set; }
        public string description { get; set; }
        public List<Day> Dias { get; set; }
    }

    public class GetWeeklyConsumptionsResponse
    {
        public Header Header { get; set; }
        public GetWeeklyConsumptionsBodyResponse Body { get; set; }
    }
}
