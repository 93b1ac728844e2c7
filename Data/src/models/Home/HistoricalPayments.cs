/*
 * Stores a year string with a list of payment entries as a Realm object. While unmanaged, Year
 * uses its private field and raises change notifications; once managed, Year is read and written
 * through the Realm accessor by property name. The nested helper creates instances and, when the
 * object is copied into a realm, moves the field values into the managed properties.
 */
using Realms;
using System.Collections.Generic;
using Data.models.Response.Payment.Retrieve;

namespace Data.models.Home
{
    [Preserve(true, false)]
    [Woven(typeof(HistoricalPayments.RealmHelper))]
    public class HistoricalPayments : RealmObject
    {
        private string year;
        private IList<GetHistoricalPaymentsListaPagos> listPayments;

        [Preserve]
        [PropertyChanged.DoNotNotify]
        [WovenProperty]
        public string Year {
            get
            {
                if (IsManaged)
                {
                    return (string)GetValue("Year");
                }
                return year;
            }
            set
            {
                if (!IsManaged)
                {
                    year = value;
                    RaisePropertyChanged("Year");
                    return;
                }
                SetValue("Year", (RealmValue)value);
            }
        }

        [Preserve]
        [WovenProperty]
        public IList<GetHistoricalPaymentsListaPagos> ListPayments {
            get
            {
                // The list is fetched once and cached in the field; there is no setter, so callers
                // change its contents rather than replace it.
                if (listPayments == null)
                {
                    listPayments = GetListValue<GetHistoricalPaymentsListaPagos>("ListPayments");
                }
                return listPayments;
            }
        }

        [Preserve]
        public HistoricalPayments()
        {
        }

        private class RealmHelper : global::Realms.Weaving.IRealmObjectHelper
        {
            public IRealmObjectBase CreateInstance() => new HistoricalPayments();

            public ManagedAccessor CreateAccessor() => null;

            [Preserve]
            public void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults)
            {
                var typedInstance = (HistoricalPayments) instance;

                // With skipDefaults set, a null year is not written.
                if (!skipDefaults || typedInstance.year != null)
                {
                    typedInstance.Year = typedInstance.year;
                }

                var managedListPayments = typedInstance.listPayments;
                // Clearing the field first makes the ListPayments getter fetch the managed list,
                // so the old unmanaged items are copied into it rather than into themselves.
                typedInstance.listPayments = null;
                managedListPayments.PopulateCollection(typedInstance.ListPayments, update, skipDefaults);
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value)
            {
                // The type has no primary key, so this always reports none.
                value = RealmValue.Null;
                return false;
            }

            [Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
