/*
 * Realm-persisted consumption history for one rate and rate type, split into
 * HistoricalConsumptionsByYear entries.
 */
using System.Collections.Generic;
using Realms;

namespace Data.models.Home
{
    public class HistoricalConsumptions : RealmObject
    {
        public string Rate { get; set; }

        public string RateType { get; set; }

        public IList<HistoricalConsumptionsByYear> HistoricalByYear { get; } = new List<HistoricalConsumptionsByYear>();
    }
}
