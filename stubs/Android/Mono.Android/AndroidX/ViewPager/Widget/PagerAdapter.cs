// Stand-in for AndroidX.ViewPager.Widget.PagerAdapter (Xamarin.AndroidX.ViewPager): makes the pages
// of a ViewPager.
using System;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Only the pager hears a change here: NotifyDataSetChanged raises the internal Changed event,
    /// where the library notifies the DataSetObservers registered with the adapter.
    /// </summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) =>
            throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) =>
            throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        public virtual void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal event EventHandler Changed;
    }
}
