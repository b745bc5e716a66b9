/*
 * Turns DateTime values and "yyyy-MM-dd" date strings into text in the Hijri, Gregorian or
 * UmAlQuraCalendar systems from .NET globalization. ConvertDateCalendar builds a culture's date
 * format with the chosen calendar. GregorianToHijri formats a date through the ar-sa culture using
 * the shared format table. The string overload parses its input and hands the date to
 * GregorianToHijri. No state is kept beyond reading the format table.
 */
using System.Globalization;

namespace MelroBex.Helpers
{
    public static class DateConverter
    {
        static string[] allFormats = new string[]
        {
            "yyyy/MM/dd", "yyyy/M/d", "dd/MM/yyyy", "d/M/yyyy", "dd/M/yyyy", "d/MM/yyyy",
            "yyyy-MM-dd", "yyyy-M-d", "dd-MM-yyyy", "d-M-yyyy", "dd-M-yyyy", "d-MM-yyyy",
            "yyyy MM dd", "yyyy M d", "dd MM yyyy", "d M yyyy", "dd M yyyy", "d MM yyyy",
            "dd MMM yyyy"
        };
        public static string ConvertDateCalendar(DateTime DateConv, string Calendar, string DateLangCulture)
        {
            // Lowercased so the "en-" prefix test below matches any casing of the culture name.
            DateLangCulture = DateLangCulture.ToLower();

            if (Calendar == "Hijri")
            {
                // Setting HijriCalendar on a culture that does not list it among its optional
                // calendars throws, and English cultures do not list it, so they are swapped for
                // ar-sa.
                if (DateLangCulture.StartsWith("en-"))
                {
                    DateLangCulture = "ar-sa";
                }
            }

            var dateFormat = new CultureInfo(DateLangCulture, false).DateTimeFormat;

            switch (Calendar)
            {
                case "Hijri":
                    dateFormat.Calendar = new HijriCalendar();
                    break;
                case "Gregorian":
                    dateFormat.Calendar = new GregorianCalendar();
                    break;
                // Calendar names are matched exactly and case-sensitively; any other value yields
                // an empty string.
                default:
                    return "";
            }

            dateFormat.ShortDatePattern = allFormats[6];

            // The time of day is dropped and the culture's long date pattern "D" is used, so the
            // text follows the culture's language and month names.
            return DateConv.Date.ToString("D", dateFormat);
        }

        public static string GregorianToHijri(DateTime gregorianDate)
        {
            System.Globalization.CultureInfo arCI
                = new System.Globalization.CultureInfo("ar-sa");

            return gregorianDate.ToString(allFormats[18], arCI);
        }

        public static string GregorianToUmAlQura(DateTime gregorianDate, char separator)
        {
            Calendar UmAlquraCalendar = new UmAlQuraCalendar();
            // Each part is padded to at least two digits, so year 1445, month 3, day 7 with '/'
            // gives "1445/03/07"; dates outside the UmAlQuraCalendar range throw.
            return UmAlquraCalendar.GetYear(gregorianDate).ToString().PadLeft(2, '0') + separator + UmAlquraCalendar.GetMonth(gregorianDate).ToString().PadLeft(2, '0') + separator + UmAlquraCalendar.GetDayOfMonth(gregorianDate).ToString().PadLeft(2, '0');

        }

        public static string ConvertGregorianStringDate_To_HijriStringDate(string strDate)
        {
            if (string.IsNullOrWhiteSpace(strDate))
            {
                return "";
            }

            string text = "";
            var strs = strDate.Split(" ");
            if (strs.Length > 0)
            {
                var dt = strs[0].Split("-");
                // Input that does not have exactly three dash-separated parts before the first
                // space returns an empty string.
                if (dt.Length == 3)
                {
                    // For example, "2024-03-15 10:30" gives 2024, 3 and 15; non-numeric parts or
                    // an impossible date throw rather than return an empty string.
                    text = GregorianToHijri(new DateTime(int.Parse(dt[0]), int.Parse(dt[1]), int.Parse(dt[2])));
                }
            }

            return text;
        }

    }
}
