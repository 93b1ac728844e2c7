/*
 * Realm-stored record pairing a rate and rate type with their consumption history, held as a list
 * of year-labelled HistoricalConsumptionsByYearFaro objects.
 */
using System.Collections.Generic;
using PropertyChanged;
using Realms;

namespace Data.models.Home
{
    /// <summary>
    /// AllMembers keeps every member from being stripped by the linker.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class HistoricalConsumptionsFaro : RealmObject
    {
        [DoNotNotify]
        [Preserve]
        public string Rate { get; set; }

        [DoNotNotify]
        [Preserve]
        public string RateType { get; set; }

        [Preserve]
        public IList<HistoricalConsumptionsByYearFaro> HistoricalByYear { get; } = new List<HistoricalConsumptionsByYearFaro>();
    }
}
