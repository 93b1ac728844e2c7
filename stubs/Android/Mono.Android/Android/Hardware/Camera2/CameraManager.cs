// Stand-in for Android.Hardware.Camera2 (Mono.Android): a placeholder. The app imports the namespace
// and uses nothing from it.
namespace Android.Hardware.Camera2
{
    public sealed class CameraManager : Java.Lang.Object
    {
        CameraManager()
        {
        }
    }
}
