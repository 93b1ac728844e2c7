// Stand-in for Android.OS.IBinder (Mono.Android): a window token.
namespace Android.OS
{
    public interface IBinder : Android.Runtime.IJavaObject
    {
    }
}
