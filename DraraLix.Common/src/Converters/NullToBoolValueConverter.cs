/*
 * Turns a bound value into a bool that reports whether it is null, optionally inverted by the
 * converter parameter; converting back is not supported.
 */
namespace DraraLix.Common.Converters {
    using System;
    using System.Diagnostics;
    using System.Windows.Data;

    public class NullToBoolValueConverter : IValueConverter {
        public Object Convert(Object value,
                              Type targetType,
                              Object parameter,
                              System.Globalization.CultureInfo culture) {
            Boolean isInvert = false;
            try {
                isInvert = false;
                if (parameter != null) {
                    // The parameter's text is matched case-insensitively, so "Invert" or "INVERT"
                    // also flip the result; any other parameter is ignored.
                    if (parameter.ToString().ToLower() == "invert") {
                        isInvert = true;
                    }
                }

                // Without invert, null gives true and anything else false; with invert, null gives
                // false and anything else true.
                if (value == null) {
                    return !isInvert;
                }

                return isInvert;
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }

        public Object ConvertBack(Object value,
                                  Type targetType,
                                  Object parameter,
                                  System.Globalization.CultureInfo culture) {
            try {
                // This always throws; the catch prints it to debug output and rethrows it.
                throw new NotSupportedException();
            }
            catch (Exception ex) {
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
