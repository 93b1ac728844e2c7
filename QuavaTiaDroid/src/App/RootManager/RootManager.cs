using Android.Content;
using Android.Content.PM;

namespace QuavaTia.Droid.App.RootManager
{
    /// <summary>
    /// Tells whether the device is rooted, by looking for the apps that manage root access.
    /// </summary>
    public class RootManager
    {
        private static readonly string[] RootPackages =
        {
            "com.topjohnwu.magisk",
            "eu.chainfire.supersu",
            "com.noshufou.android.su",
            "com.koushikdutta.superuser",
            "com.thirdparty.superuser",
            "com.yellowes.su"
        };

        public static bool IsDeviceRooted(Context context)
        {
            foreach (string package in RootPackages)
            {
                try
                {
                    context.PackageManager.GetPackageInfo(package, 0);
                    return true;
                }
                catch (PackageManager.NameNotFoundException)
                {
                    // Not installed: look for the next one.
                }
            }
            return false;
        }
    }
}
