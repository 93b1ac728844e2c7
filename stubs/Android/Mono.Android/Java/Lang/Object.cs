// Stand-in for Java.Lang.Object (Mono.Android): the root of the bound Java types. There is no Java VM
// behind the stand-in device; handles stay zero and objects live only on the managed side.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        internal static IntPtr class_ref => IntPtr.Zero;

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => null;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
        }

        /// <summary>
        /// Always null here, while Mono.Android returns the managed peer bound to the handle.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        /// <summary>
        /// Gives a private boxed wrapper, where Mono.Android gives a Java.Lang.Integer; the long,
        /// double, float and bool conversions differ from Mono.Android in the same way.
        /// </summary>
        public static implicit operator Object(int value) => new Boxed(value);

        public static implicit operator Object(long value) => new Boxed(value);

        public static implicit operator Object(double value) => new Boxed(value);

        public static implicit operator Object(float value) => new Boxed(value);

        public static implicit operator Object(bool value) => new Boxed(value);

        public static explicit operator string(Object value) => value?.ToString();

        internal static Object Wrap(object value)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return o;
                case string s: return new String(s);
                default: return new Boxed(value);
            }
        }

        // What a boxed Java value (java.lang.Integer, Double, ...) carries.
        internal virtual object ToManaged() => this;

        sealed class Boxed : Object
        {
            readonly object value;

            public Boxed(object value) => this.value = value;

            internal override object ToManaged() => value;

            public override string ToString() => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);

            public override bool Equals(object obj) => obj is Boxed other && Equals(value, other.value);

            public override int GetHashCode() => value.GetHashCode();
        }
    }
}
