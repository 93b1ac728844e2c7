// Stand-in for Java.Interop.JniArgumentValue (Java.Interop): one JNI call argument.
using System;

namespace Java.Interop
{
    public struct JniArgumentValue
    {
        readonly IntPtr value;

        public JniArgumentValue(IntPtr value) => this.value = value;
    }
}
