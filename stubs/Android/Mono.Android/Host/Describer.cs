// Part of the stand-in device (not an Android API): reads the view trees of the windows for the host,
// and finds the view a host command names ("id", "id[2]" for the third view with that id, or
// 'Some text' for a view showing that text).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    internal static class Describer
    {
        public static Screen Screen(bool includeHidden)
        {
            var screen = new Screen();
            var top = Device.Activities.Top;
            if (top != null)
            {
                screen.Activity = Window("activity", top.GetType().Name, top.Title, top.Decor, includeHidden);
                foreach (var dialog in Device.Windows.Over(top))
                    screen.Dialogs.Add(Window("dialog", dialog.GetType().Name, dialog.TitleText, dialog.Decor, includeHidden));
            }
            screen.Toasts = Device.Windows.NewToasts();
            return screen;
        }

        static WindowInfo Window(string kind, string type, string title, DecorView root, bool includeHidden)
        {
            var info = new WindowInfo { Kind = kind, Type = type, Title = title };
            foreach (var child in root.ChildViews) Walk(child, 0, includeHidden, info.Views);
            return info;
        }

        static void Walk(View view, int depth, bool includeHidden, List<ViewInfo> list)
        {
            if (!includeHidden && view.Visibility != ViewStates.Visible) return;
            var info = Describe(view);
            var listed = info.IdName != null || !string.IsNullOrEmpty(info.Text) || info.Items != null || info.Image != null || info.Clickable || info.Editable || info.Error != null;
            if (listed)
            {
                info.Depth = depth;
                list.Add(info);
            }
            foreach (var child in view.ChildViews)
            {
                if (!includeHidden && view is ViewGroup group && !group.ShowsChild(child)) continue;
                Walk(child, listed ? depth + 1 : depth, includeHidden, list);
            }
        }

        public static ViewInfo Describe(View view)
        {
            var info = new ViewInfo
            {
                IdName = view.Id == -1 ? null : Device.Resources.NameOf(view.Id),
                Type = view.GetType().Name,
                Shown = view.IsShown,
                Enabled = view.Enabled,
                Focused = view.IsFocused,
                Clickable = view.TakesTaps && !(view is EditText),
            };
            view.Describe(info);
            return info;
        }

        public static string FirstText(View view)
        {
            if (view is TextView text && !string.IsNullOrEmpty(text.Text)) return text.Text;
            foreach (var child in view.ChildViews)
            {
                var found = FirstText(child);
                if (found != null) return found;
            }
            return null;
        }

        // The top window: the last dialog over the top activity, or the activity.
        public static DecorView TopWindow()
        {
            var top = Device.Activities.Top;
            if (top == null) throw new DeviceException("The app has no activity on screen.");
            var dialog = Device.Windows.Over(top).LastOrDefault();
            return dialog != null ? dialog.Decor : top.Decor;
        }

        public static View Find(string selector)
        {
            var root = TopWindow();
            var name = selector.Trim();
            var index = 0;
            Func<View, bool> match;
            if (name.Length >= 2 && (name[0] == '\'' || name[0] == '"') && name[name.Length - 1] == name[0])
            {
                var text = name.Substring(1, name.Length - 2);
                match = v => v is TextView t && t.Text == text;
            }
            else
            {
                var bracket = name.IndexOf('[');
                if (bracket > 0 && name.EndsWith("]", StringComparison.Ordinal))
                {
                    index = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2));
                    name = name.Substring(0, bracket);
                }
                match = v => v.Id != -1 && Device.Resources.NameOf(v.Id) == name;
            }
            var found = All(root).Where(v => v.IsShown && match(v)).ToList();
            if (found.Count == 0)
            {
                var hidden = All(root).Any(match);
                throw new DeviceException(hidden ? $"View {selector} is not shown." : $"No view {selector} on the top window.");
            }
            if (index >= found.Count) throw new DeviceException($"Only {found.Count} views {name} on the top window.");
            return found[index];
        }

        // The views on screen in the top window.
        public static IEnumerable<View> ShownViews() => All(TopWindow()).Where(v => v.IsShown);

        static IEnumerable<View> All(View view)
        {
            yield return view;
            foreach (var child in view.ChildViews)
                foreach (var v in All(child)) yield return v;
        }
    }
}
