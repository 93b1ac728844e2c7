// Stand-in for Android.Gms.Maps.Model.Marker (Xamarin.GooglePlayServices.Maps): a marker kept on its
// map, with its tag and info window state.
namespace Android.Gms.Maps.Model
{
    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(GoogleMap map, MarkerOptions options)
        {
            Map = map;
            Position = options.Position ?? throw new Java.Lang.IllegalArgumentException("no position in marker options");
            Title = options.Title;
        }

        internal GoogleMap Map { get; }

        internal string Id => "m" + Map.IndexOf(this);

        internal bool InfoWindowShown { get; private set; }

        public LatLng Position { get; }

        public string Title { get; }

        public Java.Lang.Object Tag { get; set; }

        public void ShowInfoWindow() => InfoWindowShown = true;

        public override string ToString() => (Title ?? Id) + " " + Position;
    }
}
