// Stand-in for Android.Graphics.Format (Mono.Android): pixel formats of a surface.
namespace Android.Graphics
{
    public enum Format
    {
        Transparent = -2,
        Translucent = -3,
        Opaque = -1,
    }
}
