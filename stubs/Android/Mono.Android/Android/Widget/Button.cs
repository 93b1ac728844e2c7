// Stand-in for Android.Widget.Button (Mono.Android).
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        /// <summary>
        /// Ignores attrs, which Android applies.
        /// </summary>
        public Button(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }
}
