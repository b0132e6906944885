/*
 * Turns a busy flag into a mouse cursor: false shows the arrow and true the wait cursor.
 * Converting back reports whether the cursor is the wait cursor.
 */
using System;

using System.Windows.Data;
using System.Windows.Input;

namespace DraraLix.Common.Converters
{
    public class BusyToCursorValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value==false)
                return System.Windows.Input.Cursors.Arrow;
            else
                return System.Windows.Input.Cursors.Wait;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares against the shared Cursors.Wait instance.
            return value == System.Windows.Input.Cursors.Wait;
        }
    }
}
