using Android.Content;
using Android.Util;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace QuavaTia.Droid.Modules.PublicZone.Onboarding.Carousel
{
    /// <summary>
    /// A row of dots, one per page, with the current page's dot filled. It listens to the pager
    /// itself and passes the page events on to the listener set with SetOnPageChangeListener.
    /// </summary>
    public class CirclePageIndicator : LinearLayout, IPageIndicator
    {
        private ViewPager viewPager;
        private ViewPager.IOnPageChangeListener listener;
        private int currentPage;

        public CirclePageIndicator(Context context) : base(context)
        {
        }

        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetViewPager(ViewPager view)
        {
            viewPager = view;
            viewPager.AddOnPageChangeListener(this);
            currentPage = viewPager.CurrentItem;
            NotifyDataSetChanged();
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            SetViewPager(view);
            SetCurrentItem(initialPosition);
        }

        public void SetCurrentItem(int item)
        {
            viewPager.CurrentItem = item;
            currentPage = item;
            UpdateDots();
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Rebuilds the dots from the adapter's page count.
        /// </summary>
        public void NotifyDataSetChanged()
        {
            RemoveAllViews();
            int count = viewPager.Adapter?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                AddView(new ImageView(Context));
            }
            UpdateDots();
        }

        public void OnPageScrollStateChanged(int state)
        {
            listener?.OnPageScrollStateChanged(state);
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        public void OnPageSelected(int position)
        {
            currentPage = position;
            UpdateDots();
            listener?.OnPageSelected(position);
        }

        private void UpdateDots()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                ((ImageView)GetChildAt(i)).SetImageResource(i == currentPage ? Resource.Drawable.indicator_circle_selected : Resource.Drawable.indicator_circle_unselected);
            }
        }
    }
}
