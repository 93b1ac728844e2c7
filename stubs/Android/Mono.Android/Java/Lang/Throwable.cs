// Stand-in for Java.Lang.Throwable (Mono.Android): Java exceptions surface as .NET exceptions.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Always zero here; Mono.Android returns the Java throwable's JNI handle.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
        }
    }
}
