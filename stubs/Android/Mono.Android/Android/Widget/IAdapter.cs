// Stand-in for Android.Widget.IAdapter, IListAdapter and ISpinnerAdapter (Mono.Android).
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    /// <summary>
    /// Lacks Android's AreAllItemsEnabled and IsEnabled members.
    /// </summary>
    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }
}
