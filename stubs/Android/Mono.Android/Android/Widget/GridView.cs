// Stand-in for Android.Widget.GridView (Mono.Android): items in columns; on the stand-in device, an
// AbsListView.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
