// Stand-in for Infragistics WPF 13.2's XamDataChart (Infragistics.Controls.Charts): a plain control holding its
// axes, series and title; it draws nothing.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        private readonly AxisCollection _axes = new AxisCollection();
        private readonly SeriesCollection _series = new SeriesCollection();

        public AxisCollection Axes { get { return _axes; } }

        public SeriesCollection Series { get { return _series; } }

        public object Title { get; set; }

        public System.Windows.Media.Brush FrameFill { get; set; }

        public System.Windows.Media.Brush PlotAreaBackground { get; set; }

        public void ResetZoom()
        {
        }

        /// <summary>Returns the view to its first position; the stand-in has no view to move.</summary>
        public void Rewind()
        {
        }

        /// <summary>The part of the chart shown, as fractions of the whole (0..1 each way); all of it at first.</summary>
        public System.Windows.Rect WindowRect { get; set; } = new System.Windows.Rect(0, 0, 1, 1);
    }
}
