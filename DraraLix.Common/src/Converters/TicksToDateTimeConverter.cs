/*
 * Shows a bound tick count as a short day, month and time label, and turns an edited DateTime back
 * into its Ticks value. Errors are printed to debug output and rethrown.
 */
namespace DraraLix.Common.Converters {
    using System;
    using System.Diagnostics;
    using System.Windows.Data;

    public class TicksToDateTimeConverter : IValueConverter {
        Object IValueConverter.Convert(Object value,
                                       Type targetType,
                                       Object parameter,
                                       System.Globalization.CultureInfo culture) {
            try {
                // The value must be a boxed long; a tick count outside DateTime's range throws
                // ArgumentOutOfRangeException.
                var dt = new DateTime((long) value);

                // The label carries no year or seconds, and MMM takes the month abbreviation from
                // the current culture.
                return dt.ToString("dd MMM HH:mm");
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }

        Object IValueConverter.ConvertBack(Object value,
                                           Type targetType,
                                           Object parameter,
                                           System.Globalization.CultureInfo culture) {
            try {
                var iD = (DateTime) value;

                return iD.Ticks;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
