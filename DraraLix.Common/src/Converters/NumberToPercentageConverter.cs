/*
 * Maps a stored number to a fraction for display and parses typed text back into the bound numeric
 * type. Convert scales Double and Decimal values down by 100 and passes other types through.
 * ConvertBack strips trailing percent signs and parses without scaling, falling back to the
 * original value when parsing fails.
 */
namespace DraraLix.Common.Converters {
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Windows.Data;

    public class NumberToPercentageConverter : IValueConverter {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture) {
            try {
                if (value == null) {
                    // The zero here, and in the blank-text check below, is a boxed Int32 rather
                    // than a Double or Decimal.
                    return 0;
                }
               

                if (String.IsNullOrWhiteSpace(value.ToString())) {
                    return 0;
                }
                if (value is Double) {
                    // For example 12.5 becomes 0.125.
                    return ((Double)value)/100;
                }
                if (value is Decimal) {
                    return ((Decimal) value/100);
                }

                // Integers and other types skip both branches and are returned unchanged.
                return value;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture) {
            String offending = null;
            Double doubleResult = 0;
            Double nullableDoubleResult = 0;
            Decimal decimalResult = 0;
            Decimal nullableDecimalResult = 0;
            try {
                // A null value throws from ToString here; the catch below logs it together with
                // the locals and rethrows.
                if (String.IsNullOrWhiteSpace(value.ToString())) {
                    return 0;
                }
                // Only trailing percent signs are removed, so "12%" parses as 12 and is returned
                // as 12, not 0.12. TryParse without a format provider reads the number in the
                // current thread's culture.
                String newValue = value.ToString().TrimEnd('%');

                String str1 = offending = newValue;
                if (targetType == typeof (Double)) {
                    if (Double.TryParse(str1, out doubleResult)) {
                        return doubleResult;
                    }

                    return value;
                }
                if (targetType == typeof (Double?)) {
                    if (Double.TryParse(str1, out nullableDoubleResult)) {
                        return nullableDoubleResult;
                    }

                    return value;
                }
                if (targetType == typeof (Decimal)) {
                    if (Decimal.TryParse(str1, out decimalResult)) {
                        return decimalResult;
                    }

                    return value;
                }
                if (targetType == typeof (Decimal?)) {
                    if (Decimal.TryParse(str1, out nullableDecimalResult)) {
                        return nullableDecimalResult;
                    }

                    return value;
                }

                // This is reached only for target types other than the four numeric ones, and
                // returns the trimmed text.
                return offending;
            }
            catch (Exception ex) {
                Debug.WriteLine(
                    this + "::ConvertBack(" + value + "," + targetType + "," + parameter + "," + culture + ")" +
                    "\n\toffending=" + offending +
                    "\n\tdoubleResult=" + doubleResult +
                    "\n\tnullableDoubleResult=" + nullableDoubleResult +
                    "\n\tdecimalResult=" + decimalResult +
                    "\n\tnullableDecimalResult=" + nullableDecimalResult +
                    "\n\t" + ex);

                throw;
            }
        }
    }
}
