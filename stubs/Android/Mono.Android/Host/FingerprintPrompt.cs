// Part of the stand-in device (not an Android API): the system's fingerprint prompt, a dialog over
// the top activity with the app's title and reason and a cancel button. The host answers it
// (Device.AnswerFingerprint); cancelling it, or the activity going away, ends it as Canceled.
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using Plugin.Fingerprint.Abstractions;

namespace Android.Host
{
    internal sealed class FingerprintPrompt : Dialog
    {
        readonly TaskCompletionSource<FingerprintAuthenticationResult> result = new TaskCompletionSource<FingerprintAuthenticationResult>(TaskCreationOptions.RunContinuationsAsynchronously);

        FingerprintPrompt(Activity activity, AuthenticationRequestConfiguration config) : base(activity)
        {
            SetTitle(config.Title);
            var layout = new LinearLayout(activity) { Orientation = Orientation.Vertical };
            layout.AddView(new TextView(activity) { Text = config.Reason });
            layout.AddView(new TextView(activity) { Text = "Toca el sensor de huella" });
            var cancel = new Button(activity) { Text = config.CancelTitle ?? "Cancelar" };
            cancel.Click += (sender, e) => Cancel();
            layout.AddView(cancel);
            SetContentView(layout);
            DismissEvent += (sender, e) => End(FingerprintAuthenticationResultStatus.Canceled);
        }

        internal static FingerprintPrompt Showing { get; private set; }

        public static Task<FingerprintAuthenticationResult> Show(AuthenticationRequestConfiguration config, CancellationToken cancellationToken)
        {
            var activity = Plugin.Fingerprint.CrossFingerprint.ActivityResolver?.Invoke();
            if (activity == null || activity.Finishing || !Device.Activities.Stack.Contains(activity)) activity = Device.Activities.Top;
            if (activity == null || Showing != null)
                return Task.FromResult(new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.UnknownError, ErrorMessage = "The fingerprint reader is busy." });
            var prompt = new FingerprintPrompt(activity, config);
            Showing = prompt;
            cancellationToken.Register(() => Device.Loop?.Post(() => prompt.Dismiss()));
            prompt.Show();
            Device.Notify(DeviceEventKind.Request, "fingerprint: " + config.Title + " (answer it)");
            return prompt.result.Task;
        }

        // The host's answer: the finger was recognised or not.
        public void Answer(bool recognised)
        {
            End(recognised ? FingerprintAuthenticationResultStatus.Succeeded : FingerprintAuthenticationResultStatus.Failed);
            Dismiss();
        }

        void End(FingerprintAuthenticationResultStatus status)
        {
            if (Showing == this) Showing = null;
            result.TrySetResult(new FingerprintAuthenticationResult
            {
                Status = status,
                ErrorMessage = status == FingerprintAuthenticationResultStatus.Succeeded ? null : status == FingerprintAuthenticationResultStatus.Failed ? "Huella no reconocida" : "Cancelado",
            });
        }

        internal static void Reset() => Showing = null;
    }
}
