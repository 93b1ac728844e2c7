// Stand-in for Android.Text.Style.ForegroundColorSpan (Mono.Android): colored text.
using Android.Graphics;

namespace Android.Text.Style
{
    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) => ForegroundColor = color;

        public int ForegroundColor { get; }
    }
}
