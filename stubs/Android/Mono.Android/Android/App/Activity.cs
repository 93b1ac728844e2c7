// Stand-in for Android.App.Activity (Mono.Android): a screen of the app on the stand-in device. The
// device (Android.Host.ActivityManager) creates it and runs its lifecycle on the UI thread; its
// window holds the views of its content layout.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        DecorView decor;
        Window window;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public Intent Intent { get; set; }

        public Application Application => Device.Application;

        public Window Window => window ?? (window = new Window(Decor));

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public View CurrentFocus => decor?.Focused;

        public bool IsFinishing => Finishing;

        public virtual string Title { get; set; }

        internal DecorView Decor => decor ?? (decor = new DecorView(this, this));

        internal ActivityState State { get; set; }

        internal bool Finishing { get; set; }

        internal Activity ResultTo { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Result ResultCode { get; set; } = Result.Canceled;

        internal Intent ResultData { get; set; }

        internal List<(int RequestCode, Result ResultCode, Intent Data)> PendingResults { get; } = new List<(int, Result, Intent)>();

        public T FindViewById<T>(int id) where T : View => View.Cast<T>(FindViewById(id), id);

        public View FindViewById(int id) => Decor.FindViewById(id);

        public virtual void SetContentView(int layoutResID) => Decor.SetContent(Inflater.Inflate(this, layoutResID, Decor, false));

        public virtual void SetContentView(View view) => Decor.SetContent(view);

        public void RunOnUiThread(Action action)
        {
            if (Device.Loop.IsUiThread) action();
            else Device.Loop.Post(action);
        }

        public void StartActivityForResult(Intent intent, int requestCode) => Device.Activities.Start(intent, this, requestCode);

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
            ResultData = null;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish() => Device.Activities.Finish(this);

        public void FinishAffinity() => Device.Activities.FinishAffinity(this);

        /// <summary>
        /// The transition is dropped because this body does nothing, whereas Android swaps in the
        /// given enter and exit animations for the pending activity change.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void RequestPermissions(string[] permissions, int requestCode) => Device.Activities.RequestPermissions(this, permissions, requestCode);

        /// <summary>
        /// Every permission reads as granted in this stub, whatever was asked or answered, whereas
        /// Android reports Denied until the user has granted it.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        /// <summary>
        /// This is always false here, so rationale screens never come up, whereas Android gives
        /// true once the user has turned the request down without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        // The device drives the lifecycle through these; the Dispatch* hooks let the support
        // library classes pass it on to their fragments.
        internal void PerformCreate()
        {
            State = ActivityState.Created;
            // No saved state ever reaches OnCreate in this stub, whereas Android passes the bundle
            // saved by OnSaveInstanceState when it recreates an activity.
            OnCreate(null);
            DispatchCreated();
        }

        internal void PerformStart()
        {
            State = ActivityState.Started;
            OnStart();
            DispatchStart();
        }

        internal void PerformRestart() => OnRestart();

        internal void PerformResume()
        {
            State = ActivityState.Resumed;
            Decor.Attached = true;
            foreach (var result in PendingResults.ToArray())
            {
                PendingResults.Remove(result);
                DispatchActivityResult(result.RequestCode, result.ResultCode, result.Data);
            }
            OnResume();
            DispatchResume();
        }

        internal void PerformPause()
        {
            State = ActivityState.Paused;
            DispatchPause();
            OnPause();
        }

        internal void PerformStop()
        {
            State = ActivityState.Stopped;
            DispatchStop();
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            Decor.Attached = false;
            DispatchDestroy();
            OnDestroy();
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal virtual void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal virtual void DispatchCreated()
        {
        }

        internal virtual void DispatchStart()
        {
        }

        internal virtual void DispatchResume()
        {
        }

        internal virtual void DispatchPause()
        {
        }

        internal virtual void DispatchStop()
        {
        }

        internal virtual void DispatchDestroy()
        {
        }

        // A back press as the device delivers it: the key first, then OnBackPressed.
        internal void PerformBack()
        {
            if (!OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back))) OnBackPressed();
        }
    }

    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }
}
