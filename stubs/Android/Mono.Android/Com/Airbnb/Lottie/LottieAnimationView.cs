// Stand-in for Com.Airbnb.Lottie.LottieAnimationView (the Lottie binding): an animation; the stand-in
// device shows it as an image view.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Com.Airbnb.Lottie
{
    public class LottieAnimationView : ImageView
    {
        public LottieAnimationView(Context context) : base(context)
        {
        }

        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
