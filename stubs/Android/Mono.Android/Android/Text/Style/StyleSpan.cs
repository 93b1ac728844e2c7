// Stand-in for Android.Text.Style.StyleSpan (Mono.Android): bold or italic text.
using Android.Graphics;

namespace Android.Text.Style
{
    public class StyleSpan : CharacterStyle
    {
        public StyleSpan([Android.Runtime.GeneratedEnum] TypefaceStyle style) => Style = style;

        public TypefaceStyle Style { get; }
    }
}
