// Part of the stand-in device (not an Android API): Java's String.format for the %s / %d / %f /
// %1$s forms that resource strings use.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Android.Host
{
    internal static class JavaFormat
    {
        static readonly Regex Spec = new Regex(@"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sSdfn%])");

        public static string Format(string format, object[] args)
        {
            if (format == null) return null;
            var next = 0;
            return Spec.Replace(format, m =>
            {
                var conversion = m.Groups[5].Value;
                if (conversion == "%") return "%";
                if (conversion == "n") return "\n";
                var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                // A missing argument gives null here, printed as "null" for %s and 0 for %d or %f.
                // Java throws MissingFormatArgumentException instead.
                var arg = index < args.Length ? Unwrap(args[index]) : null;
                string text;
                switch (conversion)
                {
                    case "d":
                        text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(",") ? "N0" : "D", CultureInfo.CurrentCulture);
                        break;
                    case "f":
                        var digits = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 6;
                        text = Convert.ToDouble(arg, CultureInfo.InvariantCulture).ToString((m.Groups[2].Value.Contains(",") ? "N" : "F") + digits, CultureInfo.CurrentCulture);
                        break;
                    default:
                        text = arg == null ? "null" : arg.ToString();
                        if (conversion == "S") text = text.ToUpperInvariant();
                        break;
                }
                if (m.Groups[3].Success)
                {
                    var width = int.Parse(m.Groups[3].Value);
                    var pad = m.Groups[2].Value.Contains("0") && conversion != "s" ? '0' : ' ';
                    text = m.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width, pad);
                }
                return text;
            });
        }

        static object Unwrap(object arg) => arg is Java.Lang.Object j ? j.ToManaged() : arg;
    }
}
