// Stand-in for Android.Runtime.ResourceIdManager (Mono.Android). On Android it copies the app's
// resource ids into the libraries' Resource classes; the stand-in device does that when it starts
// (Android.Host.ResourceTable), so this call has nothing left to do.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
