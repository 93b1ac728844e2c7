// Stand-in for Android.Widget.AdapterView (Mono.Android): a view showing the items of an adapter,
// with a selected item and the ItemSelected / ItemClick events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup, Host.IPickable
    {
        int notifiedPosition = -1;
        bool notifyPending;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal abstract IAdapter RawAdapter { get; }

        public int Count => RawAdapter?.Count ?? 0;

        public int SelectedItemPosition { get; private set; } = -1;

        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public Java.Lang.Object GetItemAtPosition(int position) => position >= 0 && position < Count ? RawAdapter.GetItem(position) : null;

        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position >= 0 && position < Count ? position : SelectedItemPosition;
            ScheduleSelectionNotice();
        }

        // As on Android, the listener hears of a new selection after the current UI work, also of
        // the first item selected when the adapter is set.
        internal void ScheduleSelectionNotice()
        {
            if (notifyPending || Host.Device.Loop == null) return;
            notifyPending = true;
            Host.Device.Loop.Post(() =>
            {
                notifyPending = false;
                NotifySelection();
            });
        }

        internal void NotifySelection()
        {
            if (SelectedItemPosition == notifiedPosition) return;
            notifiedPosition = SelectedItemPosition;
            // The listener gets no view and the position as the id; Android passes the selected
            // item's view and the adapter's item id.
            if (SelectedItemPosition >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, SelectedItemPosition, SelectedItemPosition));
            else NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
        }

        internal virtual void AdapterChanged()
        {
            var count = Count;
            SelectedItemPosition = count == 0 ? -1 : SelectedItemPosition < 0 || SelectedItemPosition >= count ? 0 : SelectedItemPosition;
            ScheduleSelectionNotice();
        }

        // What a user's pick does: select the item (and tell at once) or click it.
        internal virtual void Pick(int position)
        {
            SelectedItemPosition = position;
            NotifySelection();
            // Again no view, and the position as the id rather than the adapter's item id.
            RaiseItemClick(null, position, position);
        }

        internal void RaiseItemClick(View view, int position, long id) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));

        IEnumerable<string> Host.IPickable.PickableItems() => ItemTexts();

        System.Action Host.IPickable.PickAction(int position) => () => Pick(position);

        internal IEnumerable<string> ItemTexts()
        {
            for (var i = 0; i < Count; i++) yield return RawAdapter.GetItem(i)?.ToString();
        }

        internal override void Describe(Host.ViewInfo info)
        {
            info.Items = new List<string>(ItemTexts());
            info.Selected = SelectedItem?.ToString();
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) => Parent = parent;

            public AdapterView Parent { get; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual T Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= OnChanged;
                adapter = value;
                if (adapter is BaseAdapter now) now.Changed += OnChanged;
                AdapterChanged();
            }
        }

        internal override IAdapter RawAdapter => adapter;

        void OnChanged(object sender, EventArgs e) => AdapterChanged();
    }
}
