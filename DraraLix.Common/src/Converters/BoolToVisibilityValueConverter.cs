/*
 * Maps a bound bool to a Visibility. True gives Visible, while false, null or any non-bool value
 * gives Collapsed, and a "NOT" parameter inverts the bool first.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;

namespace DraraLix.Common.Converters
{
    public class BoolToVisibilityValueConverter : IValueConverter
    {
        // http://stackoverflow.com/questions/32847657/groupstyle-triggers-on-business-object-not-on-group

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
             bool? expected = null;
 
            // A bool value sets expected to that value, and a non-bool value gives null
            // through the as-cast.
            if (value != null && value.GetType().ToString().Contains("System.Boolean"))
            {
                expected = (bool)value;
            }
            else
                expected=value as bool?;
            
            if (parameter != null)
            {
                // The parameter is upper-cased before comparing, so "not" or "Not" also inverts.
                // Null is not inverted and stays Collapsed.
                if (expected != null && ((string)parameter).ToUpper() == "NOT") { expected = (bool?)!expected; }
            }

            // With value false and parameter "NOT", expected becomes true, giving Visible. With
            // value null and parameter "NOT", the result is Collapsed.
            if (expected != null && (bool)expected)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both Collapsed and Hidden map back to false.
            return ((Visibility)value == Visibility.Visible);
        }
    }
}
