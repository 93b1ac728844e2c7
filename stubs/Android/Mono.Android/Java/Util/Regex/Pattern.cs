// Stand-in for Java.Util.Regex.Pattern (Mono.Android), on .NET regular expressions.
namespace Java.Util.Regex
{
    public sealed class Pattern : Java.Lang.Object
    {
        readonly string expression;

        Pattern(string expression) => this.expression = expression;

        /// <summary>
        /// No syntax check here; Java throws PatternSyntaxException when compiling.
        /// </summary>
        public static Pattern Compile(string regex) => new Pattern(regex);

        public Matcher Matcher(string input) => new Matcher(expression, input);

        public override string ToString() => expression;
    }
}
