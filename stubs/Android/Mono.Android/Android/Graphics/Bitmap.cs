// Stand-in for Android.Graphics.Bitmap (Mono.Android): an image of the stand-in device. It keeps the
// encoded bytes of the photo it came from (a file the host handed in) and its size; scaling,
// cropping, rotating and drawing change only the size it reports, and Compress writes the photo's
// own bytes (the stand-in has no image codec).
using System.IO;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(byte[] encoded, int width, int height)
        {
            Encoded = encoded;
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        internal byte[] Encoded { get; }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(Encoded, 0, Encoded.Length);
            return true;
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src.Encoded, dstWidth, dstHeight);

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            if (x < 0 || y < 0 || x + width > source.Width || y + height > source.Height)
                throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width() and y + height must be <= bitmap.height()");
            var turned = m != null && m.QuarterTurns % 2 != 0;
            return new Bitmap(source.Encoded, turned ? height : width, turned ? width : height);
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat(string name) => Name = name;

            public static CompressFormat Png { get; } = new CompressFormat("PNG");

            internal string Name { get; }

            public override string ToString() => Name;
        }
    }
}
