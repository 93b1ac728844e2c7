// Stand-in for Android.Content.Context (Mono.Android): the app's access to the stand-in device
// (resources, starting activities, system services).
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";

        public virtual Resources Resources => Device.AppResources;

        public virtual Context ApplicationContext => Device.Application;

        public virtual AssetManager Assets { get; } = new AssetManager();

        public virtual string PackageName => Device.PackageName;

        public virtual PackageManager PackageManager => Device.Packages;

        public virtual ContentResolver ContentResolver => Device.ContentResolver;

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public ColorStateList GetColorStateList(int id) => Resources.GetColorStateList(id);

        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        public int GetColor(int id) => Resources.GetColor(id);

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public virtual void StartActivity(Intent intent) => Device.Activities.Start(intent, this as Android.App.Activity, -1);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new InputMethodManager();
                case LocationService:
                    return Device.LocationManager;
                case NotificationService:
                    return Device.Notifications;
                // Only these three names give a service in this stub and any other gives null,
                // whereas Android also returns its other system services by name.
                default:
                    return null;
            }
        }
    }
}
