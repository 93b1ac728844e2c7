// Stand-in for Android.Widget.BaseAdapter (Mono.Android): an adapter that tells its views when its
// data changed.
using System;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Only raises the internal Changed event; Android instead notifies its registered
    /// DataSetObservers.
    /// </summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal event EventHandler Changed;
    }
}
