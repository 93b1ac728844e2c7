/*
 * Realm-persisted response holding a code, its description text and a list of Deuda entries.
 */
using Data.models.Response.Payment_method.Retrieve;
using Realms;
using System.Collections.Generic;

namespace Data.models.Home
{
    public class DebtsResponse : RealmObject
    {
        public string code { get; set; }

        public string descripion { get; set; }

        /// <summary>
        /// Get-only, so callers add to or clear this list rather than replace it.
        /// </summary>
        public IList<Deuda> debtsList { get; } = new List<Deuda>();
    }
}
