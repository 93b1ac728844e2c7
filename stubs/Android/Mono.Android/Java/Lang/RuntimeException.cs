// Stand-in for Java.Lang.RuntimeException (Mono.Android).
namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        internal RuntimeException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
