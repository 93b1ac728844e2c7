// Stand-in for AndroidX.RecyclerView.Widget.RecyclerView (Xamarin.AndroidX.RecyclerView): shows every
// item of its adapter (no recycling: the stand-in device has no screen to fill). As on Android, the
// items are created and bound in a layout pass after the current UI work, once both an adapter and
// a layout manager are set, and again after the adapter's Notify* calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup, IPickable
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        readonly List<ViewHolder> holders = new List<ViewHolder>();
        Adapter adapter;
        LayoutManager layout;
        bool layoutPending;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.Changed -= OnAdapterChanged;
            this.adapter = adapter;
            if (adapter != null) adapter.Changed += OnAdapterChanged;
            RequestLayoutPass();
        }

        public LayoutManager GetLayoutManager() => layout;

        public void SetLayoutManager(LayoutManager layout)
        {
            this.layout = layout;
            RequestLayoutPass();
        }

        /// <summary>
        /// Does nothing here. AndroidX keeps the flag and skips a full relayout of the list when
        /// only the adapter's contents change.
        /// </summary>
        public void SetHasFixedSize(bool hasFixedSize)
        {
        }

        void OnAdapterChanged(object sender, int position)
        {
            if (position >= 0 && !layoutPending)
            {
                var holder = holders.FirstOrDefault(h => h.LayoutPosition == position);
                if (holder != null && position < adapter.ItemCount)
                {
                    Android.Host.Device.Loop.Post(() => adapter.OnBindViewHolder(holder, position));
                    return;
                }
            }
            RequestLayoutPass();
        }

        void RequestLayoutPass()
        {
            if (layoutPending || Android.Host.Device.Loop == null) return;
            layoutPending = true;
            Android.Host.Device.Loop.Post(LayoutPass);
        }

        void LayoutPass()
        {
            layoutPending = false;
            RemoveAllViews();
            holders.Clear();
            if (adapter == null || layout == null) return;
            var count = adapter.ItemCount;
            for (var position = 0; position < count; position++)
            {
                var viewType = adapter.GetItemViewType(position);
                var holder = adapter.OnCreateViewHolder(this, viewType);
                holder.ItemViewType = viewType;
                holder.LayoutPosition = position;
                adapter.OnBindViewHolder(holder, position);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        IEnumerable<string> IPickable.PickableItems() => holders.Select(h => string.Join(" / ", Texts(h.ItemView)));

        Action IPickable.PickAction(int position)
        {
            var item = holders[position].ItemView;
            if (!item.TakesTaps) throw new DeviceException("The items of this list take no clicks; click a view inside the item instead (id[" + position + "]).");
            return item.Tap;
        }

        internal override void Describe(ViewInfo info)
        {
            info.Items = ((IPickable)this).PickableItems().ToList();
        }

        static IEnumerable<string> Texts(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            if (view is Android.Widget.TextView text && !string.IsNullOrEmpty(text.Text)) yield return text.Text;
            foreach (var child in view.ChildViews)
                foreach (var t in Texts(child)) yield return t;
        }

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public void NotifyDataSetChanged() => Changed?.Invoke(this, -1);

            public void NotifyItemChanged(int position) => Changed?.Invoke(this, position);

            /// <summary>
            /// Here an insertion rebuilds every item, just as NotifyDataSetChanged does. AndroidX
            /// creates only the new holder and animates the change.
            /// </summary>
            public void NotifyItemInserted(int position) => Changed?.Invoke(this, -1);

            public void NotifyItemRemoved(int position) => Changed?.Invoke(this, -1);

            /// <summary>
            /// A range change also rebuilds the whole list here. AndroidX rebinds only the holders
            /// in the given range.
            /// </summary>
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed?.Invoke(this, -1);

            internal event EventHandler<int> Changed;
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) => ItemView = itemView;

            public View ItemView { get; }

            public int LayoutPosition { get; internal set; } = -1;

            public int AdapterPosition => LayoutPosition;

            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }
}
