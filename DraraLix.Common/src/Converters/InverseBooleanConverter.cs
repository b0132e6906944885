/*
 * Negates a bound bool in both directions, since negation undoes itself, and refuses any target
 * type other than bool.
 */
namespace DraraLix.Common.Converters {
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Windows.Data;

    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture) {
            try {
                // The check is exact, so a Nullable<bool> target such as ToggleButton.IsChecked is
                // rejected too.
                if (targetType != typeof (bool)) {
                    throw new InvalidOperationException("The target must be a boolean");
                }

                // A null or non-bool value fails the unboxing; the exception is printed to debug
                // output and rethrown.
                return !(bool) value;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture) {
            try {
                if (targetType != typeof (bool)) {
                    throw new InvalidOperationException("The target must be a boolean");
                }

                return !(bool) value;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
