using System;
using System.Globalization;

namespace Obnevio.BatchProcessor.ComponentModel
{
    /// <summary>
    /// The calendar dates are shown in: the culture's own (None) or the Hijri calendar
    /// (Internal, or OtherCalendar when the external date converter is installed).
    /// </summary>
    public class LfCalendar
    {
        public enum SupportedCalendars
        {
            None,
            Internal,
            OtherCalendar
        }

        private static readonly LfCalendar current = new LfCalendar();
        private SupportedCalendars calendarType;

        public static LfCalendar CurrentLfCalendar
        {
            get { return current; }
        }

        public void SetCurrentCalendarType(SupportedCalendars type)
        {
            this.calendarType = type;
        }

        public SupportedCalendars GetCurrentCalendarType()
        {
            return this.calendarType;
        }

        public string GetDateAsString(DateTime value)
        {
            return Format(value, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
        }

        public string GetTimeAsString(DateTime value)
        {
            return Format(value, CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
        }

        public string GetDateTimeAsString(DateTime value)
        {
            return GetDateAsString(value) + " " + GetTimeAsString(value);
        }

        private string Format(DateTime value, string pattern)
        {
            if (this.calendarType == SupportedCalendars.None)
                return value.ToString(pattern, CultureInfo.CurrentCulture);
            // The Hijri date is built from the calendar's parts, because the current culture may
            // not accept that calendar.
            HijriCalendar hijri = new HijriCalendar();
            DateTime hijriParts = new DateTime(hijri.GetYear(value), hijri.GetMonth(value), hijri.GetDayOfMonth(value),
                value.Hour, value.Minute, value.Second);
            return hijriParts.ToString(pattern, CultureInfo.InvariantCulture);
        }
    }
}
