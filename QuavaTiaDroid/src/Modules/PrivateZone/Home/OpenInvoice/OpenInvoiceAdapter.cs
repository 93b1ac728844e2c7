using System.Collections.Generic;
using Android.Content;

namespace QuavaTia.Droid.Modules.PrivateZone.Home.OpenInvoice
{
    /// <summary>
    /// The open-invoice services of a supply with the context their RecyclerView adapter formats
    /// them with.
    /// </summary>
    public class OpenInvoiceAdapter<T> : List<T>
    {
        public Context context;

        public OpenInvoiceAdapter(Context context)
        {
            this.context = context;
        }
    }
}
