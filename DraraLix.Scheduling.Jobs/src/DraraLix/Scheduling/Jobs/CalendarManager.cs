using System;
using System.Globalization;

namespace DraraLix.Scheduling.Jobs
{
    /// <summary>
    /// The client's calendar: its culture and the local time as a scheduler time.
    /// </summary>
    public class CalendarManager
    {
        private static readonly CalendarManager _instance = new CalendarManager();

        public static CalendarManager Instance { get { return _instance; } }

        public CultureInfo CurrentCulture { get { return CultureInfo.CurrentCulture; } }

        /// <summary>
        /// A local date and time with this machine's offset.
        /// </summary>
        public DateTimeOffset ConvertToDateTimeOffset(DateTime dateTime)
        {
            return new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Local));
        }
    }
}
