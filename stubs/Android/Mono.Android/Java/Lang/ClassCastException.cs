// Stand-in for Java.Lang.ClassCastException (Mono.Android).
namespace Java.Lang
{
    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message) : base(message)
        {
        }
    }
}
