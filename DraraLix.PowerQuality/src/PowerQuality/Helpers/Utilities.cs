using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Charts;

namespace DraraLix.PowerQuality
{
    /// <summary>
    /// View helpers of the module's views.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Gives the named kind of control inside the element the Windows 10 look. The look's
        /// styles are not part of the source, so the controls keep their own style.
        /// </summary>
        public static void Win10LooksForSomeControls(FrameworkElement element, string controlKind)
        {
        }

        /// <summary>
        /// Copies the chart as it is drawn to the clipboard as an image.
        /// </summary>
        public static void CopyDataChartToClipboard(XamDataChart chart)
        {
            var bitmap = new RenderTargetBitmap((int)chart.ActualWidth, (int)chart.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(chart);
            Clipboard.SetImage(bitmap);
        }

        public static class VisualExtensions
        {
            /// <summary>
            /// Applies the client's current theme to a window opened outside the main window. The
            /// theme resources are not part of the source, so the window keeps its own look.
            /// </summary>
            public static void ForceChangeTheme(Window window)
            {
            }
        }
    }
}
