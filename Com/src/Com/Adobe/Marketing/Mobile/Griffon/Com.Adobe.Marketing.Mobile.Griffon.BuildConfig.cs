/*
 * Holds the build constants of a Java build-configuration class as C# compile-time values,
 * together with the peer members that let the Java class be created or wrapped. Because the values
 * are const, they are copied into calling code when that code is compiled. Changing them here
 * therefore reaches only code rebuilt against the new values, and they are never read from the
 * Java side at run time. ExtensionVersion here is such a fixed string, while
 * ACPGriffon.ExtensionVersion asks the loaded Java library. The two can therefore differ if the
 * library in use is not the one these values match.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Adobe.Marketing.Mobile.Griffon {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("com/adobe/marketing/mobile/griffon/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = (string) "com.adobe.marketing.mobile.griffon";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='EXTENSION_VERSION']"
		[Register ("EXTENSION_VERSION")]
		public const string ExtensionVersion = (string) "1.2.1";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = (string) "phoneCoreBundle";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='FLAVOR_coreImplementation']"
		[Register ("FLAVOR_coreImplementation")]
		public const string FLAVORCoreImplementation = (string) "coreBundle";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='FLAVOR_target']"
		[Register ("FLAVOR_target")]
		public const string FLAVORTarget = (string) "phone";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.adobe.marketing.mobile.griffon']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = (string) "1.0";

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

		/// <summary>
		/// Internal, so only this assembly can wrap an existing Java handle as this type; the class
		/// is sealed, so no subclass can reach this constructor either.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object already exists, so construction
			// stops here and no second instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef makes this peer the owner of the new local reference, which
				// SetHandle turns into the handle it keeps.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// This Java class name must match the one in the Register attribute, since the
		/// constructor, class_ref and ThresholdClass all resolve the Java class through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/adobe/marketing/mobile/griffon/BuildConfig", typeof (BuildConfig));
	}
}
