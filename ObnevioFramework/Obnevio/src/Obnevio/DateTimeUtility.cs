using System;
using System.Globalization;

namespace Obnevio
{
    /// <summary>
    /// Date parsing that accepts both the culture's formats and the invariant (round-trip) ones.
    /// </summary>
    public static class DateTimeUtility
    {
        public static bool TryParse(string text, IFormatProvider provider, DateTimeStyles styles, out DateTime result)
        {
            return DateTime.TryParse(text, provider, styles, out result)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, styles, out result);
        }
    }
}
