// Stand-in for Android.App.DialogFragmentStyle (Mono.Android).
namespace Android.App
{
    public enum DialogFragmentStyle
    {
        Normal = 0,
        NoTitle = 1,
        NoFrame = 2,
        NoInput = 3,
    }
}
