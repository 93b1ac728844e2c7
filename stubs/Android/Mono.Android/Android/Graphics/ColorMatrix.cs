// Stand-in for Android.Graphics.ColorMatrix (Mono.Android): keeps the saturation set on it.
namespace Android.Graphics
{
    public class ColorMatrix : Java.Lang.Object
    {
        internal float Saturation { get; private set; } = 1;

        public void SetSaturation(float sat) => Saturation = sat;
    }
}
