// Stand-in for Xam.Plugin.Connectivity (not served here): the device's network state, on by
// default; the device console and the tests turn it off and on (Android.Host.Device.Network).
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public class DeviceConnectivity : IConnectivity
    {
        public bool IsConnected
        {
            get => Android.Host.Device.Network;
            set => Android.Host.Device.Network = value;
        }
    }

    public static class CrossConnectivity
    {
        public static DeviceConnectivity Current { get; } = new DeviceConnectivity();
    }
}
