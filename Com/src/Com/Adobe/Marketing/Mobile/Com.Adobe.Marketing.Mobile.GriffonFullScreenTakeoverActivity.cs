/*
 * Exposes a Java Activity subclass to C#, so managed code can read and write two of its static
 * fields and override its onResume. Field access goes through _members by field name and JNI type
 * signature. For onResume, the Register attribute names GetOnResumeHandler, which returns a cached
 * delegate to n_OnResume. When Java calls onResume, n_OnResume finds the managed peer from the
 * Java handle and calls the virtual OnResume. Because that call is virtual, an override in a C#
 * subclass is the code that runs for Java callers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Adobe.Marketing.Mobile {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.adobe.marketing.mobile']/class[@name='GriffonFullScreenTakeoverActivity']"
	[global::Android.Runtime.Register ("com/adobe/marketing/mobile/GriffonFullScreenTakeoverActivity", DoNotGenerateAcw=true)]
	public class GriffonFullScreenTakeoverActivity : global::Android.App.Activity {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile']/class[@name='GriffonFullScreenTakeoverActivity']/field[@name='isDisplayed']"
		[Register ("isDisplayed")]
		protected static bool IsDisplayed {
			get {
				// The Java static field is read on each access; nothing is cached on the managed
				// side, so a change made from Java is seen at once.
				var __rm = _members.StaticFields.GetBooleanValue ("isDisplayed.Z");
				return __rm;
			}
			set {
				try {
					  _members.StaticFields.SetValue ("isDisplayed.Z", value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile']/class[@name='GriffonFullScreenTakeoverActivity']/field[@name='weakFullScreenTakeoverReference']"
		[Register ("weakFullScreenTakeoverReference")]
		protected static global::Java.Lang.Ref.WeakReference WeakFullScreenTakeoverReference {
			get {
				// The local reference returned by GetObjectValue is passed with TransferLocalRef,
				// so GetObject takes ownership of it and the getter does not need to free it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Ref.WeakReference> (_members.StaticFields.GetObjectValue ("weakFullScreenTakeoverReference.Ljava/lang/ref/WeakReference;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a new local reference for value, and the finally block
				// deletes it after the store, even if SetValue fails.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					 _members.StaticFields.SetValue ("weakFullScreenTakeoverReference.Ljava/lang/ref/WeakReference;", new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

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

		protected GriffonFullScreenTakeoverActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holding the delegate in a static field makes every lookup of the onResume handler reuse
		/// one delegate instead of building a new one each time.
		/// </summary>
		static Delegate cb_onResume;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.adobe.marketing.mobile']/class[@name='GriffonFullScreenTakeoverActivity']/method[@name='onResume' and count(parameter)=0]"
		[Register ("onResume", "()V", "GetOnResumeHandler")]
		public virtual unsafe void OnResume ()
		{
			try {
				// The Java onResume is reached through JNI here, so an override that calls
				// base.OnResume still runs the Java implementation.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onResume.()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GriffonFullScreenTakeoverActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java side has already created this object, so the
			// constructor returns without creating another.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate GetOnResumeHandler ()
		{
			// The delegate is built on the first lookup only; after that, later calls return the
			// cached one.
			if (cb_onResume == null)
				cb_onResume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnResume);
			return cb_onResume;
		}

		static void n_OnResume (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the Java handle owned by the JNI caller, so looking up the peer
			// neither takes nor frees that reference.
			global::Com.Adobe.Marketing.Mobile.GriffonFullScreenTakeoverActivity __this = global::Java.Lang.Object.GetObject<global::Com.Adobe.Marketing.Mobile.GriffonFullScreenTakeoverActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnResume ();
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/adobe/marketing/mobile/GriffonFullScreenTakeoverActivity", typeof (GriffonFullScreenTakeoverActivity));
	}
}
