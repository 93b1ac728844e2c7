// Stand-in for Android.Graphics.ColorFilter (Mono.Android).
namespace Android.Graphics
{
    public class ColorFilter : Java.Lang.Object
    {
    }
}
