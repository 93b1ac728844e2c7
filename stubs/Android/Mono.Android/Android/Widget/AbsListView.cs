// Stand-in for Android.Widget.AbsListView (Mono.Android): a list of views made by its adapter. Every
// item is made and shown (the stand-in device has no screen to fill), in a layout pass after the
// current UI work, again when the adapter's data changes. A pick taps the item's own view if it
// takes taps, else it is an item click.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AbsListView : AdapterView<IListAdapter>, Host.IPickable
    {
        bool layoutPending;

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override IListAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                base.Adapter = value;
                RequestLayoutPass();
            }
        }

        internal override void AdapterChanged()
        {
            base.AdapterChanged();
            RequestLayoutPass();
        }

        void RequestLayoutPass()
        {
            if (layoutPending || Host.Device.Loop == null) return;
            layoutPending = true;
            Host.Device.Loop.Post(() =>
            {
                layoutPending = false;
                RemoveAllViews();
                var adapter = Adapter;
                if (adapter == null) return;
                for (var position = 0; position < adapter.Count; position++) AddView(adapter.GetView(position, null, this));
            });
        }

        IEnumerable<string> Host.IPickable.PickableItems() => ChildViews.Select(v => string.Join(" / ", Texts(v)));

        System.Action Host.IPickable.PickAction(int position)
        {
            var item = ChildViews.ElementAt(position);
            if (item.TakesTaps) return item.Tap;
            return () => RaiseItemClick(item, position, Adapter?.GetItemId(position) ?? position);
        }

        internal override void Describe(Host.ViewInfo info)
        {
            info.Items = ((Host.IPickable)this).PickableItems().ToList();
        }

        static IEnumerable<string> Texts(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            if (view is TextView text && !string.IsNullOrEmpty(text.Text)) yield return text.Text;
            foreach (var child in view.ChildViews)
                foreach (var t in Texts(child)) yield return t;
        }
    }
}
