/*
 * Shows an element only when its bound value is non-null. Null gives Collapsed, and anything else
 * gives Visible.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace DraraLix.Common.Converters
{
    public class NullToVisibilityValueConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound object cannot be recovered, so Visible maps back to true and anything else
            // to null.
            return (Visibility)value == Visibility.Visible ? (object)true : null;
        }
    }
}
