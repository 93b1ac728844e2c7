// Stand-in for Android.Graphics.Drawables.Drawable (Mono.Android): the stand-in device draws
// nothing; a drawable only remembers the resource it came from.
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal Drawable(int resourceId) => ResourceId = resourceId;

        internal int ResourceId { get; }
    }
}
