// Stand-in for Android.Runtime.IJavaObject (Mono.Android): what every bound Java type is.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
