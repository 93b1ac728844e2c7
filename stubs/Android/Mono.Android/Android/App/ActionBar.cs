// Stand-in for Android.App.ActionBar (Mono.Android): a placeholder. The app imports its members
// (using static) and uses none of them.
namespace Android.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
    }
}
