// Stand-in for Android.OS.Looper (Mono.Android): the stand-in device has one looper, its UI thread.
namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        Looper()
        {
        }

        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper() => Host.Device.Loop != null && Host.Device.Loop.IsUiThread ? MainLooper : null;
    }
}
