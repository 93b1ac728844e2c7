// Stand-in for Xam.Plugin.Connectivity (not served here): the device's network state, on by
// default; the device console and the tests turn it off and on.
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
        public bool IsConnected { get; set; } = true;
    }

    public static class CrossConnectivity
    {
        public static DeviceConnectivity Current { get; } = new DeviceConnectivity();
    }
}
