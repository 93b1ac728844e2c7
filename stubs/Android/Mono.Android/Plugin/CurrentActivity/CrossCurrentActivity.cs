// Stand-in for Plugin.CurrentActivity (the CurrentActivity plugin): the activity on top of the
// stand-in device.
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new DeviceCurrentActivity();

        sealed class DeviceCurrentActivity : ICurrentActivity
        {
            public Activity Activity => Android.Host.Device.Activities.Top;
        }
    }
}
