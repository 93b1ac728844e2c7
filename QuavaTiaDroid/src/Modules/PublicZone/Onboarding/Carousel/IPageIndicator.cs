/*
 * Page indicator contract that is itself a ViewPager page-change listener: it binds to a pager,
 * optionally at a start page, forwards page events and refreshes on data changes.
 */
using AndroidX.ViewPager.Widget;

namespace QuavaTia.Droid.Modules.PublicZone.Onboarding.Carousel
{
    public interface IPageIndicator : ViewPager.IOnPageChangeListener
    {
        void SetViewPager(ViewPager view);
        void SetViewPager(ViewPager view, int initialPosition);
        void SetCurrentItem(int item);
        void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
        void NotifyDataSetChanged();
    }
}
