// Stand-in for Google.Android.Material.Tabs.TabItem (Xamarin.Google.Android.Material): a tab written
// in a layout inside a TabLayout, which turns it into a tab.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Tabs
{
    public class TabItem : View
    {
        public TabItem(Context context) : base(context)
        {
        }

        public TabItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Text = global::Android.Host.Device.Resources.ResolveText(attrs?.GetAttributeValue("http://schemas.android.com/apk/res/android", "text"));
        }

        internal string Text { get; }
    }
}
