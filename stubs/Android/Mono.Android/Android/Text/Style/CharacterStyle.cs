// Stand-in for Android.Text.Style.CharacterStyle (Mono.Android): a span that styles characters.
namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }
}
