// Stand-in for Android.Views.MotionEvent (Mono.Android).
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
    }
}
