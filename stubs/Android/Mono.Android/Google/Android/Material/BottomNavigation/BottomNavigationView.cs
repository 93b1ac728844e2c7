// Stand-in for Google.Android.Material.BottomNavigation.BottomNavigationView
// (Xamarin.Google.Android.Material).
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.BottomNavigation
{
    /// <summary>
    /// Here just a frame, with no menu and no item selection.
    /// </summary>
    public class BottomNavigationView : FrameLayout
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }

        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
