// Stand-in for Android.Runtime.JNIEnv (Mono.Android): there is no Java VM on the stand-in device, so
// nothing crosses JNI; the calls only keep the generated bindings compiling.
using System;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;

        public static IntPtr NewString(string text) => IntPtr.Zero;

        public static void DeleteLocalRef(IntPtr handle)
        {
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
    }
}
