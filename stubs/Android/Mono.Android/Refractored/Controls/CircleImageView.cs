// Stand-in for Refractored.Controls.CircleImageView (the CircleImageView binding): an image view
// drawn in a circle.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Refractored.Controls
{
    public class CircleImageView : ImageView
    {
        public CircleImageView(Context context) : base(context)
        {
        }

        public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
