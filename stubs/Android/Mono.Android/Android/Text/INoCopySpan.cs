// Stand-in for Android.Text.INoCopySpan (Mono.Android): a marker.
namespace Android.Text
{
    public interface INoCopySpan : Android.Runtime.IJavaObject
    {
    }
}
