// Stand-in for Android.Gms.Maps.Model.LatLng (Xamarin.GooglePlayServices.Maps).
using System.Globalization;

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = System.Math.Max(-90, System.Math.Min(90, latitude));
            // Longitude is kept as given, so 190 stays 190; the Maps library wraps it into -180 up
            // to below 180, giving -170.
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public override bool Equals(object obj) => obj is LatLng other && other.Latitude == Latitude && other.Longitude == Longitude;

        public override int GetHashCode() => Latitude.GetHashCode() ^ Longitude.GetHashCode();

        public override string ToString() => "lat/lng: (" + Latitude.ToString(CultureInfo.InvariantCulture) + "," + Longitude.ToString(CultureInfo.InvariantCulture) + ")";
    }
}
