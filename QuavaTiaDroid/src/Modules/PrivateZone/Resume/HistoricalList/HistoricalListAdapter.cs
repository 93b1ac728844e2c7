using System.Collections.Generic;
using Android.Content;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList
{
    /// <summary>
    /// The rows of a history list (invoices, payments, consumptions) with the context its
    /// RecyclerView adapter inflates and formats them with. Rows are added before the adapter is
    /// built.
    /// </summary>
    public class HistoricalListAdapter<T> : List<T>
    {
        public Context context;

        public HistoricalListAdapter(Context context)
        {
            this.context = context;
        }
    }
}
