// Stand-in for Android.Views.Window (Mono.Android): the window of an activity or dialog.
using Android.Graphics;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        internal Window(View decorView) => DecorView = decorView;

        public View DecorView { get; }

        public int StatusBarColor { get; private set; }

        public void SetStatusBarColor(Color color)
        {
            StatusBarColor = color;
        }
    }
}
