// Stand-in for Android.Views.Keycode (Mono.Android).
namespace Android.Views
{
    public enum Keycode
    {
        Back = 4,
        Enter = 66,
        Del = 67,
        Space = 62,
    }
}
