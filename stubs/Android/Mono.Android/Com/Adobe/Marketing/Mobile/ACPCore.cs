// Stand-in for Com.Adobe.Marketing.Mobile.ACPCore (the Adobe Experience Platform SDK binding): the
// states and actions the app tracks are recorded by the stand-in device (Android.Host.Device.Analytics);
// Start calls back after the current UI work, as the SDK does once it is ready.
using System.Collections.Generic;
using System.Linq;

namespace Com.Adobe.Marketing.Mobile
{
    public sealed class ACPCore : Java.Lang.Object
    {
        ACPCore()
        {
        }

        public static LoggingMode LogLevel { get; set; } = LoggingMode.Error;

        public static Android.App.Application Application { get; set; }

        internal static MobilePrivacyStatus PrivacyStatus { get; private set; } = MobilePrivacyStatus.Unknown;

        internal static string AppId { get; private set; }

        public static void SetWrapperType(WrapperType wrapperType)
        {
        }

        public static void SetPrivacyStatus(MobilePrivacyStatus privacyStatus) => PrivacyStatus = privacyStatus;

        public static void ConfigureWithAppID(string appId) => AppId = appId;

        public static void Start(IAdobeCallback completionCallback)
        {
            Android.Host.Device.Loop.Post(() => completionCallback?.Call(null));
        }

        public static void LifecycleStart(IDictionary<string, string> additionalContextData)
        {
        }

        public static void LifecyclePause()
        {
        }

        public static void TrackState(string state, IDictionary<string, string> contextData) => Android.Host.Device.RecordAnalytics("adobe state " + state + Describe(contextData));

        public static void TrackAction(string action, IDictionary<string, string> contextData) => Android.Host.Device.RecordAnalytics("adobe action " + action + Describe(contextData));

        static string Describe(IDictionary<string, string> data) => data == null ? string.Empty : " {" + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}
