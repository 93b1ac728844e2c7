// Stand-in for Android.Graphics.Canvas (Mono.Android): draws on a bitmap; the stand-in device keeps
// no pixels, so drawing leaves the bitmap as it was.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            if (bitmap == null) throw new System.NullReferenceException("Object reference not set to an instance of an object.");
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }
    }
}
