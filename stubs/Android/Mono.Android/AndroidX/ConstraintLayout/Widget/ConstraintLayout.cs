// Stand-in for AndroidX.ConstraintLayout.Widget.ConstraintLayout (Xamarin.AndroidX.ConstraintLayout).
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
