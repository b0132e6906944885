using System;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// The current day the time-period helpers count from. It is the machine's local date unless a
    /// caller sets another source (a fixed day for a schedule or a test).
    /// </summary>
    public static class DateTimeProvider
    {
        private static Func<DateTime> _today = () => DateTime.Today;

        public static Func<DateTime> TodaySource
        {
            get { return _today; }
            set { _today = value ?? (() => DateTime.Today); }
        }

        public static DateTime Today
        {
            get { return _today(); }
        }
    }
}
