/*
 * Realm-stored group of GetHistoricalInvoicesListaFactura invoice entries tagged with a year.
 */
using System.Collections.Generic;
using Data.models.Response.Invoice.Retrieve;
using PropertyChanged;
using Realms;

namespace Data.models.Home
{
    [Preserve(AllMembers = true)]
    public class HistoricalInvoices : RealmObject
    {

        [DoNotNotify]
        [Preserve]
        public string Year { get; set; }

        /// <summary>
        /// Getter-only, as Realm requires for to-many lists; add entries instead of assigning.
        /// </summary>
        [Preserve]
        public IList<GetHistoricalInvoicesListaFactura> ListInvoices { get; } = new List<GetHistoricalInvoicesListaFactura>();
    }
}
