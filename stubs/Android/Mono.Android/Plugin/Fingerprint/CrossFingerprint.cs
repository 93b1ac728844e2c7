// Stand-in for Plugin.Fingerprint.CrossFingerprint (the Fingerprint plugin): the device's fingerprint
// reader. Authenticating shows the system prompt over the top activity until the host answers
// (Android.Host.Device.AnswerFingerprint) or the user cancels it.
using System.Threading;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new DeviceFingerprint();

        // The activity the prompt shows over (the top activity when it gives none).
        internal static System.Func<Android.App.Activity> ActivityResolver { get; private set; }

        public static void SetCurrentActivityResolver(System.Func<Android.App.Activity> resolver) => ActivityResolver = resolver;

        sealed class DeviceFingerprint : IFingerprint
        {
            public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(true);

            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default) =>
                Android.Host.Device.OnUiThread(() => Android.Host.FingerprintPrompt.Show(authRequestConfig, cancellationToken));
        }
    }
}
