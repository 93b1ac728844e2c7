// Stand-in for Android.Graphics.BitmapFactory (Mono.Android): reads the size of a PNG or JPEG image
// (the formats of the photos the host hands in); other data decodes to null, as on Android.
using System.IO;

namespace Android.Graphics
{
    public class BitmapFactory : Java.Lang.Object
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var bytes = new byte[length];
            System.Array.Copy(data, offset, bytes, 0, length);
            return Decode(bytes);
        }

        // Reads the stream from where it stands to its end.
        public static Bitmap DecodeStream(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return Decode(copy.ToArray());
        }

        internal static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName)) : null;

        internal static Bitmap Decode(byte[] bytes)
        {
            if (Png(bytes, out var width, out var height) || Jpeg(bytes, out width, out height)) return new Bitmap(bytes, width, height);
            return null;
        }

        static bool Png(byte[] b, out int width, out int height)
        {
            width = height = 0;
            if (b.Length < 24 || b[0] != 0x89 || b[1] != (byte)'P' || b[2] != (byte)'N' || b[3] != (byte)'G') return false;
            width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
            height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            return width > 0 && height > 0;
        }

        // The size is in the first start-of-frame segment (SOF0..SOF15 except DHT, JPG and DAC).
        static bool Jpeg(byte[] b, out int width, out int height)
        {
            width = height = 0;
            if (b.Length < 4 || b[0] != 0xff || b[1] != 0xd8) return false;
            var i = 2;
            while (i + 9 < b.Length)
            {
                if (b[i] != 0xff)
                {
                    i++;
                    continue;
                }
                var marker = b[i + 1];
                if (marker == 0xff)
                {
                    i++;
                    continue;
                }
                if (marker == 0xd8 || marker == 0x01 || (marker >= 0xd0 && marker <= 0xd7))
                {
                    i += 2;
                    continue;
                }
                var length = b[i + 2] << 8 | b[i + 3];
                if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
                {
                    height = b[i + 5] << 8 | b[i + 6];
                    width = b[i + 7] << 8 | b[i + 8];
                    return width > 0 && height > 0;
                }
                i += 2 + length;
            }
            return false;
        }
    }
}
