// Stand-in for Android.Views.WindowManagerBadTokenException (Mono.Android): a window shown for an
// activity that is finishing or gone.
namespace Android.Views
{
    public class WindowManagerBadTokenException : Java.Lang.RuntimeException
    {
        public WindowManagerBadTokenException(string message) : base(message)
        {
        }
    }
}
