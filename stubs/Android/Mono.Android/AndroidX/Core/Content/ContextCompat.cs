// Stand-in for AndroidX.Core.Content.ContextCompat (Xamarin.AndroidX.Core).
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static ColorStateList GetColorStateList(Context context, int id) => context.GetColorStateList(id);

        public static Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);

        public static int GetColor(Context context, int id) => context.GetColor(id);

        // The stand-in device grants every permission.
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
    }
}
