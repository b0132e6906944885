/*
 * A multi-value converter that needs exactly two bound values and formats them into a header. For
 * example, 3 and "Copy" give "Edit Action 3 - Copy". Any other count throws ApplicationException,
 * and ConvertBack always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DraraLix.Resources.Converters
{
    public class ActionTabHeaderConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values == null || values.Length != 2)
					throw new ApplicationException("Incorrect values");
				
                // string.Format writes a null element as empty text, so a null second value gives
                // "Edit Action 3 - ".
                return string.Format("Edit Action {0} - {1}", values[0], values[1]);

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
