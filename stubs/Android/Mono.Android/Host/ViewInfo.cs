// Part of the stand-in device (not an Android API): what the host sees of a view, a window and the
// screen.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Android.Host
{
    public sealed class ViewInfo
    {
        public int Depth { get; set; }

        // The id's name in the app's Resource.Id (framework ids as "android:name"), or null.
        public string IdName { get; set; }

        public string Type { get; set; }

        public string Text { get; set; }

        public string Hint { get; set; }

        public string Error { get; set; }

        public bool Shown { get; set; }

        public bool Enabled { get; set; }

        public bool? Checked { get; set; }

        public bool Focused { get; set; }

        public bool Clickable { get; set; }

        public bool Editable { get; set; }

        public bool Password { get; set; }

        public string Image { get; set; }

        // An adapter view's items (a spinner's choices, a list's rows) and the selected one.
        public List<string> Items { get; set; }

        public string Selected { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder(new string(' ', Depth * 2));
            if (IdName != null) sb.Append('#').Append(IdName).Append(' ');
            sb.Append(Type);
            if (!string.IsNullOrEmpty(Text)) sb.Append(" \"").Append(Password ? new string('*', Text.Length) : Text).Append('"');
            if (!string.IsNullOrEmpty(Hint)) sb.Append(" hint=\"").Append(Hint).Append('"');
            if (Selected != null) sb.Append(" selected=\"").Append(Selected).Append('"');
            if (Items != null) sb.Append(" items=[").Append(string.Join(" | ", Items)).Append(']');
            if (Image != null) sb.Append(" image=").Append(Image);
            var flags = new List<string>();
            if (!Shown) flags.Add("hidden");
            if (!Enabled) flags.Add("disabled");
            if (Checked == true) flags.Add("checked");
            if (Checked == false) flags.Add("unchecked");
            if (Focused) flags.Add("focused");
            if (Editable) flags.Add("editable");
            if (Clickable) flags.Add("clickable");
            if (flags.Count > 0) sb.Append(" (").Append(string.Join(", ", flags)).Append(')');
            if (!string.IsNullOrEmpty(Error)) sb.Append(" error=\"").Append(Error).Append('"');
            return sb.ToString();
        }
    }

    public sealed class WindowInfo
    {
        // "activity" or "dialog".
        public string Kind { get; set; }

        // The activity's or dialog's class name.
        public string Type { get; set; }

        public string Title { get; set; }

        public List<ViewInfo> Views { get; set; } = new List<ViewInfo>();

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(Kind).Append(' ').Append(Type);
            if (!string.IsNullOrEmpty(Title)) sb.Append(" \"").Append(Title).Append('"');
            sb.AppendLine();
            foreach (var view in Views) sb.Append("  ").AppendLine(view.ToString());
            return sb.ToString();
        }
    }

    public sealed class Screen
    {
        // Null when the app has no activity left.
        public WindowInfo Activity { get; set; }

        // The dialogs shown over the activity, the top one last.
        public List<WindowInfo> Dialogs { get; set; } = new List<WindowInfo>();

        // The toasts shown since the previous look at the screen.
        public List<string> Toasts { get; set; } = new List<string>();

        // The window that takes the user's input.
        public WindowInfo Top => Dialogs.Count > 0 ? Dialogs[Dialogs.Count - 1] : Activity;

        public ViewInfo Find(string idName) => Top?.Views.FirstOrDefault(v => v.IdName == idName);

        public override string ToString()
        {
            var sb = new StringBuilder();
            if (Activity == null) sb.AppendLine("(no activity)");
            else sb.Append(Activity);
            foreach (var dialog in Dialogs) sb.Append(dialog);
            foreach (var toast in Toasts) sb.Append("toast \"").Append(toast).AppendLine("\"");
            return sb.ToString();
        }
    }

    public enum DeviceEventKind
    {
        // An activity came to the top.
        Activity,
        Dialog,
        Toast,
        // An intent for another app (browser, settings, ...).
        Intent,
        // A file another app opened for the app (Device.OpenedFiles).
        File,
        Crash,
        // The last activity finished.
        Closed,
        // The app waits for the host: a photo (Device.HandInPhoto), a fingerprint
        // (Device.AnswerFingerprint).
        Request,
        Log,
    }

    public sealed class DeviceEvent
    {
        public DeviceEvent(DeviceEventKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public DeviceEventKind Kind { get; }

        public string Text { get; }

        public override string ToString() => Kind.ToString().ToLowerInvariant() + ": " + Text;
    }

    public class DeviceException : System.Exception
    {
        public DeviceException(string message) : base(message)
        {
        }
    }
}
