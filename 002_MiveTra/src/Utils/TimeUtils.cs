/*
 * Converts between device clock values and readable date strings in two forms: a count of seconds
 * from the start of 1970, and a six-element array of day, month, year, hour, minute and second.
 * FormatTimestamp and ParseTimestamp walk the calendar by subtracting or adding whole years,
 * months and smaller units. Both size each year and month with the same leap-year rule and month
 * table, so each undoes the other for the dotted day.month.year layout. FormatRtc and ParseRtc
 * rely on DateTime instead and share one array order.
 */
using System;
using System.Globalization;

namespace MiveTra.Utils
{
    public static class TimeUtils
    {
        private static readonly int _SECS_IN_LEAP_YEAR = 31622400;
        private static readonly int _SECS_IN_NON_LEAP_YEAR = 31536000;
        private static readonly int _SECS_IN_31DAYS = 2678400;
        private static readonly int _SECS_IN_30DAYS = 2592000;
        private static readonly int _SECS_IN_29DAYS = 2505600;
        private static readonly int _SECS_IN_28DAYS = 2419200;
        private static readonly int _SECS_IN_DAY = 86400;
        private static readonly int _SECS_IN_HOUR = 3600;
        private static readonly int _SECS_IN_MINUTE = 60;
        private static readonly int _DEFAULT_BASE_YEAR = 1970;

        /// <summary>
        /// Every year whose two low bits are zero, that is every multiple of four, counts as a leap
        /// year; the year walk and the month table both use this rule.
        /// </summary>
        private static bool LEAP_YEAR(int year)
        {
            return ((year & 3) <= 0);
        }

        /// <summary>
        /// Returns the month length in seconds, with 29 days for February in leap years; a month
        /// outside 1 to 12 matches no case and yields 0.
        /// </summary>
        private static int _get_secs_in_month(int year, byte month)
        {
            int secs = 0;
            if (LEAP_YEAR(year))
            {
                switch (month)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        secs = _SECS_IN_31DAYS;
                        break;
                    case 2:
                        secs = _SECS_IN_29DAYS;
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        secs = _SECS_IN_30DAYS;
                        break;
                }
                return secs;
            }

            switch (month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    secs = _SECS_IN_31DAYS;
                    break;
                case 2:
                    secs = _SECS_IN_28DAYS;
                    break;
                case 4:
                case 6:
                case 9:
                case 11:
                    secs = _SECS_IN_30DAYS;
                    break;
            }
            return secs;
        }

        /// <summary>
        /// Worked example: 2682061 is below the 1970 year length, loses the 31-day January
        /// (2678400) to leave 3661 seconds in February, which is less than a day, then yields one
        /// hour, one minute and one second, giving 01.02.1970 01:01:01.
        /// </summary>
        public static String FormatTimestamp(int ts)
        {
            int secs;
            int month_secs;
            int year = _DEFAULT_BASE_YEAR;
            // Day and month are one-based, so the loops below only add the whole days and months
            // already passed.
            byte month = 1;
            byte day = 1;
            byte hours = 0;
            byte minutes = 0;

            secs = ts;
            while (true)
            {
                int year_secs = LEAP_YEAR(year) ? _SECS_IN_LEAP_YEAR : _SECS_IN_NON_LEAP_YEAR;
                if (secs < year_secs) break;
                secs -= year_secs;
                year++;
            }

            // Runs after the year loop so that February is sized for the year actually reached;
            // since secs is now below one year, this loop stops by December.
            while (true)
            {
                month_secs = _get_secs_in_month(year, month);
                if (secs < month_secs) break;
                secs -= month_secs;
                month++;
            }

            while (true)
            {
                if (secs < _SECS_IN_DAY) break;
                secs -= _SECS_IN_DAY;
                day++;
            }
            while (true)
            {
                if (secs < _SECS_IN_HOUR) break;
                secs -= _SECS_IN_HOUR;
                hours++;
            }
            while (true)
            {
                if (secs < _SECS_IN_MINUTE) break;
                secs -= _SECS_IN_MINUTE;
                minutes++;
            }

            return string.Format("{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}:{5:D2}", day, month, year, hours, minutes, secs);
        }

        /// <summary>
        /// Adds full years since 1970, then the full months before the target month of that year,
        /// then days, hours, minutes and seconds; 01.02.1970 01:01:01 gives 2678400 + 3600 + 60 + 1
        /// = 2682061. DateTime.Parse reads the text in the German order that FormatTimestamp writes,
        /// day before month, and throws FormatException on text it cannot read.
        /// </summary>
        public static int ParseTimestamp(string str)
        {
            DateTime datetime = DateTime.Parse(str, CultureInfo.GetCultureInfo("de"));

            // The result is an int, so it covers about 68 years from the base year.
            int secs = 0;
            byte i = 0;
            int years = datetime.Year - _DEFAULT_BASE_YEAR;
            int months = datetime.Month;
            int days = datetime.Day;
            int hours = datetime.Hour;
            int minutes = datetime.Minute;
            int seconds = datetime.Second;


            for (i = 0; i < years; i++)
            {
                if (LEAP_YEAR(_DEFAULT_BASE_YEAR + i))
                {
                    secs += _SECS_IN_LEAP_YEAR;
                }
                else
                {
                    secs += _SECS_IN_NON_LEAP_YEAR;
                }
            }

            for (i = 1; i < months; i++)
            {
                secs += _get_secs_in_month(datetime.Year, i);
            }

            // Day is one-based, so the first of a month adds no days.
            secs += (days - 1) * _SECS_IN_DAY;
            secs += hours * _SECS_IN_HOUR;
            secs += minutes * _SECS_IN_MINUTE;
            secs += seconds;
            return secs;
        }

        /// <summary>
        /// Expects day, month, year, hour, minute and second at indexes 0 to 5; a value DateTime
        /// rejects, such as month 13, gives an empty string instead of an exception.
        /// </summary>
        public static String FormatRtc(int[] datetime)
        {
            try
            {
                DateTime dt = new DateTime(datetime[2], datetime[1], datetime[0], datetime[3], datetime[4], datetime[5]);
                return dt.ToString("dd.MM.yyyy HH:mm:ss");
            }
            catch (ArgumentOutOfRangeException)
            {
                return "";
            }

        }

        /// <summary>
        /// Fills the array in the order FormatRtc reads it, reading the text day before month as
        /// FormatRtc writes it; text that does not parse is replaced by the current local time
        /// rather than reported.
        /// </summary>
        public static int[] ParseRtc(String str)
        {
            int[] datetime_array = new int[6];
            DateTime datetime;

            if (!DateTime.TryParse(str, CultureInfo.GetCultureInfo("de"), DateTimeStyles.None, out datetime))
            {
                datetime = DateTime.Now;
            }
            datetime_array[0] = datetime.Day;
            datetime_array[1] = datetime.Month;
            datetime_array[2] = datetime.Year;
            datetime_array[3] = datetime.Hour;
            datetime_array[4] = datetime.Minute;
            datetime_array[5] = datetime.Second;

            return datetime_array;
        }

    }
}
