// Stand-in for Android.Webkit.HttpAuthHandler (Mono.Android): the answer to a page's request for
// HTTP credentials.
namespace Android.Webkit
{
    public class HttpAuthHandler : Java.Lang.Object
    {
        internal HttpAuthHandler()
        {
        }

        internal (string User, string Password)? Credentials { get; private set; }

        public void Proceed(string username, string password) => Credentials = (username, password);

        public void Cancel() => Credentials = null;
    }
}
