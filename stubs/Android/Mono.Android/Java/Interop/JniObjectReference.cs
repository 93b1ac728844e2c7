// Stand-in for Java.Interop.JniObjectReference (Java.Interop).
using System;

namespace Java.Interop
{
    /// <summary>
    /// This keeps only the handle; the real struct also carries a reference type.
    /// </summary>
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) => Handle = handle;

        public IntPtr Handle { get; }
    }
}
