// Stand-in for Android.Media (Mono.Android): a placeholder. The app imports the namespace and uses
// nothing from it.
namespace Android.Media
{
    public sealed class ExifInterface : Java.Lang.Object
    {
        ExifInterface()
        {
        }
    }
}
