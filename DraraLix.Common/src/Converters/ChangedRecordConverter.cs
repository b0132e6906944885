/*
 * Multi-value converter that colours a data row. When the first bound DateTime equals the second
 * value, read with Convert.ToDateTime, it returns a semi-transparent green brush; otherwise it
 * returns null, so no brush is set. Conversion back is not supported.
 */
using System;



namespace DraraLix.Common.Converters
{
    /// <summary>
    /// Set Color of data row if recor has been updated.
    /// </summary>
    public class ChangedRecordConverter : System.Windows.Data.IMultiValueConverter
    {
        //update records.. hard to find who is comming whit this:).
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null while either binding is still unset, so no colour is applied until both
            // values resolve.
            if (values == null || (values[0] == System.Windows.DependencyProperty.UnsetValue) || (values[1] == System.Windows.DependencyProperty.UnsetValue))
            {
                return null;
            }
            else
            {
                DateTime cs =(DateTime) values[0];
                DateTime td = System.Convert.ToDateTime(values[1]);

               
                // DateTime equality compares ticks only, so both times must match exactly, down to
                // the tick.
                if (cs == td)
                {
                    System.Windows.Media.Color fromColor = new System.Windows.Media.Color();
                    // Alpha 100 of 255 makes the green about 39% opaque, so the row content stays
                    // readable.
                    fromColor.A = 100;
                    fromColor.R = 127;
                    fromColor.G = 182;
                    fromColor.B = 0;
                    return new System.Windows.Media.SolidColorBrush(fromColor);
                }
                else
                {
                    return null;
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

       
    }
}
