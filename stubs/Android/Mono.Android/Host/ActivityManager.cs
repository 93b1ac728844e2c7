// Part of the stand-in device (not an Android API): the back stack of activities. Starting and
// finishing are posted to the UI thread, as on Android; the lifecycle runs OnCreate / OnStart /
// OnResume on the new activity, OnPause / OnStop on the one it covers, and a finished activity's
// result reaches its caller's OnActivityResult before the caller resumes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Host
{
    internal sealed class ActivityManager
    {
        readonly List<Activity> stack = new List<Activity>();

        public IReadOnlyList<Activity> Stack => stack;

        public Activity Top => stack.LastOrDefault();

        public void Start(Intent intent, Activity from, int requestCode)
        {
            var copy = new Intent(intent);
            Device.Loop.Post(() => Launch(copy, from, requestCode));
        }

        public void Finish(Activity activity)
        {
            if (activity.Finishing) return;
            activity.Finishing = true;
            Device.Loop.Post(() => Remove(activity));
        }

        // Finishes the activity and those below it (the stand-in device has one task).
        public void FinishAffinity(Activity activity)
        {
            var index = stack.IndexOf(activity);
            var doomed = index < 0 ? new List<Activity> { activity } : stack.Take(index + 1).ToList();
            foreach (var a in doomed) a.Finishing = true;
            Device.Loop.Post(() =>
            {
                foreach (var a in Enumerable.Reverse(doomed)) Remove(a);
            });
        }

        public void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            // Every requested permission comes back Granted on a later pass of the UI loop, with
            // no prompt; on Android the system asks the user, who may deny it.
            Device.Loop.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
        }

        public void Launch(Intent intent, Activity from, int requestCode)
        {
            var type = intent.Component;
            if (type == null)
            {
                // Any intent without a component goes outside the app here; on Android an implicit
                // intent is matched against intent filters, including those of the app's own
                // activities, so it could start one of them.
                Device.External(intent, from, requestCode);
                return;
            }
            var flags = intent.Flags;
            var doomed = new List<Activity>();
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
            {
                doomed.AddRange(stack);
            }
            else if (flags.HasFlag(ActivityFlags.ClearTop) || flags.HasFlag(ActivityFlags.ReorderToFront))
            {
                var existing = stack.LastOrDefault(a => a.GetType() == type && !a.Finishing);
                if (existing != null)
                {
                    if (flags.HasFlag(ActivityFlags.ClearTop))
                    {
                        doomed.AddRange(stack.Skip(stack.IndexOf(existing) + 1));
                        if (!flags.HasFlag(ActivityFlags.SingleTop)) doomed.Add(existing);
                    }
                    if (!doomed.Contains(existing))
                    {
                        BringToFront(existing, intent, doomed);
                        return;
                    }
                }
            }
            else if (flags.HasFlag(ActivityFlags.SingleTop) && Top != null && Top.GetType() == type && !Top.Finishing)
            {
                Top.PerformNewIntent(intent);
                return;
            }

            var covered = Top;
            if (covered != null && covered.State == ActivityState.Resumed) covered.PerformPause();
            foreach (var a in doomed) a.Finishing = true;
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            // As in the manifest, the label is a text or a "@string/name" of the values.
            activity.Title = Device.Resources.ResolveText(type.GetCustomAttribute<ActivityAttribute>()?.Label);
            if (requestCode >= 0)
            {
                activity.ResultTo = from;
                activity.RequestCode = requestCode;
            }
            stack.Add(activity);
            Device.Notify(DeviceEventKind.Activity, type.Name);
            activity.PerformCreate();
            if (activity.Finishing && stack.Contains(activity))
            {
                // Finish() inside OnCreate: the activity never shows.
                Remove(activity);
            }
            else
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            foreach (var a in doomed) Remove(a);
            if (covered != null && stack.Contains(covered) && covered.State == ActivityState.Paused && covered != Top) covered.PerformStop();
        }

        void BringToFront(Activity existing, Intent intent, List<Activity> doomed)
        {
            var covered = Top;
            if (covered != existing && covered != null && covered.State == ActivityState.Resumed) covered.PerformPause();
            foreach (var a in doomed) a.Finishing = true;
            foreach (var a in Enumerable.Reverse(doomed)) Destroy(a);
            stack.Remove(existing);
            stack.Add(existing);
            existing.PerformNewIntent(intent);
            Resume(existing);
            if (covered != null && covered != existing && stack.Contains(covered) && covered.State == ActivityState.Paused) covered.PerformStop();
            Device.Notify(DeviceEventKind.Activity, existing.GetType().Name);
        }

        // Takes a finishing activity off the stack; the one below comes back if it was on top.
        void Remove(Activity activity)
        {
            if (!stack.Contains(activity)) return;
            var wasTop = activity == Top;
            if (activity.State == ActivityState.Resumed) activity.PerformPause();
            stack.Remove(activity);
            DeliverResult(activity);
            if (wasTop)
            {
                var next = stack.LastOrDefault(a => !a.Finishing);
                if (next != null && next == Top) Resume(next);
            }
            Destroy(activity);
            if (stack.Count == 0) Device.Notify(DeviceEventKind.Closed, "the app has no activity left");
            else if (wasTop && !Top.Finishing) Device.Notify(DeviceEventKind.Activity, Top.GetType().Name);
        }

        void DeliverResult(Activity finished)
        {
            var caller = finished.ResultTo;
            if (caller == null || !stack.Contains(caller) || caller.Finishing) return;
            caller.PendingResults.Add((finished.RequestCode, finished.ResultCode, finished.ResultData));
            if (caller.State == ActivityState.Resumed)
            {
                foreach (var result in caller.PendingResults.ToArray())
                {
                    caller.PendingResults.Remove(result);
                    caller.DispatchActivityResult(result.RequestCode, result.ResultCode, result.Data);
                }
            }
        }

        void Resume(Activity activity)
        {
            if (activity.State == ActivityState.Resumed) return;
            if (activity.State == ActivityState.Stopped)
            {
                activity.PerformRestart();
                activity.PerformStart();
            }
            activity.PerformResume();
        }

        void Destroy(Activity activity)
        {
            stack.Remove(activity);
            Device.Windows.RemoveAll(activity);
            if (activity.State == ActivityState.Destroyed) return;
            if (activity.State == ActivityState.Resumed) activity.PerformPause();
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started) activity.PerformStop();
            activity.PerformDestroy();
        }

        public void Clear()
        {
            foreach (var activity in Enumerable.Reverse(stack.ToList()))
            {
                activity.Finishing = true;
                UiLoop.Guard(() => Destroy(activity));
            }
            stack.Clear();
        }
    }
}
