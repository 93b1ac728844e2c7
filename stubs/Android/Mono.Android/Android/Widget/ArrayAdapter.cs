// Stand-in for Android.Widget.ArrayAdapter (Mono.Android): a list of items shown as the text of a
// layout's TextView.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        readonly int textViewResourceId;
        int dropDownResource;

        internal readonly List<object> Items;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<object>())
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList<Java.Lang.Object> objects) : this(context, textViewResourceId, 0, objects.Cast<object>())
        {
        }

        internal ArrayAdapter(Context context, int resource, int textViewResourceId, IEnumerable<object> objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            dropDownResource = resource;
            Items = objects.ToList();
        }

        public Context Context => context;

        public override int Count => Items.Count;

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(context, textViewResId, 0, context.Resources.GetStringArray(textArrayResId));

        public override Java.Lang.Object GetItem(int position) => Wrap(Items[position]);

        public override long GetItemId(int position) => position;

        public int GetPosition(Java.Lang.Object item) => Items.FindIndex(i => Equals(Wrap(i), item));

        public void SetDropDownViewResource(int resource) => dropDownResource = resource;

        public void Add(Java.Lang.Object @object)
        {
            Items.Add(@object);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// convertView is ignored and a new view is inflated each time; Android's ArrayAdapter
        /// reuses convertView when it is given.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) => Bind(resource, position, parent);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Bind(dropDownResource, position, parent);

        View Bind(int layout, int position, ViewGroup parent)
        {
            var view = LayoutInflater.From(context).Inflate(layout, parent, false);
            var text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text == null) throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = Items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId, 0, new List<object>())
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, objects.Cast<object>())
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, objects.Cast<object>())
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects.Cast<object>())
        {
        }

        public new T GetItem(int position) => (T)Items[position];

        public int GetPosition(T item) => Items.IndexOf(item);

        public void Add(T @object)
        {
            Items.Add(@object);
            NotifyDataSetChanged();
        }
    }
}
