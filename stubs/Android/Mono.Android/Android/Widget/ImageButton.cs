// Stand-in for Android.Widget.ImageButton (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        /// <summary>
        /// Ignores attrs, which Android applies.
        /// </summary>
        public ImageButton(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }
}
