/*
 * A multi-value converter for row highlighting. It compares the first value, which must be a boxed
 * DateTime, with the second, converted by Convert.ToDateTime. When they are equal it returns a
 * partly see-through brush with alpha 100 of 255. When they differ it returns a transparent brush.
 * It returns null for a null array or when either value is still unset. ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace DraraLix.Resources.Converters
{
    public class ChangedRecordConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values != null)
                {
                    // Reads values[0] and values[1] directly, so the array must hold at least two
                    // elements.
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                    {
                        DateTime dateTime = (DateTime)values[0];
                        DateTime selectedDate = System.Convert.ToDateTime(values[1]);

                        // DateTime equality compares ticks and ignores Kind, so two times one
                        // second apart take the transparent branch.
                        if (dateTime == selectedDate)
                        {
                            Color color = new Color();

                            color.A = 100; // hexadecimal #64
                            color.B = 127; // hexadecimal #7f
                            color.G = 182; // hexadecimal #b6
                            color.R = 0;   // hexadecimal #00

                            return new SolidColorBrush(color);
                        }

                        return new SolidColorBrush(Colors.Transparent);
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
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
