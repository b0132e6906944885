/*
 * An IValueConverter that returns Visible only when value and parameter, both non-null, give the
 * same text after ToString and ToLower. For example, DialogType.Error with parameter "error" is
 * Visible. Every other case, including null, is Collapsed. ConvertBack always throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DraraLix.Resources.Converters
{
    public class DialogTypeToVisibilityValueConverter : IValueConverter
    {
        public DialogTypeToVisibilityValueConverter()
        {
            
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    if (parameter != null)
                    {
                        // ToLower uses the current culture, so the case-insensitive match follows
                        // that culture's casing rules.
                        if (String.Equals(parameter.ToString().ToLower(), value.ToString().ToLower()))
                        {
                            return Visibility.Visible;
                        }
                    }
                }

                return Visibility.Collapsed;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                throw new NotSupportedException();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
