// Stand-in for Android.Graphics.Paint (Mono.Android).
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        internal ColorFilter ColorFilter { get; private set; }

        public ColorFilter SetColorFilter(ColorFilter filter)
        {
            ColorFilter = filter;
            return filter;
        }
    }
}
