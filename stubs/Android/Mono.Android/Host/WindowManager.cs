// Part of the stand-in device (not an Android API): the dialogs shown over the activities, and the
// toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace Android.Host
{
    internal sealed class WindowManager
    {
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<string> toasts = new List<string>();
        int toastsSeen;

        public IReadOnlyList<Dialog> Dialogs => dialogs;

        public IReadOnlyList<string> Toasts
        {
            get
            {
                lock (toasts) return toasts.ToList();
            }
        }

        public void Show(Dialog dialog)
        {
            var owner = dialog.OwnerActivity;
            if (owner == null || owner.Finishing || owner.State == ActivityState.Destroyed || !Device.Activities.Stack.Contains(owner))
                throw new Android.Views.WindowManagerBadTokenException("Unable to add window -- token is not valid; is your activity running?");
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
            Device.Notify(DeviceEventKind.Dialog, DialogTitle(dialog));
        }

        public void Hide(Dialog dialog)
        {
            dialogs.Remove(dialog);
        }

        public void Remove(Dialog dialog)
        {
            dialogs.Remove(dialog);
        }

        // An activity's windows go with it.
        public void RemoveAll(Activity owner)
        {
            foreach (var dialog in dialogs.Where(d => d.OwnerActivity == owner).ToList()) dialog.Dismiss();
        }

        public IEnumerable<Dialog> Over(Activity activity) => dialogs.Where(d => d.OwnerActivity == activity);

        public void ShowToast(string text)
        {
            // Toasts are only recorded as text, with no duration. Each stays listed until Clear,
            // whereas Android's disappear.
            lock (toasts) toasts.Add(text);
            Device.Notify(DeviceEventKind.Toast, text);
        }

        public List<string> NewToasts()
        {
            lock (toasts)
            {
                var fresh = toasts.Skip(toastsSeen).ToList();
                toastsSeen = toasts.Count;
                return fresh;
            }
        }

        internal static string DialogTitle(Dialog dialog)
        {
            var title = dialog.TitleText;
            if (title == null)
            {
                var text = Describer.FirstText(dialog.Decor);
                title = text ?? dialog.GetType().Name;
            }
            return title;
        }

        public void Clear()
        {
            dialogs.Clear();
            lock (toasts)
            {
                toasts.Clear();
                toastsSeen = 0;
            }
        }
    }
}
