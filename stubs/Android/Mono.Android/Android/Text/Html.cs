// Stand-in for Android.Text.Html (Mono.Android): HTML to styled text; the stand-in device keeps the
// text (tags dropped, entities decoded, line breaks and paragraphs kept).
using System.Text.RegularExpressions;

namespace Android.Text
{
    public class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? string.Empty, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?(p|div|h[1-6]|li)(\s[^>]*)?>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", string.Empty);
            text = Regex.Replace(System.Net.WebUtility.HtmlDecode(text), @" *\n *", "\n");
            text = Regex.Replace(text, @"\n{3,}", "\n\n").Trim('\n');
            return new SpannableStringBuilder(text);
        }
    }
}
