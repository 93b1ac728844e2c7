// Stand-in for Android.Gms.Maps.Model.CameraPosition (Xamarin.GooglePlayServices.Maps).
namespace Android.Gms.Maps.Model
{
    public sealed class CameraPosition : Java.Lang.Object
    {
        internal CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }

        public float Zoom { get; }

        public static Builder InvokeBuilder() => new Builder();

        public sealed class Builder : Java.Lang.Object
        {
            LatLng target;
            float zoom;

            public Builder Target(LatLng location)
            {
                target = location;
                return this;
            }

            public Builder Zoom(float zoom)
            {
                this.zoom = zoom;
                return this;
            }

            /// <summary>
            /// With no Target set, this stub builds a position whose target is null, unlike the
            /// Maps library, which throws.
            /// </summary>
            public CameraPosition Build() => new CameraPosition(target, zoom);
        }
    }
}
