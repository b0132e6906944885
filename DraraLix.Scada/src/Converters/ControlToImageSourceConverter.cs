/*
 * Turns a bound value into a bitmap image by reading its text as a relative or absolute URI. The
 * shared static Instance is the one to bind to, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DraraLix.Scada.Converters
{
	internal sealed class ControlToImageSourceConverter : IValueConverter
	{
		static ControlToImageSourceConverter()
		{
			Instance = new ControlToImageSourceConverter();
		}

		public static ControlToImageSourceConverter Instance { get; private set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null value throws here because ToString is called on it before any URI is built.
			var uri = new Uri(value.ToString(), UriKind.RelativeOrAbsolute);
			ImageSource image = new BitmapImage(uri);
			return image;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
