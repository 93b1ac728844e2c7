// Stand-in for Google.Android.Material.Tabs.TabLayout (Xamarin.Google.Android.Material): a row of
// tabs, from the layout's TabItems or from a ViewPager's page titles (SetupWithViewPager, after
// which the tabs and the pages follow each other). The first tab added is selected, or the
// pager's current page for a pager's tabs; the host picks a tab, which raises TabSelected as a
// tap does (a tap on the selected tab changes nothing).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace Google.Android.Material.Tabs
{
    /// <summary>
    /// Builds its tabs from layout TabItems or from a pager's page titles, and keeps the tab and
    /// page selection in step through a page change listener and the pager's AdapterSet event. The
    /// library also watches the pager's adapter for NotifyDataSetChanged; here the tabs are rebuilt
    /// only when an adapter is set. Selecting the tab that is already selected raises nothing here,
    /// where the library reports a reselection.
    /// </summary>
    public class TabLayout : FrameLayout, global::Android.Host.IPickable
    {
        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;
        ViewPager pager;
        PagerListener pagerListener;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        void AddTab(string text)
        {
            var tab = new Tab(this, text);
            tabs.Add(tab);
            if (selected == null && pager == null) SelectTab(tab);
        }

        void RemoveAllTabs()
        {
            tabs.Clear();
            selected = null;
        }

        public override void AddView(View child, int index)
        {
            if (child is TabItem item)
            {
                AddTab(item.Text);
                return;
            }
            base.AddView(child, index);
        }

        public void SetupWithViewPager(ViewPager viewPager)
        {
            if (pager != null)
            {
                pager.RemoveOnPageChangeListener(pagerListener);
                pager.AdapterSet -= OnPagerAdapterSet;
            }
            pager = viewPager;
            if (pager == null)
            {
                RemoveAllTabs();
                return;
            }
            pagerListener = new PagerListener(this);
            pager.AddOnPageChangeListener(pagerListener);
            pager.AdapterSet += OnPagerAdapterSet;
            PopulateFromPager();
        }

        void OnPagerAdapterSet(object sender, EventArgs e) => PopulateFromPager();

        void PopulateFromPager()
        {
            RemoveAllTabs();
            var adapter = pager.Adapter;
            if (adapter == null) return;
            for (var i = 0; i < adapter.Count; i++) AddTab(adapter.GetPageTitle(i));
            if (pager.CurrentItem < tabs.Count) SelectTab(tabs[pager.CurrentItem]);
        }

        internal void SelectTab(Tab tab)
        {
            if (tab == selected) return;
            selected = tab;
            if (tab != null)
            {
                TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
                if (pager != null && pager.Adapter != null && pager.CurrentItem != tab.Position) pager.CurrentItem = tab.Position;
            }
        }

        IEnumerable<string> global::Android.Host.IPickable.PickableItems() => tabs.Select(t => t.Text);

        Action global::Android.Host.IPickable.PickAction(int position) => () => SelectTab(tabs[position]);

        internal override void Describe(global::Android.Host.ViewInfo info)
        {
            info.Items = tabs.Select(t => t.Text).ToList();
            info.Selected = selected?.Text;
        }

        public sealed class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;

            internal Tab(TabLayout parent, string text)
            {
                this.parent = parent;
                Text = text;
            }

            public string Text { get; }

            public int Position => parent.tabs.IndexOf(this);

            public override string ToString() => Text;
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) => Tab = tab;

            public Tab Tab { get; }
        }

        sealed class PagerListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            readonly TabLayout owner;

            public PagerListener(TabLayout owner) => this.owner = owner;

            public void OnPageScrollStateChanged(int state)
            {
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public void OnPageSelected(int position)
            {
                if (position < owner.tabs.Count && owner.selected?.Position != position) owner.SelectTab(owner.tabs[position]);
            }
        }
    }
}
