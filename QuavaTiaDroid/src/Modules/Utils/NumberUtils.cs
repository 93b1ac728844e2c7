using System.Globalization;

namespace QuavaTia.Droid.Modules.Utils
{
    /// <summary>
    /// Number formats shown on the consumption screens.
    /// </summary>
    public static class NumberUtils
    {
        /// <summary>
        /// Thousands separated by dots, as written in Colombia: 1234567 gives "1.234.567".
        /// </summary>
        public static string DottedFormat(int value)
        {
            var format = new NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };
            return value.ToString("#,0", format);
        }
    }
}
