// Stand-in for Android.Views.Animations.Animation (Mono.Android): animations end at once on the
// stand-in device.
namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
    }
}
