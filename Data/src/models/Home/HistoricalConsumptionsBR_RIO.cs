/*
 * Realm-stored record pairing a rate and rate type with their consumption history, held as a list
 * of year-labelled HistoricalConsumptionsByYearBR_RIO objects.
 */
using System.Collections.Generic;
using PropertyChanged;
using Realms;

namespace Data.models.Home
{
    [Preserve(AllMembers = true)]
    public class HistoricalConsumptionsBR_RIO : RealmObject
    {
        /// <summary>
        /// Excluded from PropertyChanged weaving, so setting it raises no change notification.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string Rate { get; set; }

        [DoNotNotify]
        [Preserve]
        public string RateType { get; set; }

        [Preserve]
        public IList<HistoricalConsumptionsByYearBR_RIO> HistoricalByYear { get; } = new List<HistoricalConsumptionsByYearBR_RIO>();
    }
}
