// Stand-in for Android.Locations.LocationManager (Mono.Android): the device's location, as the host
// sets it (Android.Host.Device.SetLocation, Device.LocationEnabled). Both providers give the same
// position; a listener hears each new position on the UI thread until it is removed.
using System.Collections.Generic;
using System.Linq;

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        readonly List<(string Provider, ILocationListener Listener)> listeners = new List<(string, ILocationListener)>();

        internal LocationManager()
        {
        }

        // The device's position, or null before the host set one.
        internal Location Last => Host.Device.LastLocation;

        public bool IsProviderEnabled(string provider) => Host.Device.LocationEnabled || provider == PassiveProvider;

        public Location GetLastKnownLocation(string provider)
        {
            var last = Last;
            if (last == null || !IsProviderEnabled(provider)) return null;
            return new Location(provider) { Latitude = last.Latitude, Longitude = last.Longitude, Time = last.Time };
        }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (provider != GpsProvider && provider != NetworkProvider && provider != PassiveProvider)
                throw new Java.Lang.IllegalArgumentException("provider doesn't exist: " + provider);
            listeners.RemoveAll(l => l.Listener == listener && l.Provider == provider);
            listeners.Add((provider, listener));
        }

        public void RemoveUpdates(ILocationListener listener) => listeners.RemoveAll(l => l.Listener == listener);

        // The host moved the device (on the UI thread).
        internal void LocationChanged()
        {
            if (!Host.Device.LocationEnabled) return;
            foreach (var (provider, listener) in listeners.ToList())
            {
                if (!listeners.Contains((provider, listener))) continue;
                listener.OnLocationChanged(GetLastKnownLocation(provider));
            }
        }

        // The host turned location on or off (on the UI thread).
        internal void EnabledChanged(bool enabled)
        {
            foreach (var (provider, listener) in listeners.ToList())
            {
                if (enabled) listener.OnProviderEnabled(provider);
                else listener.OnProviderDisabled(provider);
            }
        }
    }
}
