// Stand-in for AndroidX.Fragment.App.FragmentPagerAdapter (Xamarin.AndroidX.Fragment): pages that are
// fragments, added to the pager through the fragment manager (tag "android:switcher:PAGER:ID") and
// detached when the pager drops them.
using Android.Views;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// SetPrimaryItem is left empty here; AndroidX uses it to give menu visibility to the current
    /// page's fragment.
    /// </summary>
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager manager;
        FragmentTransaction transaction;

        protected FragmentPagerAdapter(FragmentManager fm) => manager = fm;

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (transaction == null) transaction = manager.BeginTransaction();
            var itemId = GetItemId(position);
            var name = "android:switcher:" + container.Id + ":" + itemId;
            var fragment = manager.FindFragmentByTag(name);
            if (fragment != null)
            {
                transaction.Attach(fragment);
            }
            else
            {
                fragment = GetItem(position);
                transaction.Add(container.Id, fragment, name);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (transaction == null) transaction = manager.BeginTransaction();
            transaction.Detach((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (transaction == null) return;
            var done = transaction;
            transaction = null;
            done.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
