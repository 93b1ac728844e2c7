using System.Collections.Generic;
using Android.Content;

namespace QuavaTia.Droid.Modules.Commons
{
    /// <summary>
    /// The items behind a RecyclerView adapter, with the context the adapter inflates and formats
    /// them with. Items are added one by one before the adapter is built.
    /// </summary>
    public class GenericRecyclerListAdapter<T>
    {
        public Context context;

        private readonly List<T> items = new List<T>();

        public GenericRecyclerListAdapter(Context context)
        {
            this.context = context;
        }

        public int Count => items.Count;

        public T this[int position] => items[position];

        public void Add(T item)
        {
            items.Add(item);
        }
    }
}
