// Stand-in for Java.Lang.Exception (Mono.Android).
namespace Java.Lang
{
    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        internal Exception(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
