// Stand-in for Java.Interop.JniPeerMembers (Java.Interop): the member access of a generated binding.
// The stand-in device has no Java side, so calls return defaults.
using System;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
        }

        public JniType JniPeerType { get; }

        public Type ManagedPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();

        public JniStaticMethods StaticMethods { get; } = new JniStaticMethods();

        public JniStaticFields StaticFields { get; } = new JniStaticFields();

        public sealed class JniInstanceMethods
        {
            /// <summary>
            /// This creates no Java object and returns a zero handle; the real method calls the
            /// Java constructor through JNI.
            /// </summary>
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }
        }

        public sealed class JniStaticMethods
        {
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;

            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;

            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
            {
            }
        }

        public sealed class JniStaticFields
        {
            public bool GetBooleanValue(string encodedMember) => false;

            public JniObjectReference GetObjectValue(string encodedMember) => default;

            public void SetValue(string encodedMember, bool value)
            {
            }

            public void SetValue(string encodedMember, JniObjectReference value)
            {
            }
        }
    }
}
