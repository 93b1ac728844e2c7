// Stand-in for Android.Text.Style.TextAppearanceSpan (Mono.Android): text in a style resource's look.
using Android.Content;

namespace Android.Text.Style
{
    public class TextAppearanceSpan : CharacterStyle
    {
        public TextAppearanceSpan(Context context, int appearance) => Appearance = appearance;

        internal int Appearance { get; }
    }
}
