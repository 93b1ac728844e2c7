// Stand-in for Android.Views.SurfaceView (Mono.Android): a view with its own drawing surface.
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context)
        {
            Holder = new SurfaceHolder();
        }

        public SurfaceView(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public ISurfaceHolder Holder { get; }

        /// <summary>
        /// Empty here; on Android it draws the surface above the window.
        /// </summary>
        public void SetZOrderOnTop(bool onTop)
        {
        }

        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            public void SetFormat(Android.Graphics.Format format)
            {
            }
        }
    }
}
