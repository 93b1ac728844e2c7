// Stand-in for Java.Lang.UnsupportedOperationException (Mono.Android).
namespace Java.Lang
{
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException(string message) : base(message)
        {
        }
    }
}
