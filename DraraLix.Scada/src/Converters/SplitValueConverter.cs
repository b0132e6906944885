/*
 * Halves a bound double on the way to the view and doubles it on the way back, so the two
 * directions undo each other.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DraraLix.Scada.Converters
{
    public class SplitValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double, or the cast throws; for example, 300 gives 150.
            return (double)value / 2d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)value * 2d;
        }
    }
}
