// Stand-in for Android.OS.Binder (Mono.Android).
namespace Android.OS
{
    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
