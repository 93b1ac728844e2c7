// Stand-in for AndroidX.ViewPager.Widget.ViewPager (Xamarin.AndroidX.ViewPager): pages side by side,
// one on screen. Its adapter makes every page in a layout pass after the current UI work (the
// stand-in device has no screen to limit them to the neighbours); only the current page is shown.
// The host swipes to a page by picking it, unless a touch listener consumes the touches.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Keeps a page for every adapter position, made in a pass posted to the device loop after an
    /// adapter is set or changed, where the library makes pages during layout and only within its
    /// offscreen limit. Page change listeners here only ever receive OnPageSelected, from
    /// SetCurrentItem; OnPageScrolled and OnPageScrollStateChanged are never called, though the
    /// library reports scrolling through them.
    /// </summary>
    public class ViewPager : ViewGroup, Android.Host.IPickable
    {
        readonly List<(Java.Lang.Object Page, int Position)> pages = new List<(Java.Lang.Object, int)>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        PagerAdapter adapter;
        int current;
        bool populatePending;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Changed -= OnAdapterChanged;
                    adapter.StartUpdate(this);
                    foreach (var (page, position) in pages) adapter.DestroyItem(this, position, page);
                    adapter.FinishUpdate(this);
                    pages.Clear();
                }
                adapter = value;
                current = 0;
                if (adapter != null) adapter.Changed += OnAdapterChanged;
                AdapterSet?.Invoke(this, EventArgs.Empty);
                RequestPopulate();
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        internal event EventHandler AdapterSet;

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = Math.Max(0, Math.Min(adapter.Count - 1, item));
            if (item == current) return;
            current = item;
            SetPrimary();
            foreach (var listener in listeners.ToList()) listener.OnPageSelected(item);
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);

        internal override bool ShowsChild(View child)
        {
            if (adapter == null) return true;
            var shown = pages.FirstOrDefault(p => p.Position == current).Page;
            return shown != null && adapter.IsViewFromObject(child, shown);
        }

        void OnAdapterChanged(object sender, EventArgs e) => RequestPopulate();

        void RequestPopulate()
        {
            if (populatePending || Android.Host.Device.Loop == null) return;
            populatePending = true;
            Android.Host.Device.Loop.Post(Populate);
        }

        // Makes the pages the adapter has and drops those it no longer has.
        void Populate()
        {
            populatePending = false;
            if (adapter == null) return;
            var count = adapter.Count;
            adapter.StartUpdate(this);
            foreach (var (page, position) in pages.ToList())
            {
                var now = adapter.GetItemPosition(page);
                if (now == PagerAdapter.PositionNone || position >= count)
                {
                    pages.Remove((page, position));
                    adapter.DestroyItem(this, position, page);
                }
            }
            for (var position = 0; position < count; position++)
                if (!pages.Any(p => p.Position == position)) pages.Add((adapter.InstantiateItem(this, position), position));
            current = count == 0 ? 0 : Math.Min(current, count - 1);
            SetPrimary();
            adapter.FinishUpdate(this);
        }

        void SetPrimary()
        {
            var page = pages.FirstOrDefault(p => p.Position == current).Page;
            if (page != null) adapter.SetPrimaryItem(this, current, page);
        }

        IEnumerable<string> Android.Host.IPickable.PickableItems()
        {
            for (var i = 0; i < (adapter?.Count ?? 0); i++) yield return adapter.GetPageTitle(i) ?? "page " + (i + 1);
        }

        Action Android.Host.IPickable.PickAction(int position) => () =>
        {
            if (OfferTouch()) return;
            SetCurrentItem(position, true);
        };

        internal override void Describe(Android.Host.ViewInfo info)
        {
            info.Items = ((Android.Host.IPickable)this).PickableItems().ToList();
            info.Selected = adapter == null || adapter.Count == 0 ? null : info.Items[current];
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }
    }
}
