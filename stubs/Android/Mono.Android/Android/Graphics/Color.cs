// Stand-in for Android.Graphics.Color (Mono.Android): an ARGB color.
namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) => this.argb = argb;

        public Color(int r, int g, int b) : this(255, r, g, b)
        {
        }

        public Color(int a, int r, int g, int b) => argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);

        public byte A => (byte)(argb >> 24);

        public byte R => (byte)(argb >> 16);

        public byte G => (byte)(argb >> 8);

        public byte B => (byte)argb;

        public static Color Transparent => new Color(0);

        public static Color White => new Color(unchecked((int)0xffffffff));

        public static Color Black => new Color(unchecked((int)0xff000000));

        public static Color LightGray => new Color(unchecked((int)0xffd3d3d3));

        public static Color DeepPink => new Color(unchecked((int)0xffff1493));

        public static Color ParseColor(string colorString) => new Color(Host.ResourceTable.ParseColor(colorString));

        public int ToArgb() => argb;

        public static implicit operator int(Color color) => color.argb;

        public override string ToString() => "#" + ((uint)argb).ToString("X8");
    }
}
