using System;
using System.Globalization;

namespace DraraLix.Reports
{
    /// <summary>
    /// The reports module's system settings, set when its report list loads: the group separator of the
    /// number format and the current date, taken from the database.
    /// </summary>
    internal static class context
    {
        internal static class SystemS
        {
            internal static DateTime CurrentDate { get; private set; }

            /// <summary>
            /// Threads started from now on format numbers with this group separator.
            /// </summary>
            internal static void SetRightCulture(string numberGroupSeparator)
            {
                CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                culture.NumberFormat.NumberGroupSeparator = numberGroupSeparator;
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }

            internal static void SetCurrentDate(DateTime currentDate)
            {
                CurrentDate = currentDate;
            }
        }
    }
}
