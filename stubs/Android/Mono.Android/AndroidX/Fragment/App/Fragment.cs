// Stand-in for AndroidX.Fragment.App.Fragment (Xamarin.AndroidX.Fragment): a part of an activity's
// screen, driven by its FragmentManager through the fragment lifecycle.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public View View { get; internal set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        public bool IsAdded => Manager != null && !Removing;

        public bool IsHidden { get; internal set; }

        public bool IsDetached { get; internal set; }

        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsShown;

        public Resources Resources => Activity.Resources;

        public FragmentManager FragmentManager => Manager;

        /// <summary>
        /// When the fragment is not added, this gives null. AndroidX's ParentFragmentManager throws
        /// IllegalStateException instead.
        /// </summary>
        public FragmentManager ParentFragmentManager => Manager;

        /// <summary>
        /// Here a manager is created even before the fragment is attached. AndroidX throws
        /// IllegalStateException in that case.
        /// </summary>
        public FragmentManager ChildFragmentManager
        {
            get
            {
                if (Children != null) return Children;
                Children = new FragmentManager(Activity, this);
                Children.MoveTo(State);
                return Children;
            }
        }

        internal FragmentManager Manager { get; set; }

        internal FragmentManager Children { get; private set; }

        internal FragmentState State { get; set; }

        internal bool Removing { get; set; }

        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.");

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");

        public string GetString(int resId) => RequireContext().GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => RequireContext().GetString(resId, formatArgs);

        public void StartActivity(Intent intent)
        {
            if (Activity == null) throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
            Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (Activity == null) throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
            Activity.StartActivityFromFragment(this, intent, requestCode);
        }

        /// <summary>
        /// No prompt is shown. The result is posted on the next loop turn, with every entry left at
        /// the enum default, Permission.Granted. On Android the user answers a dialog first.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var granted = new Permission[permissions.Length];
            Android.Host.Device.Loop.Post(() => OnRequestPermissionsResult(requestCode, permissions, granted));
        }

        /// <summary>
        /// Always false here. On Android it is true after the user has denied the permission once.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnLowMemory()
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        // The steps of the lifecycle, as the manager takes the fragment up and down.
        internal virtual void PerformCreate()
        {
            OnAttach(Activity);
            OnCreate(null);
        }

        internal virtual View PerformCreateView(ViewGroup container)
        {
            var view = OnCreateView(LayoutInflater.From(Activity), container, null);
            View = view;
            if (view != null) OnViewCreated(view, null);
            return view;
        }

        internal virtual void PerformStart() => OnStart();

        internal virtual void PerformStop() => OnStop();

        internal virtual void PerformDestroyView()
        {
            OnDestroyView();
        }

        internal virtual void PerformDestroy()
        {
            OnDestroy();
            OnDetach();
        }

        public override string ToString() => GetType().Name + (Tag != null ? "{tag=" + Tag + "}" : string.Empty);
    }

    internal enum FragmentState
    {
        Initializing,
        Created,
        Started,
        Resumed,
    }
}
