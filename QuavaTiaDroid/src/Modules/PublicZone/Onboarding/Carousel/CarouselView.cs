using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace QuavaTia.Droid.Modules.PublicZone.Onboarding.Carousel
{
    /// <summary>
    /// A pager of pages with a dot indicator under it. Each page is either a view built by the
    /// IViewListener or, without one, an image the IImageListener fills. Set the listener first,
    /// then PageCount, which builds the pages.
    /// </summary>
    public class CarouselView : FrameLayout
    {
        private ViewPager containerViewPager;
        private IPageIndicator indicator;
        private IImageListener imageListener;
        private IViewListener viewListener;
        private int pageCount;

        public CarouselView(Context context) : base(context)
        {
            Init(context);
        }

        public CarouselView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        private void Init(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.activity_custom_carousel, this, true);
            containerViewPager = FindViewById<ViewPager>(Resource.Id.containerViewPager);
            indicator = FindViewById<CirclePageIndicator>(Resource.Id.indicator);
        }

        public void SetImageListener(IImageListener imageListener)
        {
            this.imageListener = imageListener;
        }

        public void SetViewListener(IViewListener viewListener)
        {
            this.viewListener = viewListener;
        }

        /// <summary>
        /// Page events reach the listener through the indicator, which listens to the pager.
        /// </summary>
        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            indicator.SetOnPageChangeListener(listener);
        }

        public int PageCount
        {
            get => pageCount;
            set
            {
                pageCount = value;
                containerViewPager.Adapter = new CarouselPagerAdapter(this);
                indicator.SetViewPager(containerViewPager);
            }
        }

        public int CurrentItem
        {
            get => containerViewPager.CurrentItem;
            set => indicator.SetCurrentItem(value);
        }

        private class CarouselPagerAdapter : PagerAdapter
        {
            private readonly CarouselView carousel;

            public CarouselPagerAdapter(CarouselView carousel)
            {
                this.carousel = carousel;
            }

            public override int Count => carousel.pageCount;

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                View page;
                if (carousel.viewListener != null)
                {
                    page = carousel.viewListener.SetViewForPosition(position);
                }
                else
                {
                    ImageView imageView = new ImageView(container.Context);
                    carousel.imageListener?.SetImageForPosition(position, imageView);
                    page = imageView;
                }
                container.AddView(page);
                return page;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
                container.RemoveView((View)@object);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                return view == @object;
            }
        }
    }
}
