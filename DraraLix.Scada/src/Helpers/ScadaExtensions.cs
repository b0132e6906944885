using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace DraraLix.Scada
{
    /// <summary>
    /// Conversions the SCADA controls make between the stored element values (colour strings,
    /// font names, angles, numbers as text) and their WPF forms.
    /// </summary>
    internal static class ScadaExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>A colour from its text ("#AARRGGBB" or a colour name).</summary>
        public static Color ToColor(this string value)
        {
            return (Color)ColorConverter.ConvertFromString(value);
        }

        /// <summary>Like ToColor, but an empty or unknown text gives black.</summary>
        public static Color TryParseWindowsMediaColor(this string value)
        {
            try
            {
                return string.IsNullOrEmpty(value) ? Colors.Black : value.ToColor();
            }
            catch (FormatException)
            {
                return Colors.Black;
            }
        }

        public static SolidColorBrush ToBrush(this Color color)
        {
            return new SolidColorBrush(color);
        }

        public static FontFamily ToFontFamily(this string fontName)
        {
            return new FontFamily(string.IsNullOrEmpty(fontName) ? "Segoe UI" : fontName);
        }

        public static RotateTransform GetRotate(this double angle)
        {
            return new RotateTransform(angle);
        }

        public static RotateTransform ToTransformRotate(this double angle)
        {
            return new RotateTransform(angle);
        }

        /// <summary>A number from its text, in the current culture, else the invariant one.</summary>
        public static bool TryToConvertDouble(this string value, out double result)
        {
            return double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result)
                   || double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        public static string ReplaceFirst(this string value, string search, string replacement)
        {
            if (string.IsNullOrEmpty(search))
                return value;
            int index = value.IndexOf(search, StringComparison.Ordinal);
            return index < 0 ? value : value.Substring(0, index) + replacement + value.Substring(index + search.Length);
        }

        /// <summary>The messages of the exception and its inner exceptions, one a line.</summary>
        public static string CombineExceptionMessages(this Exception exception)
        {
            var sb = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
                sb.AppendLine(e.Message);
            return sb.ToString();
        }

        /// <summary>Writes the exception and the values of the failing call to the trace.</summary>
        public static void LogException(this Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }

        /// <summary>The number in the value, or 0 when it holds none.</summary>
        public static int ForceNumeric(object value)
        {
            int result;
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>Turns the element by the transform, about its top left corner.</summary>
        public static void Rotate(this System.Windows.UIElement element, RotateTransform rotation)
        {
            element.RenderTransform = rotation;
        }

        public static void Rotate(this System.Windows.UIElement element, double angle)
        {
            element.RenderTransform = new RotateTransform(angle);
        }

        /// <summary>The quarter turn (0, 90, 180 or 270 degrees) nearest to the angle.</summary>
        public static double AngleToQuadrant(this double angle)
        {
            double normalized = ((angle % 360) + 360) % 360;
            return (Math.Round(normalized / 90) * 90) % 360;
        }
    }
}
