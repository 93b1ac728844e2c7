// Stand-in for Android.Widget.Toast (Mono.Android): a short message; the stand-in device records it
// and shows it to the host with the screen.
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        readonly TextView message;

        Toast(Context context, string text, ToastLength duration)
        {
            Context = context;
            Duration = duration;
            message = new TextView(context) { Id = Android.Resource.Id.Message, Text = text };
            var layout = new LinearLayout(context);
            layout.AddView(message);
            View = layout;
        }

        public Context Context { get; }

        public ToastLength Duration { get; set; }

        // The toast's own layout (with the message at Android.Resource.Id.Message), as on Android
        // before API level 30.
        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => new Toast(context, text?.ToString(), duration);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context, context.GetString(resId), duration);

        public void SetText(string text) => message.Text = text;

        public void Show() => Device.Windows.ShowToast(message.Text);
    }
}
