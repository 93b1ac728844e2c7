using System;
using System.Globalization;
using Android.Content;
using Common.functions;

namespace QuavaTia.Droid.Modules.Utils
{
    /// <summary>
    /// Date ranges and texts of the smart-meter charts. Dates travel as "dd/MM/yyyy HH". The
    /// period codes are "W" (the last seven whole days), "D" (one day, by hour) and "H" (one day,
    /// by time slot); a day period is yesterday unless a reference day is given.
    /// </summary>
    public static class SmartMeterUtils
    {
        public const string DATE_FORMAT = "dd/MM/yyyy HH";

        private static readonly CultureInfo CultureCO = CultureInfo.GetCultureInfo("es-CO");

        public static string GetStartDate(string periodType, DateTime? reference)
        {
            DateTime day = (reference ?? DateTime.Today.AddDays(-1)).Date;
            if (periodType == "W")
            {
                day = day.AddDays(-6);
            }
            return day.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        public static string GetEndDate(string periodType, DateTime? reference)
        {
            DateTime day = (reference ?? DateTime.Today.AddDays(-1)).Date;
            return day.AddHours(23).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "Consumo total del 10 al 16 de marzo" for a week ("del 26 de noviembre al 02 de diciembre"
        /// across two months), "Consumo total del 16 de marzo" for a day; the wording comes from the
        /// period's string resource.
        /// </summary>
        public static string GetTotalConsumptionText(Context context, string periodType, string startDate, string endDate)
        {
            DateTime start = DateTime.ParseExact(startDate, DATE_FORMAT, CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact(endDate, DATE_FORMAT, CultureInfo.InvariantCulture);
            switch (periodType)
            {
                case "W":
                    return context.GetString(Resource.String.smartmeter_weekly_total_consumption_text,
                        start.ToString(start.Month == end.Month ? "dd" : "dd 'de' MMMM", CultureCO), end.ToString("dd 'de' MMMM", CultureCO));
                case "D":
                    return context.GetString(Resource.String.smartmeter_daily_total_consumption_text, start.ToString("dd 'de' MMMM", CultureCO));
                default:
                    return context.GetString(Resource.String.smartmeter_hourly_total_consumption_text, start.ToString("dd 'de' MMMM", CultureCO));
            }
        }

        /// <summary>
        /// Texts for a monthly bar from its date: [0] the year and [1] the short month name, e.g.
        /// "2024" and "mar".
        /// </summary>
        public static string[] GetMonthlyBarTexts(string date)
        {
            DateTime day = ValidationUtility.FormatStringToDate(date);
            return new[]
            {
                ValidationUtility.FormatDateToStringOnlyYear(day),
                ValidationUtility.FormatDateToStringOnlyMonthInWords(day, "es-CO")
            };
        }

        /// <summary>
        /// Label under a bar: the day ("16/03") for a daily bar, the hour ("14h") for an hourly
        /// one. A key that is not a date is shown as it came.
        /// </summary>
        public static string GetBarLabel(string periodType, string key)
        {
            if (DateTime.TryParseExact(key, new[] { DATE_FORMAT, "dd/MM/yyyy", "yyyy-MM-dd HH", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                return periodType == "D" ? date.ToString("HH", CultureInfo.InvariantCulture) + "h" : ValidationUtility.FormatDateToStringOnlyDaysAndMonths(date);
            }
            return key;
        }
    }
}
