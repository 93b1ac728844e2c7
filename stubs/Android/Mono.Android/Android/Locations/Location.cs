// Stand-in for Android.Locations.Location (Mono.Android): a position fix.
namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) => Provider = provider;

        public string Provider { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public long Time { get; set; }

        public override string ToString() => "Location[" + Provider + " " + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
}
