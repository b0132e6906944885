using System.Windows;

namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Sizes of the drawn chart and legend for the printed report.
    /// </summary>
    public static class BitmapConversion
    {
        /// <summary>
        /// The element's drawn width at the given scale; 0 for no element.
        /// </summary>
        public static double GetScaledX(FrameworkElement element, double scale)
        {
            return element == null ? 0 : element.ActualWidth * scale;
        }
    }
}
