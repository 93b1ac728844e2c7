// Stand-in for Android.Views.InflateException (Mono.Android): a layout that cannot be built.
namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }

        public InflateException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
