// Stand-in for Android.Graphics.Typeface (Mono.Android): a font by name; the stand-in device draws
// no text.
using Android.Content.Res;

namespace Android.Graphics
{
    public class Typeface : Java.Lang.Object
    {
        Typeface(string name) => Name = name;

        internal string Name { get; }

        public static Typeface Default { get; } = new Typeface("default");

        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path);
    }
}
