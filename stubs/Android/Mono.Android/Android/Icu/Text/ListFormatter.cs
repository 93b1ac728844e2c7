// Stand-in for Android.Icu.Text.ListFormatter (Mono.Android): a placeholder. The app imports its
// members (using static) and uses none of them.
namespace Android.Icu.Text
{
    public sealed class ListFormatter : Java.Lang.Object
    {
        ListFormatter()
        {
        }
    }
}
