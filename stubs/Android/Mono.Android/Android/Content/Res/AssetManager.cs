// Stand-in for Android.Content.Res.AssetManager (Mono.Android).
namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }
    }
}
