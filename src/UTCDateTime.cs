using System;
using System.Globalization;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// An instant in UTC, read from a date's text: the HTTP date of a header
    /// ("Sun, 13 Dec 2026 21:31:27 GMT") or an ISO 8601 time ("2026-12-13T21:31:27.000Z").
    /// </summary>
    public class UTCDateTime
    {
        public DateTime DateTime { get; private set; }

        public UTCDateTime(String inDateTime)
        {
            this.DateTime = DateTime.Parse(inDateTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
