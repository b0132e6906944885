/*
 * Renders a bound DateTime as text with millisecond precision, and hands a bound value back by
 * unboxing it as a DateTime. Failures in either direction are printed to debug output and
 * rethrown.
 */
namespace DraraLix.Common.Converters {
    using System;
    using System.Diagnostics;
    using System.Windows.Data;

    public class DateTimeWithMillisecondsConverter : IValueConverter {
        Object IValueConverter.Convert(Object value,
                                       Type targetType,
                                       Object parameter,
                                       System.Globalization.CultureInfo culture) {
            DateTime time = default(DateTime);
            try {
                if (value != null) {
                    time = (DateTime) value;

                    // Colons separate all four time parts, so 14:05:09.042 shows as 14:05:09:042.
                    // A null value skips this and yields an empty string.
                    return time.ToString("yyyy-MM-dd") + " " + time.ToString("HH:mm:ss:fff");
                }

                return "";
            }
            catch (Exception except) {
                Debug.Print(except.ToString());
                throw;
            }
        }

        Object IValueConverter.ConvertBack(Object value,
                                           Type targetType,
                                           Object parameter,
                                           System.Globalization.CultureInfo culture) {
            try {
                // This succeeds only when the target side already holds a boxed DateTime; a string
                // typed by the user throws here.
                return (DateTime) value;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
