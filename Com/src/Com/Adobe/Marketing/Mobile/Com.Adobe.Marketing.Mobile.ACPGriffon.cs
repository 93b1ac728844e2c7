using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Adobe.Marketing.Mobile {
	[global::Android.Runtime.Register ("com/adobe/marketing/mobile/Griffon", DoNotGenerateAcw=true)]
	public class ACPGriffon : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected ACPGriffon (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ACPGriffon () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object was made on another path, for
			// example when a subclass is activated from Java, so a second Java instance is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("extensionVersion", "()Ljava/lang/String;", "")]
		public static unsafe string ExtensionVersion ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("extensionVersion.()Ljava/lang/String;", null);
				// With TransferLocalRef, GetString owns the returned local reference and frees it
				// after copying the Java string into a managed one.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("registerExtension", "()Z", "")]
		public static unsafe bool RegisterExtension ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("registerExtension.()Z", null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("startSession", "(Ljava/lang/String;)V", "")]
		public static unsafe void StartSession (string url)
		{
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_url);
				_members.StaticMethods.InvokeVoidMethod ("startSession.(Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/adobe/marketing/mobile/Griffon", typeof (ACPGriffon));
	}
}
