// Stand-in for Android.Runtime.JNINativeWrapper (Mono.Android).
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        /// <summary>
        /// Unwrapped here; Mono.Android wraps it to route exceptions.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
