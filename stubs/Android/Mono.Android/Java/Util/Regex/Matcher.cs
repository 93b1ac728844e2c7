// Stand-in for Java.Util.Regex.Matcher (Mono.Android): Matches() is Java's whole-input match.
namespace Java.Util.Regex
{
    public sealed class Matcher : Java.Lang.Object
    {
        readonly string expression;
        readonly string input;

        internal Matcher(string expression, string input)
        {
            this.expression = expression;
            this.input = input;
        }

        /// <summary>
        /// The pattern is read with .NET regex syntax, not Java's.
        /// </summary>
        public bool Matches() => System.Text.RegularExpressions.Regex.IsMatch(input, "^(?:" + expression + ")\\z");
    }
}
