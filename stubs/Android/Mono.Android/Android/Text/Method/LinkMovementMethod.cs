// Stand-in for Android.Text.Method.LinkMovementMethod (Mono.Android).
namespace Android.Text.Method
{
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}
